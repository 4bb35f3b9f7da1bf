/*
 * Shows the player's avatar, nick, VIP label, title badge and real-name state, refreshing from
 * UserInfoModel on each UserInfoChange event between Start and OnDestroy.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.Lobby
{
    public class SelfInfo : BasePanel
    {
        public GameObject Avatar;
        public UILabel Nick;
        public GameObject UserTitle;
        public GameObject VIP;
        public GameObject RealName;

        public void Start()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, SetUserInfo);
            SetUserInfo();
        }
        public void SetUserInfo(object a = null)
        {
            // TitleId 0 hides the badge; any other id picks the sprite by name, e.g. TitleId 3
            // gives userTitle_3.
            if (Singleton<UserInfoModel>.Instance.UserInfo.TitleId == 0)
            {
                this.UserTitle.SetActive(false);
            }          
            else
            {
                this.UserTitle.SetActive(true);
                this.UserTitle.GetComponent<UISprite>().spriteName = "userTitle_" + Singleton<UserInfoModel>.Instance.UserInfo.TitleId;
            }            
            // With ShiMingRenZheng 0 the not-done state shows and its click opens the real-name
            // panel; assigning onClick on each refresh replaces the handler rather than adding
            // another.
            if (Singleton<UserInfoModel>.Instance.UserInfo.ShiMingRenZheng == 0)
            {
                RealName.transform.Find("StateNot").gameObject.SetActive(true);
                UIEventListener.Get(RealName.transform.Find("StateNot").gameObject).onClick = OnRealName;
                RealName.transform.Find("StateFinish").gameObject.SetActive(false);
            }
            else
            {
                RealName.transform.Find("StateNot").gameObject.SetActive(false);
                RealName.transform.Find("StateFinish").gameObject.SetActive(true);
            }
            
            // The whole RealName block shows only when RealNameStates is true, and the cps id 211
            // check after it hides the block regardless.
            if (!Singleton<UserInfoModel>.Instance.RealNameStates)
            {
                RealName.SetActive(false);
            }
            else
            {
                RealName.SetActive(true);
            }
            if (SdkConnect.UNITY2SDK.instance.GetCpsID() == 211)
            {
                RealName.SetActive(false);
            }
            TextAddFunc.SetText(Nick, Singleton<UserInfoModel>.Instance.UserInfo.Nick);
            // The VIP text is the translated prefix followed by the level, and the avatar sprite
            // is named by the AvatarId number itself.
            VIP.GetComponent<UILabel>().text = YLanguage.Translate("贵族") + Singleton<UserInfoModel>.Instance.UserInfo.Vip;
            Avatar.GetComponent<UISprite>().spriteName = Singleton<UserInfoModel>.Instance.UserInfo.AvatarId.ToString();
            
        }
        void OnRealName(GameObject go)
        {
            Singleton<UserInfoController>.Instance.ShowRealName(false);
        }
        void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, SetUserInfo);
        }
    }
}
