/*
 * Shows the upgrade screen for four PataExpType tracks, HJ, HD, JH and ZL, each with an UpItem row
 * and an upgrade button. SetInfo reads NewPaTaModel.userPataInfo and fills the header, the stock
 * of items 54 to 57 with hover text, and each row from its own experience. The buttons send
 * Send_UpPataSkillLevelReqId with 1 to 4 in that order. ShowUpLebel uses the same numbering to
 * float a badge over the matching row.
 */
using UnityEngine;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using SOLMEREN.Activity;

namespace SOLMEREN.NewPaTa
{
    public class UpUserlLevel : BasePanel
    {
        public GameObject btnClose;

        public GameObject diamond1;
        public GameObject diamond2;
        public GameObject diamond3;
        public GameObject diamond4;

        public GameObject nick;
        public GameObject avatar;
        public GameObject vip;
        public GameObject progressStates;
        public GameObject hp;

        public GameObject ItemHJ;
        public GameObject ItemHD;
        public GameObject ItemJH;
        public GameObject ItemZL;

        public GameObject upHJBtn;
        public GameObject upHDBtn;
        public GameObject upJHBtn;
        public GameObject upZLBtn;

        void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(upHJBtn).onClick = OnUpHJ;
            UIEventListener.Get(upHDBtn).onClick = OnUpHD;
            UIEventListener.Get(upJHBtn).onClick = OnUpJH;
            UIEventListener.Get(upZLBtn).onClick = OnUpZL;
            // The PiaoZi objects stay hidden and serve only as templates for the clones made in
            // ShowUpLebel.
            ItemHJ.transform.Find("PiaoZi").gameObject.SetActive(false);
            ItemHD.transform.Find("PiaoZi").gameObject.SetActive(false);
            ItemJH.transform.Find("PiaoZi").gameObject.SetActive(false);
            ItemZL.transform.Find("PiaoZi").gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置界面信息
        /// </summary>
        public void SetInfo()
        {
            GetPataUserInfoRep data = Singleton<NewPaTaModel>.Instance.userPataInfo;

            diamond1.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetItemNum(54).ToString();
            diamond1.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(54).Description);
            diamond2.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetItemNum(55).ToString();
            diamond2.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(55).Description);
            diamond3.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetItemNum(56).ToString();
            diamond3.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(56).Description);
            diamond4.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetItemNum(57).ToString();
            diamond4.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(57).Description);
            nick.GetComponent<UILabel>().text = data.Nick;
            avatar.GetComponent<UISprite>().spriteName = data.AvatarID.ToString();
            vip.GetComponent<UISprite>().spriteName = "vip"+data.VipLevel.ToString();
            progressStates.GetComponent<UILabel>().text = data.HuanJingJinDu;
            // The hp hover text is the description of the skill named by the HJ config.
            hp.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfg_PataSkill(Singleton<NewPaTaModel>.Instance.CfgHJ.SkillID).Description);
            progressStates.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetErrMsg(17000022));

            ItemHJ.GetComponent<UpItem>().SetUI(data.HuanJinExp, PataExpType.PataHJ);
            ItemHD.GetComponent<UpItem>().SetUI(data.HuDunExp, PataExpType.PataHD);
            ItemJH.GetComponent<UpItem>().SetUI(data.JingHuaExp, PataExpType.PataJH);
            ItemZL.GetComponent<UpItem>().SetUI(data.ZhiLiaoExp, PataExpType.PataZL);
        }

        /// <summary>
        /// type must be 1 to 4, following the button numbering; only those cases assign clone.
        /// </summary>
        public void ShowUpLebel(int type,long rewardExp)
        {
            GameObject clone = null;
            switch (type)
            {
                case 1:
                    clone = Instantiate<GameObject>(ItemHJ.transform.Find("PiaoZi").gameObject);
                    // The clone goes under the template's parent, so it appears over the same row.
                    clone.transform.parent = ItemHJ.transform.Find("PiaoZi").gameObject.transform.parent;
                    break;
                case 2:
                    clone = Instantiate<GameObject>(ItemHD.transform.Find("PiaoZi").gameObject);
                    clone.transform.parent = ItemHD.transform.Find("PiaoZi").gameObject.transform.parent;
                    break;
                case 3:
                    clone = Instantiate<GameObject>(ItemJH.transform.Find("PiaoZi").gameObject);
                    clone.transform.parent = ItemJH.transform.Find("PiaoZi").gameObject.transform.parent;
                    break;
                case 4:
                    clone = Instantiate<GameObject>(ItemZL.transform.Find("PiaoZi").gameObject);
                    clone.transform.parent = ItemZL.transform.Find("PiaoZi").gameObject.transform.parent;
                    break;
            }

           
            // Local transform is reset after reparenting, because setting transform.parent keeps
            // the world position.
            clone.transform.localEulerAngles = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = new Vector3(0, 0, 0);
            // The sprite name is built from the reward: rewardExp 20 gives shengji_20.
            clone.GetComponent<UISprite>().spriteName = "shengji_" + rewardExp;

            clone.SetActive(true);

            TweenAlpha tweenA = clone.GetComponent<TweenAlpha>();
            TweenPosition tweenP = clone.GetComponent<TweenPosition>();

            // Rewinding before playing makes both tweens start from their beginning values on each
            // clone.
            tweenP.ResetToBeginning();
            tweenA.ResetToBeginning();

            tweenP.PlayForward();
            tweenA.PlayForward();

            // Each clone destroys itself when its alpha tween ends, so several calls can overlap
            // without clean-up elsewhere.
            tweenA.AddOnFinished(delegate()
            {
                UnityEngine.Object.Destroy(clone);
            });
        }

        /// <summary>
        /// 关闭键回调
        /// </summary>
        /// <param name="go"></param>
        private void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, true);
        }

        private void OnUpHJ(GameObject go)
        {
            // The numbers 1 to 4 sent by these handlers match the ShowUpLebel cases: HJ, HD, JH,
            // ZL.
            Singleton<NewPaTaNet>.Instance.Send_UpPataSkillLevelReqId(1);
        }

        private void OnUpHD(GameObject go)
        {
            Singleton<NewPaTaNet>.Instance.Send_UpPataSkillLevelReqId(2);
        }

        private void OnUpJH(GameObject go)
        {
            Singleton<NewPaTaNet>.Instance.Send_UpPataSkillLevelReqId(3);
        }

        private void OnUpZL(GameObject go)
        {
            Singleton<NewPaTaNet>.Instance.Send_UpPataSkillLevelReqId(4);
        }
    }
}
