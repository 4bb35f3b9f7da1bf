/*
 * Avatar picker with two tabs, Normal and VIP. Each tab holds child entries whose Avatar sprite
 * name is the numeric avatar id. setInfo reads the current AvatarId from UserInfoModel, clears
 * every Choose marker, opens the tab that matches that id, marks the matching entry and wires each
 * entry's click to selectAvatar. selectAvatar parses the clicked id and sends it through
 * UserInfoNet. If a user with Vip below 1 picks an id above 12, it shows a message box that offers
 * the gold mall instead.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Lobby;
using SOLMEREN.ShoppingMall;
namespace SOLMEREN.UserInfo
{
    public class ChangeAvatar : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnNormal;
        public GameObject BtnVIP;
        public GameObject Normal;
        public GameObject VIP;

        /// <summary>
        /// Avatar id the panel works with: setInfo loads it from the model and selectAvatar
        /// overwrites it with the clicked entry's id.
        /// </summary>
        private int my_avatar;



        // Use this for initialization
        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnNormal).onClick = OnNormal;
            UIEventListener.Get(BtnVIP).onClick = OnVIP;
        }

        void OnVIP(GameObject go)
        {
            setContent(true);

        }

        void OnNormal(GameObject go)
        {
            setContent(false);
        }

        /// <summary>
        /// Toggles the two tabs as a pair: true shows VIP and its button's Choose marker, false
        /// shows Normal, and the other side is always hidden.
        /// </summary>
        public void setContent(bool vip)
        {
            BtnNormal.transform.Find("Choose").gameObject.SetActive(!vip);
            BtnVIP.transform.Find("Choose").gameObject.SetActive(vip);
            Normal.SetActive(!vip);
            VIP.SetActive(vip);
        }

        public void setInfo()
        {
            my_avatar = Singleton<UserInfoModel>.Instance.UserInfo.AvatarId;
            HideAll();
            // Ids above 12 belong to the VIP tab, so AvatarId 15 opens VIP while 12 opens Normal.
            if (my_avatar > 12)
            {
                setContent(true);
            }
            else
            {
                setContent(false);
            }
            foreach (Transform child in Normal.transform)
            {
                UIEventListener.Get(child.gameObject).onClick = selectAvatar;
                // Every entry's sprite name must parse as an unsigned number, or uint.Parse throws
                // and stops the loop.
                if (my_avatar == uint.Parse(child.Find("Avatar").GetComponent<UISprite>().spriteName))
                {
                    child.Find("Choose").gameObject.SetActive(true);
                }
            }
            foreach (Transform child in VIP.transform)
            {
                UIEventListener.Get(child.gameObject).onClick = selectAvatar;
                if (my_avatar == uint.Parse(child.Find("Avatar").GetComponent<UISprite>().spriteName))
                {
                    child.Find("Choose").gameObject.SetActive(true);
                }
            }
        }

        public void selectAvatar(GameObject go)
        {
            // Clears every Choose marker before the request, and nothing in this method marks the
            // clicked entry.
            this.HideAll();
            // If the sprite name is not an integer, TryParse leaves my_avatar at 0, which passes
            // the VIP check below and is sent.
            int.TryParse(go.transform.Find("Avatar").GetComponent<UISprite>().spriteName,out my_avatar);
            // Users with Vip 0 may not pick ids above 12, so nothing is sent and the box's confirm
            // button opens the gold mall panel.
            if ((Singleton<UserInfoModel>.Instance.UserInfo.Vip < 1) && my_avatar > 12)
            {
                MessageBox.Show("只有贵族用户才能使用这些头像", MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "返回", null, null, "返回", null, null, "去充值", delegate (GameObject Go)
                {
                    Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
                });
                return;
            }
            Singleton<UserInfoNet>.Instance.SendAvatarId(my_avatar);
            ClickMonitor.recordClick(ClickMonitorType.headIcon_confirm);
        }

        void HideAll()
        {
            foreach (Transform child in Normal.transform)
            {
                child.Find("Choose").gameObject.SetActive(false);
            }
            foreach (Transform child in VIP.transform)
            {
                child.Find("Choose").gameObject.SetActive(false);
            }
        }

        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
            ClickMonitor.recordClick(ClickMonitorType.headIcon_close);
        }

        public override void OnExit()
        {
            Singleton<UserInfoController>.Instance.CancelChangeAvatarPanel();
        }



    }
}
