/*
 * Apple-variant pay picker that reports the choice through a callback instead of starting a
 * payment itself. Show creates the panel once and records the goods id, count, callback and pay
 * type on its component. Each button closes the panel and passes the stored goods data plus a
 * fixed channel to the callback. Start assigns the handlers with "=", which replaces any handler
 * already set on those buttons.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    public class SelectPayTypeApple : MonoBehaviour
    {
        public static GameObject instance;
        public GameObject close;
        public GameObject zhezhao;

        public GameObject weixinPay;
        public GameObject AliPay;
        public GameObject ApplePay;

		/// <summary>
		/// Set by Show; every pay button invokes it with the stored goods id and count.
		/// </summary>
		private FinishSelectPayTypeDelegate FinishFunc;
		private int goodsId;
		private int goodsINum;
		private int payType;

        private void Start()
        {
            UIEventListener.Get(close).onClick = OnCancel;
            UIEventListener.Get(weixinPay).onClick = selectPayType1;
            UIEventListener.Get(AliPay).onClick = selectPayType2;
            UIEventListener.Get(ApplePay).onClick = selectPayType0;
        }

        private void OnCancel(GameObject button)
        {
            instance = null;
            Destroy(this.gameObject);
        }

        public void selectPayType0(GameObject button)
        {
            // Closing first means instance is already null when the callback runs, so the callback
            // can call Show again and get a new panel.
            OnCancel(button);
            
			FinishFunc (goodsId, goodsINum, SdkConnect.PayChannelTypeOld.defaultIOS);
        }

        public void selectPayType1(GameObject button)
        {
            OnCancel(button);

			FinishFunc (goodsId, goodsINum, SdkConnect.PayChannelTypeOld.weifutong);
        }

        public void selectPayType2(GameObject button)
        {
            OnCancel(button);

			FinishFunc(goodsId, goodsINum, SdkConnect.PayChannelTypeOld.alipay);
        }

        public static void Show(int Id, int num, FinishSelectPayTypeDelegate func, int PayType)
        {
            if (instance == null)
            {
                GameObject go = ResManager.getOne().Load(ResKey.Common_Widget_SelectPayTypeApple) as GameObject;
                instance = Instantiate(go) as GameObject;

                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
				instance.GetComponent<UIPanel> ().depth = PanelDepth.getDepth ();

				instance.GetComponent<UIPanel> ().sortingOrder = 400;
            }

			// These assignments sit outside the null check, so calling Show on an open panel
			// retargets it to the new goods and callback.
			instance.GetComponent<SelectPayTypeApple> ().FinishFunc = func;
			instance.GetComponent<SelectPayTypeApple> ().goodsId = Id;
			instance.GetComponent<SelectPayTypeApple> ().goodsINum = num;
			instance.GetComponent<SelectPayTypeApple> ().payType = PayType;
			// Pay type 5 hides the Apple button and places the two remaining buttons at y 100 and
			// y -100.
			if (PayType == 5)
            {
                instance.GetComponent<SelectPayTypeApple>().ApplePay.SetActive(false);

                instance.GetComponent<SelectPayTypeApple>().weixinPay.transform.localPosition = new Vector3(0, 100, 0);
                instance.GetComponent<SelectPayTypeApple>().AliPay.transform.localPosition = new Vector3(0, -100, 0);
            }
        }

    }

}
