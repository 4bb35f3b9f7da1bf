/*
 * Scene widget that shows or hides the FcmState badge from UserInfoModel and re-evaluates on every
 * UserInfoChange event; clicking the badge opens the real-name panel. The static instance holds
 * the copy that ran Start last. When RealNameStates is false, SetInfo destroys that object, and
 * OnDestroy removes the listener.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Common;

namespace SOLMEREN.UserInfo
{
    public class GameSenceRealName : MonoBehaviour
    {
        public static GameSenceRealName instance;

        public GameObject FcmState;
        // Use this for initialization
        public void Start()
        {
            instance = this;
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, RefreshInfo);
            SetInfo();
            UIEventListener.Get(FcmState).onClick = OnRealName;
        }

        void RefreshInfo(object _data)
        {
            SetInfo();
        }

        void OnRealName(GameObject go)
        {
            Singleton<UserInfoController>.Instance.ShowRealName(false);
        }

        void SetInfo()
        {
            if (!Singleton<UserInfoModel>.Instance.RealNameStates)
            {
                DestoryThis();
                return;
            }

            // The badge is hidden when FcmStates is true or FcmReward is at least 1; otherwise it
            // is shown with a message.
            if (Singleton<UserInfoModel>.Instance.FcmStates == true)
            {
                FcmState.SetActive(false);
                return;
            }
            if (Singleton<UserInfoModel>.Instance.FcmReward >= 1)
            {
                FcmState.SetActive(false);
                return;
            }
            // Reached only when FcmReward is below 1, so a value of 0 or less picks the 为零
            // argument, while one between 0 and 1, such as 0.5, picks 减半.
            if (Singleton<UserInfoModel>.Instance.FcmReward <= 0)
            {
                FcmState.SetActive(true);
                FcmState.transform.Find("Bg/Label").GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetErrMsg(17000008, "为零");
            }
            else
            {
                FcmState.SetActive(true);
                FcmState.transform.Find("Bg/Label").GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetErrMsg(17000008, "减半");
            }
        }

        void DestoryThis()
        {
            // Destroys the object held by the static instance, which is whichever copy last ran
            // Start, not necessarily this one.
            if (instance != null)
            {
                Destroy(instance.gameObject);
                return;
            }
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, RefreshInfo);
        }
    }
}
