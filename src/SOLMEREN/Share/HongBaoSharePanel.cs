/*
 * Drives the red-packet invite screen. Start binds every button and hides the three sub-windows
 * (code entry, share choice, reward detail). SetUI then reads
 * HongBaoShareModel.Instance.ShareStatusData to fill the labels and rebuild the multiplier and Vip
 * reward grids, and finishes by calling OpenRewardWindow. That method rebuilds the friend list and
 * the claimable reward items and sets m_hasReward, which the one-key claim button checks before
 * calling SendGetFriendReward. Code entry is gated by the player's Id against OldUserId and by
 * IsRegTimeOutOfCfg, and a parsed non-zero code is sent with SendSetShareParent.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using System;
using SOLMEREN.Common;
using SdkConnect;

namespace SOLMEREN.Share
{
    public class HongBaoSharePanel : BasePanel
    {
        /// <summary>
        /// Shows the player's own Id as the code friends type in; OnCopyWordClick copies this
        /// label's text, so whatever is set here is what lands on the clipboard.
        /// </summary>
        public UILabel Lbl_Myhonbaoworld;

        public UILabel Lbl_CurrFriendNum;

        public UILabel Lbl_hongBaoReward;

        public UILabel Lbl_RewardNumber;

        public UILabel Lbl_MaxReward;

        public UISprite Sp_RewardIcon;

        public GameObject Btn_ViewReward;

        public GameObject Btn_CopyWord;

        public GameObject Btn_Invite;

        public GameObject Btn_InputHongBaoWord;

        public GameObject Btn_Close;

        //我要邀请
        public GameObject ShareFriendObj;

        public GameObject Btn_ShareWx;
        public GameObject Btn_ShareWxComment;

        public GameObject Btn_ShareFriendObjClose;

        public UILabel Lbl_Jinbi1;
        public UILabel Lbl_Jinbi2;

        //查看奖励
        public GameObject ViewRewardWindowObj;

        public GameObject Btn_ViewRewardWindowClose;

        public GameObject Btn_OneKeyGetReward;

        public UILabel Lbl_HongBaoWord;

        public GameObject InputHongBaoWordObj;

        public GameObject Btn_GetRewardClose;
        
        public UIInput Input_InputHongbaoWord;

        public GameObject Btn_GetReward;

        public Transform PaoBeiGrid;
        public Transform VipGrid;

        /// <summary>
        /// Clones of Component1 and Component2 made by SetUI; destroyed and cleared at the start of
        /// each SetUI so repeated calls do not stack rows.
        /// </summary>
        public List<GameObject> ComponentList = new List<GameObject>();

        /// <summary>
        /// Templates cloned once per '|' entry of MulRewardCfg and VipRewardCfg; each clone is
        /// activated, so the templates themselves can stay inactive.
        /// </summary>
        public GameObject Component1;
        public GameObject Component2;

        /// <summary>
        /// Templates for friend rows (must carry HongBaoUserInfo) and claimable reward items (must
        /// carry HongBaoRewardInfo), cloned by OpenRewardWindow.
        /// </summary>
        public GameObject UserInfo;
        public GameObject Item;

        public Transform UserInfoGrid;
        public Transform RewardGrid;

        /// <summary>
        /// Friend rows and reward items made by OpenRewardWindow; both kinds share one list so a
        /// single loop destroys them before each rebuild.
        /// </summary>
        public List<GameObject> RewardList = new List<GameObject>();

        public GameObject GuangXiao;
        /// <summary>
        /// Set by OpenRewardWindow from the summed reward-item results; it stays false until SetUI
        /// has run, so one-key claim sends nothing before data is shown.
        /// </summary>
        private bool m_hasReward = false;

        /// <summary>
        /// Handlers are assigned with =, replacing any earlier onClick on these listeners; the
        /// three close buttons share OnCloseSecondWindow, which tells them apart by the sender.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(Btn_ViewReward).onClick    = OnOpenRewardWindowClick;
            UIEventListener.Get(Btn_CopyWord).onClick      = OnCopyWordClick;
            UIEventListener.Get(Btn_Invite).onClick        = OnInviteClick;
            UIEventListener.Get(Btn_InputHongBaoWord).onClick  = OnOpenInputHBWindowClick;

            UIEventListener.Get(Btn_GetRewardClose).onClick       = OnCloseSecondWindow;
            UIEventListener.Get(Btn_GetReward).onClick            = OnGetRewardClick;
            UIEventListener.Get(Btn_Close).onClick                = OnClose;
            UIEventListener.Get(Btn_ShareFriendObjClose).onClick  = OnCloseSecondWindow;
            UIEventListener.Get(Btn_ShareWx).onClick              = OnShareToWX;
            UIEventListener.Get(Btn_ShareWxComment).onClick       = OnShareToWXMoments;
            UIEventListener.Get(Btn_ViewRewardWindowClose).onClick = OnCloseSecondWindow;
            UIEventListener.Get(Btn_OneKeyGetReward).onClick       = OnOneKeyGetReward;
            // The sub-windows start hidden and are opened only by their buttons.
            InputHongBaoWordObj.SetActive(false);
            ShareFriendObj.SetActive(false);
            ViewRewardWindowObj.SetActive(false);
        }

        /// <summary>
        /// Must run after ShareStatusData is filled: every field comes from the model, and the
        /// final OpenRewardWindow call means one call refreshes the whole panel.
        /// </summary>
        public void SetUI()
        {
            var recData = HongBaoShareModel.Instance.ShareStatusData;

            Debug.Log("MaxShareReward" + recData.MaxShareReward);
            Debug.Log("MulRewardCfg" + recData.MulRewardCfg);
            Debug.Log("RedCodeRewardCfg" + recData.RedCodeRewardCfg);
            Debug.Log("ShareReward" + recData.ShareReward);
            Debug.Log("ShareUserNum" + recData.ShareUserNum);
            Debug.Log("VipRewardCfg" + recData.VipRewardCfg);
            Lbl_Myhonbaoworld.text = UserInfoModel.Instance.Id.ToString();
            Lbl_CurrFriendNum.text = "[ffffffff]您当前红包好友[ffe118ff]" + recData.ShareUserNum.ToString() + "人";
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_playerNum,recData.ShareUserNum.ToString());
            GuangXiao.SetActive(false);
            // Takes the count of the entry whose item id is 4; stays 0 when no such entry exists,
            // and the last one wins if it repeats.
            int RewardNumber = 0;
            if (!String.IsNullOrEmpty(recData.RedCodeRewardCfg))
            {
                string content = string.Empty;
                // Entries are 'id:count' joined by '|'; e.g. "4:100|7:2" builds "[ffe118ff]<name
                // of 4>X100[ffffffff]+[ffe118ff]<name of 7>X2" and RewardNumber 100.
                var datas = recData.RedCodeRewardCfg.Split('|');

                for (int i = 0; i < datas.Length; i++)
                {
                    var data = datas[i];
                    var Reward = data.Split(':');
                 
                    // An entry without ':' adds no text but still gets a '+' after it unless it is
                    // last; a non-numeric id makes int.Parse throw.
                    if(Reward.Length>=2)
                    {
                         int RewardId = int.Parse(Reward[0]);
                         content += "[ffe118ff]" + CfgModel.Instance.GetItemName(RewardId) + "X" + Reward[1]; 
                         if(RewardId == 4)
                         {
                             RewardNumber = int.Parse(Reward[1]);
                         }
                    }
                   
                    if(i!=datas.Length-1)
                    {
                        content += "[ffffffff]+";
                    }
                }
                Lbl_RewardNumber.text = RewardNumber.ToString();
                Lbl_hongBaoReward.text = "[ffffffff]输入好友发放的红包口令，立即领取【" + content + "[ffffffff]】";
            } else
            {
                Lbl_hongBaoReward.gameObject.SetActive(false);
            }

            // Destroy takes effect at the end of the frame, so old rows may still sit in the grids
            // this frame; clearing the list now keeps them out of the next cleanup.
            foreach (var obj in ComponentList)
            {
                GameObject.Destroy(obj);
            }
            ComponentList.Clear();

            //炮倍
            if (!String.IsNullOrEmpty(recData.MulRewardCfg))
            {
                var datasPaoBei = recData.MulRewardCfg.Split('|');
                foreach (var Data in datasPaoBei)
                {
                    
                    // Each '|' entry becomes one ShareFriendComponent1 row; SetParent with false
                    // keeps the template's local position and scale under the grid.
                    var item_ = GameObject.Instantiate(Component1);
                    ComponentList.Add(item_);
                    item_.gameObject.SetActive(true);
                    item_.transform.SetParent(PaoBeiGrid, false);
                    item_.GetComponent<ShareFriendComponent1>().SetUI(Data);
                    // Flags the NGUI grid to lay out its children on its next update; setting it
                    // in every iteration has the same effect as setting it once.
                    PaoBeiGrid.GetComponent<UIGrid>().repositionNow = true;
                }
            }

            //Vip
            if (!String.IsNullOrEmpty(recData.VipRewardCfg))
            {
                var datasVip = recData.VipRewardCfg.Split('|');
                foreach (var Data in datasVip)
                {
                    var item_ = GameObject.Instantiate(Component2);
                    ComponentList.Add(item_);
                    item_.gameObject.SetActive(true);
                    item_.transform.SetParent(VipGrid, false);
                    item_.GetComponent<ShareFriendComponent2>().SetUI(Data);
                    VipGrid.GetComponent<UIGrid>().repositionNow = true;

                }
            }
            

            if (!String.IsNullOrEmpty(recData.MaxShareReward))
            {
                // Expects 'itemId:amount'; e.g. "7:500" shows 500 followed by the item name in
                // both labels. Both parts are needed, since index 1 is read.
                var datas2 = recData.MaxShareReward.Split(':');
                var name = CfgModel.Instance.GetItemName(int.Parse(datas2[0]));
                Lbl_Jinbi2.text = "[1874D4FF](每天可获得[f6960dff]" +datas2[1]+name+"[1874D4FF])";
                Lbl_MaxReward.text = "[ffffffff]每日最高立得[ffe118ff]" +datas2[1]+name;
            }
            if (!String.IsNullOrEmpty(recData.EachShareReward))
            {
                // Same 'itemId:amount' form as MaxShareReward, but shown only in Lbl_Jinbi1.
                var datas1 = recData.EachShareReward.Split(':');
                var name = CfgModel.Instance.GetItemName(int.Parse(datas1[0]));
                Lbl_Jinbi1.text = "[1874D4FF]每日每种方式首次分享可获得[f6960dff]" +datas1[1]+name;
            }

          

            // Runs last so that the reward window and m_hasReward match the data just shown.
            OpenRewardWindow();
        }

        /// <summary>
        /// Rebuilds the detail window's friend list and claimable rewards from the model; only
        /// SetUI calls it, so the detail button shows whatever the last SetUI built.
        /// </summary>
        private void OpenRewardWindow()
        {
            var recData = HongBaoShareModel.Instance.ShareStatusData;

            //清理
            foreach (var r in RewardList)
            {
                Destroy(r);
            }
            RewardList.Clear();
            // Shows the player's own Id, the same value as Lbl_Myhonbaoworld.
            Lbl_HongBaoWord.text = "您使用的红包口令为:" + UserInfoModel.Instance.Id.ToString();

            if(recData.UserInfo!=null)
            {
                for (int i = 0; i < recData.UserInfo.Count; i++)
                {
                    var reward = GameObject.Instantiate(UserInfo);
                    RewardList.Add(reward);
                    reward.gameObject.SetActive(true);
                    reward.transform.SetParent(UserInfoGrid, false);
                    // Each row compares that friend's Mul with the shared MaxMul.
                    reward.GetComponent<HongBaoUserInfo>().SetUI(recData.UserInfo[i], recData.MaxMul);
                    UserInfoGrid.GetComponent<UIGrid>().repositionNow = true;
                }
            }
            int rewardCount = 0;
            if (!String.IsNullOrEmpty(recData.ShareReward))
            {
                var dataRewards = recData.ShareReward.Split('|');
                foreach (var Data in dataRewards)
                {
                    var reward = GameObject.Instantiate(Item);
                    RewardList.Add(reward);
                    reward.gameObject.SetActive(true);
                    reward.transform.SetParent(RewardGrid, false);
                   



                    // Sums the int that each HongBaoRewardInfo.SetUI returns; e.g. items returning
                    // 0, 2 and 0 give 2, which turns m_hasReward on.
                    rewardCount += reward.GetComponent<HongBaoRewardInfo>().SetUI(Data);
                    RewardGrid.GetComponent<UIGrid>().repositionNow = true;

                }
            }
            m_hasReward = rewardCount > 0;
        }

        /// <summary>
        /// Opens code entry only for eligible players; the first failing check shows its toast and
        /// returns.
        /// </summary>
        private void OnOpenInputHBWindowClick(GameObject go)
        {
            var recData = HongBaoShareModel.Instance.ShareStatusData;
            // An Id equal to OldUserId already passes; only strictly smaller Ids are refused.
            if(UserInfoModel.Instance.Id < recData.OldUserId)
            {
                MessageToast.Show("老玩家无法参加该活动",MessageToast.speed.normal,"FFFFFF");
                return;
            }
            if(recData.IsRegTimeOutOfCfg)
            {
                // RegTimeLimit is passed as the single format argument to the message looked up
                // for this code.
                MessageToast.Show(String.Format(CfgModel.Instance.GetErrMsg(17002009), recData.RegTimeLimit),MessageToast.speed.normal,"FFFFFF");
                return;
            }
            InputHongBaoWordObj.SetActive(true);
        }

        private void OnCopyWordClick(GameObject go)
        {
             BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_CopyWord);
            // A throwaway TextEditor with all its text selected is how Copy puts the code on the
            // system clipboard.
            TextEditor textEditor = new TextEditor();
            textEditor.text = Lbl_Myhonbaoworld.text.ToString();
            textEditor.SelectAll();
            textEditor.Copy();
            MessageToast.Show(CfgModel.Instance.GetErrMsg(17002007), MessageToast.speed.normal, "FFFFFF");
        }
        private void OnInviteClick(GameObject go)
        {
             BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_InviteClick);
             ShareFriendObj.SetActive(true);
        }

        /// <summary>
        /// The detail window opens only when ShareUserNum is above zero; otherwise a toast is shown
        /// instead.
        /// </summary>
        private void OnOpenRewardWindowClick(GameObject go)
        {
            if (HongBaoShareModel.Instance.ShareStatusData.ShareUserNum > 0)
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_Detail);
                ViewRewardWindowObj.SetActive(true);
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002008), MessageToast.speed.normal, "FFFFFF");
                // Turning GuangXiao off and then on sends OnDisable and OnEnable to its
                // components, restarting anything that starts on enable even if it was already
                // showing.
                GuangXiao.SetActive(false);
                GuangXiao.SetActive(true);
            }
        }

        private void OnShowRewardObj(GameObject go)
        {
            ViewRewardWindowObj.SetActive(true);
        }

        /// <summary>
        /// Shared by the three sub-window close buttons; a sender that matches none of them is
        /// ignored.
        /// </summary>
        private void OnCloseSecondWindow(GameObject go)
        {
            if (go == Btn_GetRewardClose)
            {
                InputHongBaoWordObj.SetActive(false);
            }
            else if (go == Btn_ShareFriendObjClose)
            {
                ShareFriendObj.SetActive(false);
            }
            else if (go == Btn_ViewRewardWindowClose)
            {
                ViewRewardWindowObj.SetActive(false);
            }
        }

        private void OnGetRewardClick(GameObject o)
        {
             BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_InputWord);
            int RedCode=0;
            try
            {
                // int.Parse throws on empty text, non-digits, or a value outside int range; every
                // case is caught and answered with the same toast.
                RedCode = int.Parse(Input_InputHongbaoWord.value);
            }
            catch (System.Exception)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002011), MessageToast.speed.normal, "FFFFFF");
                return;
            }
           
            // A parsed 0 sends nothing and shows no message; negative numbers pass this check and
            // are sent.
            if (RedCode != 0)
            {
                HonBaoShareNet.Instance.SendSetShareParent(RedCode);
            }
        }
        private void OnOneKeyGetReward(GameObject o)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_OneKeyClick); 
            // Relies on m_hasReward from the last OpenRewardWindow; when nothing was counted, the
            // request is skipped and a toast is shown.
            if (m_hasReward)
            {
                HonBaoShareNet.Instance.SendGetFriendReward();
            }
            else
            {
                MessageToast.Show("当前暂无奖励可领哦", MessageToast.speed.normal, "FFFFFF");
            }
        }
        private void OnEnable()
        {
            
        }
        public void SetIcon()
        {
          
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);

        }

        public void ChouJiangBtnRedDot()
        {
            
        }

        /// <summary>
        /// 分享至微信朋友圈
        /// </summary>
        private void OnShareToWXMoments(GameObject go)
        {
            UNITY2SDK.instance.Share(ShareToWhere.ShareToWxTimeline);
        }

        private void OnShareToWX(GameObject go)
        {
            UNITY2SDK.instance.Share(ShareToWhere.ShareToWxFriend);
        }
    }

}
