/*
 * Drives the DaoDanDuoBao selection panel. Start wires the close, selection, reward, notice and
 * submit buttons, and Show fills the panel from config and from the model's current selection. The
 * selection lives in DaoDanDuoBaoModel.curType and lastType: ClickDaoDanBtn updates them, then
 * SetContentLabel redraws the score text, cost, tips and reward icons. The right side switches
 * between a reward tab and a notice tab through isReward, which RightBtnShow applies to both
 * buttons and both content objects.
 */
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using System.Collections.Generic;
namespace SOLMEREN.DaoDanDuoBao
{
    public class DaoDanDuoBaoPanel : BasePanel
    {
        //-------------------------------------直投Top部分-start-------------------------
        public GameObject btnClose;
        public GameObject tips;
        public GameObject[] duoBaoBtns;
        public UILabel[] labMyDaoDan;
        //-------------------------------------直投Top部分-end-------------------------
        //-----------左边---start
        public UILabel labRule;
        public UILabel labJiFen;
        public UILabel labDanTou;
        //当前战局置顶显示
        public UISprite curCostIcon;
        public UILabel curCostNum;
        //-----------左边---end
        //-----------右边---start
        public GameObject btnReward;
        public GameObject btnGongGao;
        public GameObject reward;
        public UISprite[] rewardsIcon;
        public UILabel[] rewardsNum;
        public GameObject gongGao;
        //-----------右边---end
        public GameObject btnSubmit;

        /// <summary>
        /// True while the reward tab is shown and false while the notice tab is. It starts true, so
        /// the RightBtnShow call in Show opens the reward tab.
        /// </summary>
        private bool isReward = true;

        private void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            // All buttons in duoBaoBtns share one handler, which tells them apart by the value
            // Show stores on each through GameObjectData.
            foreach (GameObject item in duoBaoBtns)
            {
                UIEventListener.Get(item).onClick = ClickDaoDanBtn;
            }
            UIEventListener.Get(btnReward).onClick = ClickReward;
            UIEventListener.Get(btnGongGao).onClick = ClickGongGao;
            UIEventListener.Get(btnSubmit).onClick = OnEnterDuoBao;
        }

        private void OnEnterDuoBao(GameObject go)
        {
            // Sends the start request with false as its only argument and leaves this panel open.
            Singleton<DaoDanDuoBaoNet>.Instance.SendDaoDanDuoBaoStartReq(false);
        }

        private void OnClose(GameObject go)
        {
            // Clears HallController.needShowPanel, which DuoBaoProgressPanel sets to DaoDanDuoBao.
            // Then it sends the leave request, lets the controller release its reference, and
            // closes the window last.
            HallController.needShowPanel = ShowPanel.None;
            Singleton<GameBuyu.GamePuTongNet>.Instance.SendLeaveServer();
            Singleton<DaoDanDuoBaoController>.Instance.CancleDaoDanDuoBaoPanel();
            UIManager.GetInstance.CloseWin(this);
        }

        /// <summary>
        /// 每次显示该界面
        /// </summary>
        public void Show()
        {
            // Button i takes the CostItemID of scene config row i, so the scene list must hold at
            // least as many rows as duoBaoBtns has buttons, or indexing throws.
            List<Cfg_DaoDanDuoBao_Scene> lstDaoDan = Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_Scenes;
            for (int i = 0; i < duoBaoBtns.Length; i++)
            {
                GameObjectData.Get(duoBaoBtns[i]).SetValue(lstDaoDan[i].CostItemID);
                // Each button is first reset to normal. Only the one whose stored CostItemID
                // equals curType is then switched to its selected look, so curType holds an item
                // ID, not a button position.
                SetBtnNormal(duoBaoBtns[i]);
                int temp = (int)GameObjectData.Get(duoBaoBtns[i]).GetValue();
                if (temp == (int)Singleton<DaoDanDuoBaoModel>.Instance.curType)
                {
                    SetBtnNormal(duoBaoBtns[i], false);
                }
            }
            SetMyDaoDanNum();
            SetContentLabel();
            RightBtnShow();
        }
        /// <summary>
        /// 设置我的导弹数量
        /// </summary>
        void SetMyDaoDanNum()
        {
            // Fixed indexes 0 to 3 map to the four DaoDanType values, each cast to an item ID for
            // the bag count, so labMyDaoDan needs at least four labels. A count of 5 shows as x5.
            labMyDaoDan[0].SetText("x" + Singleton<UserItemsModel>.Instance.GetCountById((int)DaoDanType.qingTong));
            labMyDaoDan[1].SetText("x" + Singleton<UserItemsModel>.Instance.GetCountById((int)DaoDanType.baiYin));
            labMyDaoDan[2].SetText("x" + Singleton<UserItemsModel>.Instance.GetCountById((int)DaoDanType.huangJin));
            labMyDaoDan[3].SetText("x" + Singleton<UserItemsModel>.Instance.GetCountById((int)DaoDanType.baiJin));
        }

