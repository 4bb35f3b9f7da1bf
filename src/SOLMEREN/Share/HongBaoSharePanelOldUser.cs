/*
 * Drives the red-packet invite screen with the same layout of labels, grids and three sub-windows.
 * Start wires the buttons and hides the sub-windows. SetUI fills everything from
 * HongBaoShareModel.Instance.ShareStatusData and ends in OpenRewardWindow, which rebuilds the
 * friend and reward lists and sets m_hasReward for the one-key claim. Entering a friend's code
 * goes through Id and registration-time checks before a non-zero code is sent with
 * SendSetShareParent. No handler here records tracking events.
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
    public class HongBaoSharePanelOldUser : BasePanel
    {
        /// <summary>
        /// Holds the player's Id, which is the code shown to friends; the copy button copies
        /// exactly this label's text.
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
        /// Rows built by SetUI for both reward grids, tracked together so each SetUI can destroy
        /// the previous set first.
        /// </summary>
        public List<GameObject> ComponentList = new List<GameObject>();

        /// <summary>
        /// Templates for multiplier rows (ShareFriendComponent1) and Vip rows
        /// (ShareFriendComponent2); each clone is activated after creation.
        /// </summary>
        public GameObject Component1;
        public GameObject Component2;

        /// <summary>
        /// Templates for friend rows (HongBaoUserInfo) and reward items (HongBaoRewardInfo), cloned
        /// in OpenRewardWindow.
        /// </summary>
        public GameObject UserInfo;
        public GameObject Item;

        public Transform UserInfoGrid;
        public Transform RewardGrid;

        /// <summary>
        /// Everything OpenRewardWindow creates, kept so the next call can destroy it before
        /// rebuilding.
        /// </summary>
        public List<GameObject> RewardList = new List<GameObject>();

        public GameObject GuangXiao;
        /// <summary>
        /// True only when the last OpenRewardWindow counted a positive reward total; gates
        /// SendGetFriendReward.
        /// </summary>
        private bool m_hasReward = false;

        /// <summary>
        /// onClick is assigned rather than added, so each listener ends with exactly this handler;
        /// three close buttons route to one method that checks the sender.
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
            // Sub-windows start closed; only their buttons open them.
            InputHongBaoWordObj.SetActive(false);
            ShareFriendObj.SetActive(false);
            ViewRewardWindowObj.SetActive(false);
        }

        /// <summary>
        /// Reads the model at call time, so it must follow whatever fills ShareStatusData; the
        /// closing OpenRewardWindow call keeps the detail window and m_hasReward in step with it.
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
            GuangXiao.SetActive(false);
            // Stays 0 unless an entry has item id 4; if several do, the last count is used.
            int RewardNumber = 0;
            if (!String.IsNullOrEmpty(recData.RedCodeRewardCfg))
            {
                string content = string.Empty;
                // Format is 'id:count|id:count'; e.g. "7:2|4:50" gives "<name of 7>X2 + <name of
                // 4>X50" with colour tags, and RewardNumber 50.
                var datas = recData.RedCodeRewardCfg.Split('|');

                for (int i = 0; i < datas.Length; i++)
                {
                    var data = datas[i];
                    var Reward = data.Split(':');
                 
                    // Entries lacking ':' are skipped for text, yet the '+' separator below is
                    // still added unless the entry is last.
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

            // Destroyed objects linger until the frame ends; the list is cleared at once so new
            // clones start a fresh list.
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
                    
                    // One row per '|' entry of MulRewardCfg, parented without keeping world
                    // position so the grid's local layout applies.
                    var item_ = GameObject.Instantiate(Component1);
                    ComponentList.Add(item_);
                    item_.gameObject.SetActive(true);
                    item_.transform.SetParent(PaoBeiGrid, false);
                    item_.GetComponent<ShareFriendComponent1>().SetUI(Data);
                    // Asks the UIGrid to reposition on its next update; repeating the flag each
                    // loop is harmless.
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
                // Read as 'itemId:amount'; "7:500" puts 500 and the item name into both labels.
                // Index 1 is required.
                var datas2 = recData.MaxShareReward.Split(':');
                var name = CfgModel.Instance.GetItemName(int.Parse(datas2[0]));
                Lbl_Jinbi2.text = "[1874D4FF](每天可获得[f6960dff]" +datas2[1]+name+"[1874D4FF])";
                Lbl_MaxReward.text = "[ffffffff]每日最高立得[ffe118ff]" +datas2[1]+name;
            }
            if (!String.IsNullOrEmpty(recData.EachShareReward))
            {
                // Same two-part form; only Lbl_Jinbi1 uses it.
                var datas1 = recData.EachShareReward.Split(':');
                var name = CfgModel.Instance.GetItemName(int.Parse(datas1[0]));
                Lbl_Jinbi1.text = "[1874D4FF]每日每种方式首次分享可获得[f6960dff]" +datas1[1]+name;
            }
          

            // Refreshes the reward window from the same model snapshot so m_hasReward is current.
            OpenRewardWindow();
        }

        /// <summary>
        /// Only SetUI calls this, so the detail window always reflects the most recent SetUI.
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
            // Repeats the player's Id inside the detail window.
            Lbl_HongBaoWord.text = "您的使用的红包口令为:" + UserInfoModel.Instance.Id.ToString();

            if(recData.UserInfo!=null)
            {
                for (int i = 0; i < recData.UserInfo.Count; i++)
                {
                    var reward = GameObject.Instantiate(UserInfo);
                    RewardList.Add(reward);
                    reward.gameObject.SetActive(true);
                    reward.transform.SetParent(UserInfoGrid, false);
                    // MaxMul is shared by every row as the cap shown after each friend's Mul.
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
                   



                    // Adds up the values returned by each HongBaoRewardInfo.SetUI; any total above
                    // 0 enables one-key claim.
                    rewardCount += reward.GetComponent<HongBaoRewardInfo>().SetUI(Data);
                    RewardGrid.GetComponent<UIGrid>().repositionNow = true;

                }
            }
            m_hasReward = rewardCount > 0;
        }

        /// <summary>
        /// Each failing check shows its own toast and stops; the entry window opens only when both
        /// pass.
        /// </summary>
        private void OnOpenInputHBWindowClick(GameObject go)
        {
            var recData = HongBaoShareModel.Instance.ShareStatusData;
            // Strictly smaller Ids than OldUserId are refused; an equal Id is allowed.
            if(UserInfoModel.Instance.Id < recData.OldUserId)
            {
                MessageToast.Show("老玩家无法参加该活动",MessageToast.speed.normal,"FFFFFF");
                return;
            }
            if(recData.IsRegTimeOutOfCfg)
            {
                // The looked-up message is formatted with RegTimeLimit as its only argument.
                MessageToast.Show(String.Format(CfgModel.Instance.GetErrMsg(17002009), recData.RegTimeLimit),MessageToast.speed.normal,"FFFFFF");
                return;
            }
            InputHongBaoWordObj.SetActive(true);
        }

        private void OnCopyWordClick(GameObject go)
        {
            // A temporary TextEditor is filled, fully selected, and copied, which writes the text
            // to the system clipboard.
            TextEditor textEditor = new TextEditor();
            textEditor.text = Lbl_Myhonbaoworld.text.ToString();
            textEditor.SelectAll();
            textEditor.Copy();
            MessageToast.Show(CfgModel.Instance.GetErrMsg(17002007), MessageToast.speed.normal, "FFFFFF");
        }
        private void OnInviteClick(GameObject go)
        {
            ShareFriendObj.SetActive(true);
        }

        /// <summary>
        /// With ShareUserNum of 0 or less, a toast is shown in place of the window.
        /// </summary>
        private void OnOpenRewardWindowClick(GameObject go)
        {
            if (HongBaoShareModel.Instance.ShareStatusData.ShareUserNum > 0)
            {
                ViewRewardWindowObj.SetActive(true);
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002008), MessageToast.speed.normal, "FFFFFF");
                // The off-then-on toggle re-fires OnEnable on GuangXiao's components, so its
                // effect restarts on every press.
                GuangXiao.SetActive(false);
                GuangXiao.SetActive(true);
            }
        }

        private void OnShowRewardObj(GameObject go)
        {
            ViewRewardWindowObj.SetActive(true);
        }

        /// <summary>
        /// Matches the sender against the three close buttons; any other sender does nothing.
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
            int RedCode=0;
            try
            {
                // Empty input, letters, or numbers beyond int range all throw here and fall into
                // the single toast below.
                RedCode = int.Parse(Input_InputHongbaoWord.value);
            }
            catch (System.Exception)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002011), MessageToast.speed.normal, "FFFFFF");
                return;
            }
           
            // 0 is dropped silently; any other parsed value, negatives included, goes to the
            // server.
            if (RedCode != 0)
            {
                HonBaoShareNet.Instance.SendSetShareParent(RedCode);
            }
        }
        private void OnOneKeyGetReward(GameObject o)
        {
            
            // m_hasReward comes from the last OpenRewardWindow; with nothing counted, a toast is
            // shown and no request is sent.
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
