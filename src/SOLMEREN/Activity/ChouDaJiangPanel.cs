/*
 * Prize wheel activity panel. Pressing the draw button disables its collider and sends a draw
 * request; the result comes back through StartZhuanPan, which starts an iTween value tween that
 * lights slots one after another and stops on the won slot. When the tween ends, that slot flashes
 * for 0.6 s, then the reward popup opens, the button is re-enabled and the score and greyed slots
 * are refreshed. Refresh also shows the featured cannon or wing prize and builds a wing model for
 * a wing. The panel sits one above ActivitiesPanelDepth and the wing model two above.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common;
using System.Collections.Generic;
using SOLMEREN.Common.Model;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lobby;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 捕鱼抽大奖界面
    /// </summary>
    public class ChouDaJiangPanel : ActivityBasePanel
    {
        public UILabel Label_Name;
        public UnityEngine.GameObject Btn_Catch;
        public UILabel Label_Score;
        public UnityEngine.GameObject Btn_Close;
        public UnityEngine.GameObject Btn_GetScore;
        public UISprite Sp_Icon;
        public UISprite Sp_JifenIcon;
        public UnityEngine.GameObject Btn_ChouJiang;
        public UILabel Label_ChouJiangCost;
        public UILabel Label_ChouJiangCount;
        public UILabel Label_Report;
        public UILabel Label_Time;//活动时间
        public UILabel Label_Des;//活动描述
        public UIAtlas Pao;
        public UIAtlas Wing;

        public UIPanel disableColliderPanel;

        /// <summary>
        /// Activity data, set in setContent on the first Init; the other methods read it, so it
        /// must be loaded before Refresh runs.
        /// </summary>
        private ChouDaJiangModel model;
        /// <summary>
        /// Rewards from the last draw, shown by ShowResult after the animation.
        /// </summary>
        private List<CommonItemNum> lstRewardItems = new List<CommonItemNum>();
        /// <summary>
        /// Id of the wing currently built, so CreateWing can skip rebuilding the same one.
        /// </summary>
        private int m_preWingId = 0;
        private GameObject m_wingObj = null;
        //转盘参数
        private int curIndex = 1;
        /// <summary>
        /// Wheel slots in wheel order. A slot's 1-based position is the goal of a spin and its
        /// array index is what updateCurrent lights; curIndex holds the lit index, starts at 1, and
        /// is where the next spin begins.
        /// </summary>
        public DaJiangItem[] bonusItems;
        /// <summary>
        /// rankId of the last lit slot; WaitAnimationPlay uses it to find the slot to flash.
        /// </summary>
        private int curGoal;
        /// <summary>
        /// True until the first spin, which covers a fixed longer distance.
        /// </summary>
        private bool isStart = true;
        /// <summary>
        /// Length of the current spin in seconds.
        /// </summary>
        private float timer;
        public GameObject WingParent;
        /// <summary>
        /// True from a draw result until ShowResult, and RefreshGrey is skipped meanwhile so slots
        /// are not greyed before the wheel stops.
        /// </summary>
        private bool isAnimationStart;
        private int rewardId;
        private IEnumerator ienu;

        private void Start()
        {
            // Saves the draw button's colours so SetBtnCJGrey can restore them later.
            UIEventListener.Get(Btn_ChouJiang).onClick = OnChouJiang;
            UIEventListener.Get(Btn_GetScore).onClick = OnGetScore;
            Singleton<LobbyModel>.Instance.RSaveSourceColor(Btn_ChouJiang.transform);
            isAnimationStart = false;
        }

        private void OnEnable()
        {
        }

        public override void Init(int id, Transform parent)
        {
            // After base setup the panel is placed one above ActivitiesPanelDepth, then the
            // activity's user info is requested on every Init.
            base.Init(id, parent);
            //抽大奖的panel层级是1
            this.gameObject.GetComponent<UIPanel>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            this.gameObject.GetComponent<UIPanel>().depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
        }

        public override void setContent()
        {
            model = ChouDaJiangModel.GetOne(activityId);
            Label_Time.SetText(model.GetTimeString());
            Label_Des.SetText(model.GetDescription());
            SetLstZhuanPan();
            RefreshText();
        }

        public void SetIcon()
        {
            Sp_Icon.atlas = Pao;
        }

        //用数据刷新界面
        public void RefreshText()
        {
            // Scores of 10000 or more show whole units of 10000 followed by "万" and drop the
            // remainder, so 25000 shows "2万" and 9999 shows "9999".
            int tempJifen = model.CurrentJifen;
            int mWan = tempJifen / 10000;
            int mMod = tempJifen % 10000;
            if (mWan > 0)
            {
                Label_Score.text = mWan + "万";
            }
            else
            {
                Label_Score.text = mMod.ToString();
            }

            Label_ChouJiangCost.text = model.CurrentCost.ToString();
        }

        private void OnClose(GameObject go)
        {
        }

        /// <summary>
        /// 刷新羽翼资源
        /// </summary>
        /// <param name="id"></param>
        public void CreateWing(int id)
        {
            // The same id as the wing already built returns at once. Otherwise any old wing is
            // destroyed, and a positive id loads the prefab named in the wing config (parsed as a
            // ResPrefabEnum) under WingParent and raises its renderer above the panel.
            if (m_preWingId == id)
            {
                return;
            }

            if (m_wingObj != null)
                Destroy(m_wingObj);

            if (id > 0)
            {
                Cfg_Wing wingData = CfgModel.Instance.GetCfg_Wings(id);
                GameObject Wingprefab = ResManager.Load((ResPrefabEnum)System.Enum.Parse(typeof(ResPrefabEnum), wingData.PrefabName));

                GameObject instance = Instantiate(Wingprefab) as GameObject;

                instance.transform.SetParent(WingParent.transform, false);

                instance.transform.localPosition = new Vector3(0, 0, 0);
                instance.transform.localScale = new Vector3(1, 1, 1);
                instance.transform.localEulerAngles = new Vector3(0, 0, 0);
                if (instance.GetComponent<Renderer>())
                    instance.GetComponent<Renderer>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 2;
                m_wingObj = instance;
                m_preWingId = id;
            }
        }

        //每次进界面刷新统一显示;因为转盘还有动画，要等到动画结束才刷新
        public override void Refresh()
        {
            // Slots, button state, text and greying are refreshed before the featured prize.
            // ItemType 500 takes the wing branch: the icon is hidden and a wing model is built.
            // Other types show the icon and destroy any wing, setting m_preWingId to -1 so
            // CreateWing rebuilds a wing later even for the same id.
            SetLstZhuanPan();
            ChouJiangBtnRedDot();
            RefreshText();
            RefreshGrey();
            Cfg_Item item = CfgModel.Instance.GetCfgItem(model.CannonOrWingID);
            if (item.ItemType == 500)
            {
                Sp_Icon.spriteName = item.PicID.ToString();
                Label_Report.text = CfgModel.Instance.GetErrMsg(17002001,"羽翼|"+model.JiFenMultiple);
                Sp_Icon.gameObject.SetActive(false);
                CreateWing(item.ID);
            }
            else
            {
                Sp_Icon.spriteName = item.PicID.ToString();
                Label_Report.text = CfgModel.Instance.GetErrMsg(17002001, "炮台|" + model.JiFenMultiple);
                Sp_Icon.gameObject.SetActive(true);
                if(m_wingObj != null)
                {
                    Destroy(m_wingObj);
                    m_preWingId = -1;
                }
            }
            Label_Name.text = item.ItemName.ToString();
            // The wing's sortingOrder is applied again because Hide sets it to 0.
            if (m_wingObj != null && m_wingObj.GetComponent<Renderer>())
                m_wingObj.GetComponent<Renderer>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 2;
        }
        public void ChouJiangBtnRedDot()
        {
            // When the model allows a draw, the red dot shows and the button keeps its normal
            // colours; otherwise the button is tinted.
            if (model.IsCanChouJiang())
            {
                Btn_ChouJiang.transform.Find("RedDot").gameObject.SetActive(true);
                SetBtnCJGrey(false);
            }
            else
            {
                Btn_ChouJiang.transform.Find("RedDot").gameObject.SetActive(false);
                SetBtnCJGrey(true);
            }
        }

        private void SetBtnCJGrey(bool grey)
        {
            if (grey)
            {
                // After the button is tinted, the cost label and the score icon are set to full
                // white.
                Singleton<LobbyModel>.Instance.RChangeColor(Btn_ChouJiang.transform, 0.5f);
                Label_ChouJiangCost.color = new Color(1f, 1f, 1f, 1f);
                Sp_JifenIcon.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                Singleton<LobbyModel>.Instance.RResetSourceColor(Btn_ChouJiang.transform);
            }
        }

        //接收FBU求转盘结果并开始播放转盘动画
        public void StartZhuanPan(int id, List<CommonItemNum> itemList)
        {
            lstRewardItems = itemList;
            rewardId = id;
            isAnimationStart = true;
            //转盘动画
            int goal = 0;
            // goal is the 1-based position of the slot whose item id matches the result, or 0 when
            // none matches.
            for (int i = 0; i < bonusItems.Length; i++)
            {
                if (bonusItems[i].itemData.id == id)
                {
                    goal = i + 1;
                    break;
                }
            }
            ZhuanPanOneRotate(curIndex, goal);
        }

        private void OnChouJiang(GameObject go)
        {
            // The clicked button's collider stays off until ShowResult re-enables it, so no second
            // request goes out while the wheel spins.
            DisableBtns(go);
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(activityId, 1,string.Empty);
        }

        private void OnGetScore(GameObject go)
        {
            // MoneyItemID 1, 7 and 8 each open a place to earn that currency; any other value does
            // nothing.
            if (model.MoneyItemID == 1) //炮弹
            {
                FastStart.StartGame();
            }
            else if (model.MoneyItemID == 7)    //聚灵珠
            {
                Singleton<LobbyController>.Instance.OpenJuLong("jlcx");
            }
            else if (model.MoneyItemID == 8)    //神秘聚灵珠
            {
                Singleton<LobbyController>.Instance.OpenJuLong("smlx");
            }
        }

        public override void DoItemAim()
        {

        }

        private void SetLstZhuanPan()
        {
            // Slots are filled in the order of the dictionary's values; entries beyond the slot
            // count are ignored and slots without an entry are left unchanged.
            List<ChouDaJiangZhuanPanItem> lst = new List<ChouDaJiangZhuanPanItem>(model.dicJZZhuanPan.Values);
            for (int i = 0; i < lst.Count; i++)
            {
                if (i >= bonusItems.Length)
                    return;
                bonusItems[i].GetComponent<DaJiangItem>().SetData(lst[i]);
            }
        }

        /// <summary>
        /// 刷新已经抽到的奖励格子为灰色
        /// </summary>
        private void RefreshGrey()
        {
            // Skipped while the wheel spins; WaitAnimationPlay calls it again after ShowResult
            // clears the flag.
            if (isAnimationStart)
            {
                return;
            }
            // All slots are cleared first, then each prize id already won greys its matching slot.
            for(int i = 0; i < bonusItems.Length; i++)
            {
                bonusItems[i].SetGrey(false);
            }
            for (int j = 0; j < model.alreadyGetPrizeID.Length; j++)
            {
                RefreshGreyItem(model.alreadyGetPrizeID[j]);
            }
        }

        private void RefreshGreyItem(int id)
        {
            for (int i = 0; i < bonusItems.Length; i++)
            {
                if (bonusItems[i].itemData.id == id)
                {
                    bonusItems[i].SetGrey(true);
                    break;
                }
            }
        }

        /// <summary>
        /// The tween runs from cur to a value whose remainder by 8 is the won slot's index. A spin
        /// normally covers 7 steps plus the distance to the goal, but the first starts counting
        /// from 16. First spin from curIndex 1 to goal 5: 16 + 4 = 20, and 20 % 8 = 4, slot 5's
        /// index; it lasts 20 × 0.06 = 1.2 s. Next, from 4 to goal 7: 4 + 7 + 3 = 14, and 14 % 8 =
        /// 6.
        /// </summary>
        private void ZhuanPanOneRotate(int cur, int goal)
        {
            timer = 0;
            int nowGoal = cur + 7;
            if (isStart)
            {
                nowGoal = 16;
                isStart = false;
            }
            nowGoal += CalRotateTimePer(cur, goal);
            timer = nowGoal * 0.06f;
            // iTween calls updateCurrent with each tweened value and oncomplete at the end, both
            // looked up by method name on this object, so renaming those methods stops the wheel
            // from updating.
            Hashtable ht = iTween.Hash("from", cur, "to", nowGoal, "time", timer, "easetype", iTween.EaseType.easeOutSine, "onupdate", "updateCurrent", "oncomplete", "oncomplete");
            iTween.ValueTo(this.gameObject, ht);
        }

        /// <summary>
        /// Steps forward from cur to stop on an 8-slot wheel, with stop 1-based: cur 2 and stop 5
        /// give 3, cur 5 and stop 2 give 5, and equal values give a full lap of 8.
        /// </summary>
        private int CalRotateTimePer(int cur, int stop)
        {
            int nowGoal = 0;
            if (cur >= stop)
            {
                nowGoal = 8 - cur + stop;
            }
            else
            {
                nowGoal = stop - cur;
            }
            return nowGoal;
        }

        IEnumerator PlaySound()
        {

            SoundCommon.PlayJiZiZhuanPan(Btn_ChouJiang);
            yield return new WaitForSeconds(timer);
            SoundCommon.PlayJiZiZhuanPanResult(Btn_ChouJiang);
        }

        private void updateCurrent(float nowGoal)
        {
            //转盘减速
            ItemUnlight(curIndex);
            // The float tween value is truncated and wrapped to a slot index from 0 to 7, so 13.7
            // gives 5; bonusItems needs at least 8 entries for these indices.
            curIndex = (int)nowGoal % 8;
            ItemLight(curIndex);
        }

        private void ItemUnlight(int index)
        {
            bonusItems[index].transform.Find("Guang").gameObject.SetActive(false);
        }

        private void ItemLight(int index)
        {
            bonusItems[index].transform.Find("Guang").gameObject.SetActive(true);
            // Records the lit slot's rankId; the last one recorded decides which slot flashes at
            // the end.
            this.curGoal = bonusItems[index].gameObject.GetComponent<DaJiangItem>().rankId;
        }

        /// <summary>
        /// Called by iTween when the spin ends.
        /// </summary>
        private void oncomplete()
        {
            ienu = this.WaitAnimationPlay();
            StartCoroutine(ienu);
        }

        IEnumerator WaitAnimationPlay()
        {
            GameObject go = null;
            foreach (var item in bonusItems)
            {
                // curGoal is mapped into 1 to 8, with multiples of 8 becoming 8; the slot with
                // that rankId flashes through its TweenAlpha for 0.6 s before the result is shown.
                if (item.transform.GetComponent<DaJiangItem>().rankId == (curGoal % 8 == 0 ? 8 : curGoal % 8))
                {
                    item.transform.Find("Guang").GetComponent<TweenAlpha>().enabled = true;
                    go = item.gameObject;
                    break;
                }
            }
            go.transform.Find("Guang").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.6f);
            go.transform.Find("Guang").GetComponent<TweenAlpha>().enabled = false;
            go.transform.Find("Guang").gameObject.SetActive(false);
            // ShowResult runs before RefreshGrey, so isAnimationStart is already false and the
            // greying is applied.
            ShowResult();
            RefreshText();
            RefreshGrey();
        }


        public void DisableBtns(GameObject go)
        {
            // Only the clicked object's collider is turned off; EnableBtns turns the draw button's
            // back on.
            go.GetComponent<BoxCollider>().enabled = false;
        }

        public void EnableBtns()
        {
            Btn_ChouJiang.GetComponent<BoxCollider>().enabled = true;
        }
        /// <summary>
        /// 显示结果，领取奖励
        /// </summary>
        private void ShowResult()
        {
            isAnimationStart = false;
            OpenGift.Show(lstRewardItems, Vector3.zero);
            EnableBtns();
        }
        public override void Hide()
        {
            // Sets the panel's and the wing's sorting to 0 so they drop back when another activity
            // is selected; Init sets the panel's again and Refresh the wing's.
            if (isShow)
            {
                isShow = false;
                if (m_wingObj != null && m_wingObj.GetComponent<Renderer>())
                    m_wingObj.GetComponent<Renderer>().sortingOrder = 0;
                this.gameObject.GetComponent<UIPanel>().sortingOrder = 0;
                this.gameObject.GetComponent<UIPanel>().depth = 0;
            }

        }
    }
}