        /// <summary>
        /// 内容信息label
        /// </summary>
        void SetContentLabel()
        {
            // curType serves as an item ID for GetCfgItem and as a scene ID for
            // GetDaoDanDuoBaoSceneById below.
            int curType = (int)Singleton<DaoDanDuoBaoModel>.Instance.curType;
            //积分显示
            string jiFenText = string.Empty;
            //奖励显示
            string daoJuText = string.Empty;
            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(curType);
            string daojuName = cfg.ItemName;
            List<Cfg_DaoDanDuoBao_Score> cfgScore = Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_Scores;
            // Builds one line per score row, with a newline between rows and none after the last.
            // With two rows whose ClientDes are 100 and 200, the score text is 积分达到100, a newline,
            // then 积分达到200. The reward text pairs each row's RewardNum with the current item name.
            for (int i = 0; i < cfgScore.Count; i++)
            {
                jiFenText += "积分达到" + cfgScore[i].ClientDes;
                daoJuText += daojuName + "x" + cfgScore[i].RewardNum;
                if (i < cfgScore.Count - 1)
                {
                    jiFenText += "\n";
                    daoJuText += "\n";
                }
            }
            labJiFen.SetText(jiFenText);
            labDanTou.SetText(daoJuText);
            Cfg_DaoDanDuoBao_Scene daoCfg = Singleton<DaoDanDuoBaoModel>.Instance.GetDaoDanDuoBaoSceneById(curType);
            int needCostItemNum = daoCfg.CostItemNum;
            curCostIcon.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(curType).PicID.ToString();
            curCostNum.SetText("x"+needCostItemNum.ToString());
            // Tips and right-side reward icons are redrawn here as well, so changing curType and
            // then calling this method updates the left side, the tips and the rewards together.
            SetTips(curType);
            SetRightReward(curType);
        }

