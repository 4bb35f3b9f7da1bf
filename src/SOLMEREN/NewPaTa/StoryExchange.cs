/*
 * Shows the cannon given as the story-mode reward and how many of the needed pieces the player
 * holds. SetInfo reads the cannon ID and the need string from StoryModeModel, and the owned count
 * from UserItemsModel. The exchange button only sends the reward request, and the rule button
 * opens a message box with config text.
 */
using SOLMEREN.NewPaTa;
using UnityEngine;
using GalveDor;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.Bag;

namespace SOLMEREN.NewPaTa
{
    public class StoryExchange : BasePanel
    {


        public GameObject btnExChange;
        public UILabel labelSp;
        public GameObject cannonIcon;
        public UILabel cannonName;
        public GameObject btnRule;
        public GameObject btnClose;

        private void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnRule).onClick = OnRule;
            UIEventListener.Get(btnExChange).onClick = OnExChange;

        }
        public void SetInfo()
        {
            // The sprite name is "item_" followed by the reward cannon ID.
            cannonIcon.GetComponent<UISprite>().spriteName = ("item_" + Singleton<StoryModeModel>.Instance._RewardCannon).ToString();
            cannonName.text = Singleton<CfgModel>.Instance.GetCfg_Cannons(Singleton<StoryModeModel>.Instance._RewardCannon).ItemName;
            // NeedPieceList must look like "id:count". With "7:30" and 12 of item 7 owned, the
            // label reads "12/30". A string with no ':' or a non-numeric ID makes this line throw.
            labelSp.text = Singleton<UserItemsModel>.Instance.GetCountById(int.Parse(Singleton<StoryModeModel>.Instance.NeedPieceList.Split(':')[0])).ToString() + "/" + Singleton<StoryModeModel>.Instance.NeedPieceList.Split(':')[1];
        }

        private void OnExChange(GameObject go)
        {

            Singleton<StoryModeNet>.Instance.Send_JuQingCannonRewardReq();
        }

        private void OnRule(GameObject go)
        {

            // The rule text is config message 17000024, shown in the PaTa skin of the message box
            // with a confirm button only.
            Common.View.MessageBox.Show("提示", Singleton<CfgModel>.Instance.GetErrMsg(17000024), string.Empty, Common.View.MessageBox.ButtonType.Confirm, Common.View.MessageBox.TitleType.Normal, Common.View.MessageBox.Skin.PaTa, -1, "关闭", null, null, "取消", null, null, "确定", null, null);
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
