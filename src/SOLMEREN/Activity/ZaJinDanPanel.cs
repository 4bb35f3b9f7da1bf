/*
 * Runs the ZaJinDan activity panel. setContent reads the activity model and fills in the time,
 * description, final prize and owned item counts, and builds the reward preview list once. A click
 * on a smash button checks the activity status, the InZaDanState busy flag and the owned item
 * count. It then either opens the item-getting panel or asks for confirmation, and after
 * confirmation it locks the buttons and sends model.UserOperation. JinDanDong or YinDanDong later
 * store a reward string and play a one-shot Spine animation, and ZaDanSpineEnd shows those rewards
 * when the animation completes. DoItemAim layers the sub-panels against the activity window depth
 * and then refreshes the content.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class ZaJinDanPanel : ActivityBasePanel
    {
        public UIPanel ActivityWindowPanel;
        /// <summary>
        /// Holds the reward string passed to JinDanDong or YinDanDong until the animation-complete
        /// callback shows it; each call overwrites the previous value.
        /// </summary>
        string rewardListSave;

        public GameObject freeGetRedDot;
        public UILabel activityTime;   //活动时间
        public UILabel Destription;   //活动说明

        public UISprite Cost1Sprtie;   //外部崇拜弹
        public UISprite Cost2Sprtie;   //内部崇拜弹

        public UISprite FinaRewardItemSprite;   //终级大奖预览
        public UILabel FinaRewardItemNum;

        public GameObject Bg;   //点屏幕空白关闭提示框按钮容器
        public GameObject TipsBg;
        public GameObject TipsBtn;   //打开提示框按钮
        public GameObject ListPreviewBtn;   //打开奖励列表预览按钮

        public GameObject ZhongJiDaJiangDetailBtn;
        public GameObject FreeGetXiaoYinChuiBtn;

        public UILabel UserOwnGoldNum;   //拥有外部崇拜弹数量
        public UILabel UserOwnSiliverNum;   //拥有内部崇拜弹数量

        public GameObject FX;   //spine动画容器
        public GameObject BtnZaJinDan;   //按钮预设
        public GameObject BtnZaJinDan_10Times;
        public GameObject BtnZaYinDan;
        public GameObject JinDanImage;
        public GameObject YinDanImage;

        public GameObject RewardListItemPrefab;
               
        /// <summary>
        /// Set to true by every UserOperation_* method and checked by all three smash click
        /// handlers, so a second smash cannot start while this flag is up.
        /// </summary>
        [HideInInspector]
        public bool InZaDanState = false;


        /// <summary>
        /// Assigned only in setContent; the click handlers read it directly, so setContent must run
        /// before any button is clicked.
        /// </summary>
        SOLMEREN.Activity.ZaJinDanModel model;


        /// <summary>
        /// Handlers are reassigned on every enable, and assigning onClick replaces any earlier
        /// delegate rather than stacking it.
        /// </summary>
        void OnEnable()
        {
            UIEventListener.Get(Bg).onClick = HideTipsPanel;
            UIEventListener.Get(TipsBg).onClick = HideTipsPanel;
            UIEventListener.Get(TipsBtn).onClick = ShowTipsPanel;
            UIEventListener.Get(ListPreviewBtn).onClick = ShowListPreviewPanel;

            UIEventListener.Get(ZhongJiDaJiangDetailBtn).onClick = ShowZhongJiDaJiangDetailPanel;
            UIEventListener.Get(FreeGetXiaoYinChuiBtn).onClick = ShowGetXiaoYinChuiPanel;

            UIEventListener.Get(BtnZaJinDan).onClick = OnBtnZaJinDan;
            UIEventListener.Get(BtnZaJinDan_10Times).onClick = OnBtnZaJinDan_10Times;
            UIEventListener.Get(BtnZaYinDan).onClick = OnBtnZaYinDan;

            // The egg images route to the same handlers as the buttons, but DisableButton does not
            // turn off their colliders, so only the InZaDanState check blocks them during a smash.
            UIEventListener.Get(JinDanImage).onClick = OnBtnZaJinDan;
            UIEventListener.Get(YinDanImage).onClick = OnBtnZaYinDan;
        }


        void Start()
        {
            // Subscribed once in Start; Complete also fires at the end of each loop of a looping
            // animation, which ZaDanSpineEnd filters out.
            FX.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.Complete += ZaDanSpineEnd;
        }


        //扎金蛋
        public void JinDanDong(string rewardList)
        {
            // The reward string is stored before the animation starts because it is only shown
            // once the non-looping animation completes.
            rewardListSave = rewardList;
            FX.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, "jindan", false); 
        }
        //扎银蛋
        public void YinDanDong(string rewardList)
        {
            rewardListSave = rewardList;
            FX.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, "jindan2", false); 
        }

        //栽蛋spine动作结束回调
        public void ZaDanSpineEnd(Spine.TrackEntry trackEntry)
        {
            // Skips completions of looping entries such as the idle "jingzhi" animation; without
            // this check, every idle loop would open the reward popup again.
            if (trackEntry.Loop)
            {
                return;
            }
            // Switches back to the looping idle animation after a 0.2 second delay, while the
            // reward popup opens immediately.
            GlobalTaskQueue.AddTask(() => {
                FX.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, "jingzhi", true);
            }, 0.2f);
            
            // Shows the reward list stored by the smash whose animation has just ended.
            OpenGift.Show(rewardListSave, Vector3.zero);
        }

        //设置按钮状态为可用
        public void EnableButton()
        {
            BtnZaJinDan.GetComponent<BoxCollider>().enabled = true;
            BtnZaJinDan_10Times.GetComponent<BoxCollider>().enabled = true;           
            BtnZaYinDan.GetComponent<BoxCollider>().enabled = true;
        }
        //设置按钮状态为不可用
        public void DisableButton()
        {
            BtnZaJinDan.GetComponent<BoxCollider>().enabled = false;
            BtnZaJinDan_10Times.GetComponent<BoxCollider>().enabled = false;  
            BtnZaYinDan.GetComponent<BoxCollider>().enabled = false;
        }

        //点击按钮  确认使用外部崇拜弹
        public void OnBtnZaJinDan(GameObject btn)
        {
            // Status 0 blocks the action with a configured error toast before the busy flag or the
            // item count is checked.
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010));
                return;
            }
            if (InZaDanState)
            {
                return;
            }

            // Too few cost1 items, for example owning 2 when cost1ItemNum is 3, opens the
            // item-getting panel instead of smashing.
            if (Singleton<UserItemsModel>.Instance.GetCountById(model.cost1ItemId) < model.cost1ItemNum)
            {
                ZaJinDanGetXiaoYinChuiPanel.Show(activityId);
            }
            else
            {
                // The smash only starts from the confirmation callback, so cancelling the message
                // box leaves the panel unlocked.
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation_ZaJinDan);
            }

            // The click is recorded whether the item panel or the confirmation opened, but not
            // after the early returns above.
            ClickMonitor.recordClick(ClickMonitorType.Activity_zaDan_jin);//点击扎金蛋按钮数据统计
        }
        public void UserOperation_ZaJinDan(GameObject o)
        {
            // Sets the busy flag and disables the button colliders before the request goes out, so
            // repeated clicks cannot send a second request.
            InZaDanState = true;

            DisableButton();

            model.UserOperation(1, model.cost1ItemId.ToString());
        }

        //点击按钮  扎10次
        public void OnBtnZaJinDan_10Times(GameObject btn)
        { 

            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010));
                return;
            }

            if (InZaDanState)
            {
                return;
            }

            // This check uses a fixed threshold of 10 cost1 items instead of cost1ItemNum; owning
            // 9 opens the item-getting panel.
            if (Singleton<UserItemsModel>.Instance.GetCountById(model.cost1ItemId) < 10)
            {
                ZaJinDanGetXiaoYinChuiPanel.Show(activityId);
            }
            else
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation_ZaJinDan_10Times);
            }

            ClickMonitor.recordClick(ClickMonitorType.Activity_zaDan_jin10);//点击扎金蛋按钮数据统计
        }
        public void UserOperation_ZaJinDan_10Times(GameObject o)
        {
            InZaDanState = true;

            DisableButton();

            model.UserOperation(5, model.cost1ItemId.ToString());
        }

       //点击按钮  确认使用内部崇拜弹
        public void OnBtnZaYinDan(GameObject btn)
        {
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010));
                return;
            }

            if (InZaDanState)
            {
                return;
            }
            // Same flow as the cost1 button, but it checks and spends cost2ItemId and
            // cost2ItemNum.
            if (Singleton<UserItemsModel>.Instance.GetCountById(model.cost2ItemId) < model.cost2ItemNum)
            {
                ZaJinDanGetXiaoYinChuiPanel.Show(activityId);
            }
            else
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation_ZaYinDan);
            }

            ClickMonitor.recordClick(ClickMonitorType.Activity_zaDan_yin);//点击扎银蛋按钮数据统计
        }
        public void UserOperation_ZaYinDan(GameObject o)
        {
            InZaDanState = true;

            DisableButton();

            model.UserOperation(2, model.cost2ItemId.ToString());
        }


        //显示获取小银锤界面
        public void ShowGetXiaoYinChuiPanel(GameObject btn)
        {
            // Clicks are refused while the activity status is 0; in other states the item-getting
            // panel opens without checking any counts.
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010));
                return;
            }

           ZaJinDanGetXiaoYinChuiPanel.Show(activityId);

           ClickMonitor.recordClick(ClickMonitorType.Activity_zaDan_free_get);//点击免费领取小银搥按钮数据统计
        }

        //显示中击大奖明细界面
        public void ShowZhongJiDaJiangDetailPanel(GameObject btn)
        {
            ZaJinDanZhongJiDaJiangJiLuPanel.Show(activityId);

            ClickMonitor.recordClick(ClickMonitorType.Activity_zaDan_look_help);//点击查看帮助按钮数据统计
        }

        //显示列表预览界面
        public void ShowListPreviewPanel(GameObject btn)
        { 

        }

        //隐藏提示框
        public void HideTipsPanel(GameObject btn)
        {
            // Bg and TipsBg both only hide the tips box, while TipsBtn toggles it.
            if (TipsBg.activeSelf)
            {
                TipsBg.SetActive(false);
            }
        }

        //显示提示框
        public void ShowTipsPanel(GameObject btn)
        {
            TipsBg.SetActive(!TipsBg.activeSelf);
        }


        public override void setContent()
        {
            model = SOLMEREN.Activity.ZaJinDanModel.GetOne(activityId);

            // The red dot mirrors the model flag each time the content is refreshed.
            freeGetRedDot.SetActive(model.FreeGetRedDotShow);

            var c = model.GetConfig();
            // Builds one label of the form start "MM月dd 号" - end "MM月dd号", with each literal
            // passed through YLanguage.Translate.
            activityTime.SetText(YLanguage.Translate("活动时间：") + c.startTime.ToString("MM" + YLanguage.Translate("月") + "dd " + YLanguage.Translate("号")) + "-" + c.endTime.ToString("MM" + YLanguage.Translate("月") + "dd" + YLanguage.Translate("号")));   //活动时间
            Destription.SetText(model.GetDescription());       //活动说明
            FinaRewardItemSprite.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(model.FinaRewardItemId).PicID.ToString();    //终级大奖预览
            FinaRewardItemNum.SetText("x " + model.FinaRewardItemNum);

            // The counts come from UserItemsModel.itemMap through GetCountById and are formatted
            // by NumberUtil.ToWan with 1 as its second argument.
            UserOwnGoldNum.SetText(NumberUtil.ToWan(Singleton<UserItemsModel>.Instance.GetCountById(model.cost1ItemId),1));   //拥有外部崇拜弹数量
            UserOwnSiliverNum.SetText(NumberUtil.ToWan(Singleton<UserItemsModel>.Instance.GetCountById(model.cost2ItemId),1));   //拥有内部崇拜弹数量
            
         
            // Reward entries are cloned only while the base isCreated flag is false; this method
            // does not set that flag itself.
            if (!isCreated)
            {
                // The template is enabled during cloning so that each clone starts active, and it
                // is disabled again afterwards so the template itself is not shown.
                RewardListItemPrefab.SetActive(true);
                foreach (var item in ZaJinDanModel.GetOne(activityId).dicGoldList.Values)
                {

                    var b = GameObject.Instantiate(RewardListItemPrefab) as GameObject;
                    b.transform.SetParent(RewardListItemPrefab.transform.parent);
                    // Clones are first placed far off-screen at (4000, 2000); the UIGrid
                    // reposition below gives them their final places.
                    b.transform.localPosition = new Vector3(4000f, 2000f);
                    b.transform.localScale = Vector3.one;
                    b.transform.localEulerAngles = Vector3.zero;
                    UISprite itemPicSprite = b.transform.Find("Pic").GetComponent<UISprite>();
                    itemPicSprite.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(item.itemId).PicID.ToString();
                    UILabel itemNum = b.transform.Find("Num").GetComponent<UILabel>();
                    itemNum.SetText(NumberUtil.ToWan(item.itemNum, 1));

                }
                RewardListItemPrefab.SetActive(false);
                // Asks the grid to lay out the new clones, in the order of dicGoldList.Values.
                RewardListItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            }
        }

        public override void Hide()
        {
            // The isShow guard makes a second Hide call do nothing; the sorting orders and depths
            // changed in DoItemAim go back to 0.
            if (isShow)
            {

                isShow = false;
                TipsBtn.transform.parent.GetComponent<UIPanel>().sortingOrder = 0;
                TipsBtn.transform.parent.GetComponent<UIPanel>().depth = 0;

                FX.GetComponent<MeshRenderer>().sortingOrder = 0;


                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
                RewardListItemPrefab.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 0;
                RewardListItemPrefab.transform.parent.parent.GetComponent<UIPanel>().depth = 0;

            }
        }


        public override void DoItemAim()
        {

            // Layers relative to ActivitiesPanelDepth D: tips panel D+1, FX renderer D, reward
            // list panel D-1 and activity window D-2. With D = 100 that gives 101, 100, 99 and 98,
            // so the tips draw above the animation, which draws above the list and the window.
            TipsBtn.transform.parent.GetComponent<UIPanel>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            TipsBtn.transform.parent.GetComponent<UIPanel>().depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;

            FX.GetComponent<MeshRenderer>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth;



            RewardListItemPrefab.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 1;
            RewardListItemPrefab.transform.parent.parent.GetComponent<UIPanel>().depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 1;

            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            // After the layers are set, the content is refreshed from the current model.
            setContent();
        }

        public override void Refresh()
        {
            setContent();
        }


    }
}