        void SetTips(int curType)
        {
            // The tips object needs children named Name, LalXiaoGuo and LabTuJing, each with a
            // UILabel. The name shown is that of the scene row's CostItemID item.
            Cfg_DaoDanDuoBao_Scene curCfgScene = Singleton<DaoDanDuoBaoModel>.Instance.GetDaoDanDuoBaoSceneById(curType);
            //Tips的显示
            tips.transform.Find("Name").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetCfgItem(curCfgScene.CostItemID).ItemName);
            tips.transform.Find("LalXiaoGuo").GetComponent<UILabel>().SetText(curCfgScene.DaoJuXiaoGuo);
            tips.transform.Find("LabTuJing").GetComponent<UILabel>().SetText(curCfgScene.HuoQuTuJing);
        }

        /// <summary>
        /// 设置右边奖励图标和数量
        /// </summary>
        void SetRightReward(int curType)
        {
            List<Cfg_DaoDanDuoBao_Score> cfgScore = Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_Scores;
            for (int i = 0; i < cfgScore.Count; i++)
            {
                // Score rows beyond the number of reward icons are skipped. rewardsNum is indexed
                // alongside rewardsIcon, so it must be at least as long. Each icon shows the
                // current type's item picture.
                if (i < rewardsIcon.Length)
                {
                    rewardsIcon[i].spriteName = Singleton<CfgModel>.Instance.GetCfgItem(curType).PicID.ToString();
                    rewardsNum[i].SetText("x" + cfgScore[i].RewardNum);
                }
            }
        }

        /// <summary>
        /// 选择弹头
        /// </summary>
        /// <param name="go"></param>
        private void ClickDaoDanBtn(GameObject go)
        {
            int ddType = (int)GameObjectData.Get(go).GetValue();
            int curType = (int)Singleton<DaoDanDuoBaoModel>.Instance.curType;
            // Clicking the button that is already selected does nothing, so lastType changes only
            // on a real switch.
            if (curType == ddType)
            {
                return;
            }
            Singleton<DaoDanDuoBaoModel>.Instance.lastType = Singleton<DaoDanDuoBaoModel>.Instance.curType;
            Singleton<DaoDanDuoBaoModel>.Instance.curType = (DaoDanType)ddType;
            // Resets only the previously selected button, found through the lastType just saved,
            // before marking the clicked one current and redrawing the content.
            foreach (GameObject item in duoBaoBtns)
            {
                int lastType = (int)GameObjectData.Get(item).GetValue();
                if (lastType == (int)Singleton<DaoDanDuoBaoModel>.Instance.lastType)
                {
                    SetBtnNormal(item);
                }
            }
            SetBtnNormal(go, false);
            SetContentLabel();
        }

        /// <summary>
        /// 设置按钮信息
        /// </summary>
        /// <param name="go"></param>
        /// <param name="isNormal"></param>
        void SetBtnNormal(GameObject go,bool isNormal = true)
        {
            // The button needs NormalBtn and CurrentBtn children and a UILabel on itself. Exactly
            // one child is active, and the label's color string follows the same flag.
            go.transform.Find("NormalBtn").gameObject.SetActive(isNormal);
            go.transform.Find("CurrentBtn").gameObject.SetActive(!isNormal);
            if (isNormal)
            {
                go.GetComponent<UILabel>().color = ColorUtil.GetColorByString("0C719FFF");
            }
            else
            {
                go.GetComponent<UILabel>().color = ColorUtil.GetColorByString("C06200FF");
            }
        }

        private void ClickReward(GameObject go)
        {
            if (isReward)
            {
                return;
            }
            isReward = true;
            // Redraws the reward icons for curType before switching back to the reward tab.
            SetRightReward((int)Singleton<DaoDanDuoBaoModel>.Instance.curType);
            RightBtnShow();
        }

        private void ClickGongGao(GameObject go)
        {
            if (!isReward)
            {
                return;
            }
            isReward = false;
            // Each switch to the notice tab requests the log from the server. The label text
            // changes only when SetGongGao runs.
            Singleton<DaoDanDuoBaoNet>.Instance.SendDaoDanDuoBaoGetLogReq();
            RightBtnShow();
        }

        /// <summary>
        /// 首次请求发送广播回应
        /// </summary>
       public void SetGongGao()
        {
            // Shows whatever log the model holds when called, so it must run after GongGaoLog has
            // been filled.
            string str = Singleton<DaoDanDuoBaoModel>.Instance.GongGaoLog;
            gongGao.transform.Find("Label").GetComponent<UILabel>().SetText(str);
        }

        /// <summary>
        /// 右侧按钮显示
        /// </summary>
        private void RightBtnShow()
        {
            string yellow = "01E4FFFF";
            string blue = "995C1DFF";
            // The two tab labels take the two color strings in opposite order of isReward, so the
            // tabs never share a color. Only the active tab's Current child and content object are
            // shown.
            btnReward.GetComponent<UILabel>().color = ColorUtil.GetColorByString(isReward ? blue : yellow);
            btnGongGao.GetComponent<UILabel>().color = ColorUtil.GetColorByString(isReward ? yellow : blue);
            btnReward.transform.Find("Current").gameObject.SetActive(isReward);
            btnGongGao.transform.Find("Current").gameObject.SetActive(!isReward);
            reward.SetActive(isReward);
            gongGao.SetActive(!isReward);
        }
    }
}
