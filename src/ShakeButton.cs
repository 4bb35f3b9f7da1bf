/*
 * Shows the shake-panel entry button only when the model's maximum buy count is above zero, opens
 * the panel on an icon click outside the newbie guide, and keeps a red-dot child in sync with a
 * message-center event.
 */
using SOLMEREN.ShakeYourPhone;
using UnityEngine;
using SOLMEREN.Newbie;

public class ShakeButton : MonoBehaviour
{
    private GameObject RedDotGameObject;

	// Use this for initialization
	void Start () {
     	bool         canShow = Singleton<ShakeYourPhoneModel>.Instance.GetMaxBuyNum() > 0;
		// Deactivating here does not stop the rest of Start, so the listener below is still
		// registered.
		gameObject.SetActive(canShow);

		//注册事件.
		UIEventListener.Get(transform.Find("yaoyi/Icon").gameObject).onClick = OnShakeButton;

		RedDotGameObject =  transform.Find("TiShi").gameObject;
		RedDotGameObject.SetActive(Singleton<ShakeYourPhoneModel>.Instance.IconCanShowRedDot);

        //注册消息.
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ShakeRedDotStatusChange, ShakeChangeRedStatus);
	}

    /// <summary>
    /// Removes the listener added in Start so the message center no longer calls into this
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ShakeRedDotStatusChange, ShakeChangeRedStatus);
    }

    private void ShakeChangeRedStatus(object _data)
    {
        // The payload must be a boxed int; 1 shows the dot and any other value hides it.
        int status = (int) _data;
        bool canShow = (status == 1);
		RedDotGameObject.SetActive(canShow);
    }
    
    //摇奖按钮回调.
    void OnShakeButton(GameObject go)
    {
        if (NewbieGuide.newbieTips())
        {
            return;
        }

        Singleton<ShakeYourPhoneController>.Instance.DoOpenShakePanel();
    }
}
