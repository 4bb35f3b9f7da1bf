/*
 * Friendly match lobby panel. It has a create-room button gated by VIP level, a six-slot room
 * number display filled from an on-screen keypad, and counts of two bag items. Buttons and the
 * BackBagInfo listener are wired only in Init, which callers must invoke, and OnDestroy removes
 * that listener. Each keypad press appends a digit to curRoomNum and fills the next slot. The
 * sixth digit sends a room search through FriendlyMatchController and clears the entry half a
 * second later. OnCreateRoom and the Show methods clone hidden template panels under the same
 * parent.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.Login;
using SOLMEREN.VIP;
using Msg;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.FriendlyMatch
{
    #region 面板
    public class FriendlyMatchPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnCreateRoom;
        public Transform ShowNums;
        public Transform InputNums;
        public GameObject BtnReInput;
        public GameObject BtnDelete;
        public GameObject CreateRoomFailPanel;
        public GameObject BtnCloseCreateFailPanel;
        public GameObject BtnOpenVipPanel;
        public GameObject RoomConfigPanel;
        public GameObject RoomSearchInfoPanel;
        public GameObject TeamInfoPanel;
        public UILabel HuangJinNum;
        public UILabel BaiJinNum;
        /// <summary>
        /// Number of digits entered so far, from 0 to 6. It is also the suffix of the last filled
        /// slot name, since slot Num{n} holds the n-th digit.
        /// </summary>
        int curInputIndex;//当前索引

        private const int totalNums = 6;

        private GameObject cloneRoomConfigPanel;
        private GameObject cloneRoomSearchInfoPanel;
        private GameObject cloneTeamInfoPanel;

        /// <summary>
        /// Digits entered so far, appended by OnKeyboardNum and trimmed by OnDelete in step with
        /// curInputIndex.
        /// </summary>
        private string curRoomNum = string.Empty;//输入的比赛场号

        //初始化
        public void Init()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BackBagInfo, BagItemsChange);

            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnCreateRoom).onClick = OnCreateRoom;
            UIEventListener.Get(BtnReInput).onClick = OnReInput;
            UIEventListener.Get(BtnDelete).onClick = OnDelete;
            UIEventListener.Get(BtnCloseCreateFailPanel).onClick = OnCloseCreateRoomFailPanel;//关闭创建房间失败界面
            UIEventListener.Get(BtnOpenVipPanel).onClick = OnOpenVipPanel;//提升VIP等级
            // BagItemsChange re-reads both counts the same way whenever the bag reports a change.
            TextAddFunc.SetText(HuangJinNum, UserItemsModel.Instance.GetCountById(306).ToString());
            TextAddFunc.SetText(BaiJinNum, UserItemsModel.Instance.GetCountById(307).ToString());


            // Every child of InputNums is a keypad key, and its own label text is the digit it
            // enters.
            foreach (Transform inputNum in InputNums)
            {
                UIEventListener.Get(inputNum.gameObject).onClick = OnKeyboardNum;
            }

        }

        public void BagItemsChange(object o)
        {
            TextAddFunc.SetText(HuangJinNum, UserItemsModel.Instance.GetCountById(306).ToString());
            TextAddFunc.SetText(BaiJinNum, UserItemsModel.Instance.GetCountById(307).ToString());
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.BackBagInfo, BagItemsChange);
            SceneManager.UIUnusedAssets();
        }

        //关闭
        public void OnClose(GameObject button)
        {
            //请钓鱼服务器断开同淘汰服务器的连接,变成普通观察者
            Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendLeaveServer();

            // The lobby panel may not exist, so its widgets are shown only when it does.
            if (SOLMEREN.Lobby.LobbyController.Instance.panel != null)
                SOLMEREN.Lobby.LobbyController.Instance.panel.ShowWiget();

            FriendlyMatchController.Instance.ReSet();
            UIManager.GetInstance.CloseWin(this, false);
        }

        //创建比赛房间
        private void OnCreateRoom(GameObject button)
        {
            // The VIP level needed to create a match comes from this scene config's PwdVip field.
            Cfg_Scene cfgLevel = CfgModel.Instance.GetCfgScene(18);

            UserInfoRep userInfo = UserInfo.UserInfoModel.Instance.GetUserInfo();
            //VIP等级未达到规定等级不允许创建比赛
            if (userInfo.Vip < cfgLevel.PwdVip)
            {
                // The fail panel's Tips label names the required VIP level, and the method returns
                // before any config panel is cloned.
                TextAddFunc.SetText(CreateRoomFailPanel.transform.Find("Tips").GetComponent<UILabel>(), "贵族" + cfgLevel.PwdVip + "可创建比赛");
                CreateRoomFailPanel.SetActive(true);
                return;
            }

            //设置比赛房间属性
            cloneRoomConfigPanel = GameObject.Instantiate(RoomConfigPanel);
            // Each clone is parented beside its template and given a neutral local transform. The
            // field holds only the latest clone.
            cloneRoomConfigPanel.transform.parent = RoomConfigPanel.transform.parent;
            cloneRoomConfigPanel.transform.localPosition = Vector3.zero;
            cloneRoomConfigPanel.transform.localScale = Vector3.one;
            cloneRoomConfigPanel.transform.localEulerAngles = Vector3.zero;
            cloneRoomConfigPanel.SetActive(true);
        }

        //显示比赛房间信息界面
        public void ShowRoomSearchInfoPanel()
        {
            // Every call makes a new clone and overwrites the field with it.
            cloneRoomSearchInfoPanel = GameObject.Instantiate(RoomSearchInfoPanel);
            cloneRoomSearchInfoPanel.transform.parent = RoomSearchInfoPanel.transform.parent;
            cloneRoomSearchInfoPanel.transform.localPosition = Vector3.zero;
            cloneRoomSearchInfoPanel.transform.localScale = Vector3.one;
            cloneRoomSearchInfoPanel.transform.localEulerAngles = Vector3.zero;
            cloneRoomSearchInfoPanel.SetActive(true);
        }

        public void ShowTeamInfoPanel()
        {
            cloneTeamInfoPanel = GameObject.Instantiate(TeamInfoPanel);
            cloneTeamInfoPanel.transform.parent = TeamInfoPanel.transform.parent;
            cloneTeamInfoPanel.transform.localPosition = Vector3.zero;
            cloneTeamInfoPanel.transform.localScale = Vector3.one;
            cloneTeamInfoPanel.transform.localEulerAngles = Vector3.zero;
            cloneTeamInfoPanel.SetActive(true);
        }

        //关闭创建失败界面
        private void OnCloseCreateRoomFailPanel(GameObject button)
        {
            CreateRoomFailPanel.SetActive(false);
        }

        //打开VIP界面
        private void OnOpenVipPanel(GameObject button)
        {
            // The fail tip is hidden first, so it is gone once the VIP screen opens.
            CreateRoomFailPanel.SetActive(false);
            VIPController.Instance.Show();
        }

        public void OnReInput(GameObject button)
        {
            ClearKeyboard();
        }

        public void OnDelete(GameObject button)
        {
            if (curInputIndex == 0) { return; }
            TextAddFunc.SetText(ShowNums.Find("Num" + curInputIndex + "/label").GetComponent<UILabel>(), string.Empty);
            --curInputIndex;
            // For example, with "123" entered the index is 3, so slot Num3 is cleared, the index
            // drops to 2, and Remove(2) leaves "12".
            this.curRoomNum = this.curRoomNum.Remove(curInputIndex);
        }

        public void OnKeyboardNum(GameObject button)
        {
            // Presses after the sixth digit are ignored until the entry is cleared.
            if (curInputIndex >= totalNums) return;
            int curNum = int.Parse(button.transform.Find("label").GetComponent<UILabel>().text);
            curRoomNum += curNum;
            curInputIndex++;
            // The index is incremented first, so the first digit lands in Num1 and the sixth in
            // Num6.
            TextAddFunc.SetText(ShowNums.Find("Num" + curInputIndex + "/label").GetComponent<UILabel>(), curNum.ToString());
            if (curInputIndex == totalNums)
            {
                // All six digits are parsed as one int, so "004521" is sent as 4521.
                var tmp = int.Parse(curRoomNum);
                // The clear is delayed 0.5 s, which leaves the full number visible briefly, while
                // the search is sent at once.
                DelayedTask.Instance.AddDelayedTask(() => { ClearKeyboard(); }, 0.5f);
                FriendlyMatchController.Instance.Send_RoomSearchReq(tmp);
            }
        }

        private void ClearKeyboard()
        {
            // Nothing is relabeled on an empty entry. Otherwise every display slot is blanked, not
            // only the filled ones.
            if (curInputIndex == 0) return;
            curInputIndex = 0;
            curRoomNum = string.Empty;

            foreach (Transform inputNum in ShowNums)
            {
                TextAddFunc.SetText(inputNum.Find("label").GetComponent<UILabel>(), string.Empty);
            }
        }
    }
    #endregion
}
