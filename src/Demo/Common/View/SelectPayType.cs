/*
 * Pay-type picker panel. Show creates one instance of the prefab under the UI root. Each button
 * click closes the panel and then starts a payment. On the "PC" platform it calls the PC SDK with
 * a numeric code; on any other platform it switches the SDK pay channel. The static instance field
 * guards Show and is cleared by the close path.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    public class SelectPayType : MonoBehaviour
    {
        public static GameObject instance;
        public GameObject close;
		public GameObject zhezhao;

		public GameObject weixinPay;
		public GameObject AliPay;

        private void Start()
        {
			UIEventListener.Get(close).onClick += OnCancel;
			UIEventListener.Get(weixinPay).onClick += selectPayType1;
			UIEventListener.Get(AliPay).onClick += selectPayType2;
		}

        private void OnCancel(GameObject button)
        {
            // Clearing the static reference lets the next Show call build a new panel instead of
            // returning early.
            instance = null;
            Destroy(this.gameObject);
        }

		public void selectPayType1(GameObject button){
			// The panel closes before the payment starts, whatever the payment call then does.
			OnCancel (button);

			// Only the exact string "PC" takes the PC path; every other platform value uses the
			// channel switch.
			if(SdkConnect.SdkOthers.getPlatform() == "PC")
				SdkConnect.PCSdk.doPay(3);
			else
				SdkConnect.SdkPay.channel_typeChange (SdkConnect.PayChannelTypeOld.weifutong);

		}

		public void selectPayType2(GameObject button){
			OnCancel (button);

			if(SdkConnect.SdkOthers.getPlatform() == "PC")
				SdkConnect.PCSdk.doPay(2);
			else
				SdkConnect.SdkPay.channel_typeChange (SdkConnect.PayChannelTypeOld.alipay);
			
		}



        public static void Show()
        {
            // Calling Show while a panel is already open changes nothing.
            if (instance == null)
            {
                GameObject go = ResManager.getOne().Load(ResKey.Common_Widget_SelectPayType) as GameObject;
                instance = Instantiate(go) as GameObject;



                // The panel is parented to the resolution node, then its local transform is reset,
                // so it sits at that node's origin with unit scale and no rotation.
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
				instance.GetComponent<UIPanel> ().depth = PanelDepth.getDepth ();


				instance.GetComponent<UIPanel> ().sortingOrder = 400;
            }
        }
    }
}
