/*
 * Shows a QR-code panel. The static Show instantiates the panel prefab under the UI canvas, puts
 * it 50 depth units above the current top panel and stores up to three optional caller callbacks
 * on the new component. Start runs after Show has returned. It picks the sprite from
 * ProductSetting.cpsId and wires each of the three buttons, first to destroy the panel and then to
 * its matching callback.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Common.View
{
	public class DownQRCodePanel : BasePanel
	{
		public GameObject Btn_Confirm;
		public GameObject Btn_Back;
		public GameObject Btn_Close;
		public UISprite QRCodeSprite;

		private UIEventListener.VoidDelegate delegateOnClose;
		private UIEventListener.VoidDelegate delegateOnBack;
		private UIEventListener.VoidDelegate delegateOnConfirm;

		private void Start()
		{
			// Any cpsId not listed in the switch keeps this default sprite.
			string sprName = "QRCode_148";
			switch(ProductSetting.cpsId)
			{
				case 209:
				case 201:
					sprName = "QRCode_148";
					break;
				case 63:
					sprName = "QRCode_63";
					break;
				case 83:
					sprName = "QRCode_84";
					break;
				case 212:
					sprName = "QRCode_212";
					break;
				default:
					break;
			}

			this.QRCodeSprite.spriteName = sprName;

			UIEventListener.Get(this.Btn_Confirm).onClick += OnCancel;
			UIEventListener.Get(this.Btn_Back).onClick += OnCancel;
			UIEventListener.Get(this.Btn_Close).onClick += OnCancel;

			// These lines read the delegate fields once, so Show must set them before Start runs.
			// Later changes don't reach the buttons. Adding a null callback adds nothing. OnCancel
			// was added first, so it runs first, and the callback still runs after it in the same
			// click.
			UIEventListener.Get(this.Btn_Confirm).onClick += this.delegateOnConfirm;
			UIEventListener.Get(this.Btn_Back).onClick += this.delegateOnBack;
			UIEventListener.Get(this.Btn_Close).onClick += this.delegateOnClose;
		}

		void OnCancel(GameObject go)
		{
			Destroy(gameObject);
		}

		public static GameObject Show(UIEventListener.VoidDelegate onClose = null,UIEventListener.VoidDelegate onBack = null,UIEventListener.VoidDelegate onConfirm = null)
		{
			GameObject prefab = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.DownQRCodePanel))) as GameObject;
			prefab.transform.parent = UIManager.GetInstance.CanvasTransform;
			prefab.transform.localPosition = Vector3.zero;
			prefab.transform.localEulerAngles = Vector3.zero;
			prefab.transform.localScale = Vector3.one;
			// Placing the panel 50 above the current maximum depth makes it draw over the open
			// panels, and sortingOrder mirrors that depth.
			prefab.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 50;
			prefab.GetComponent<UIPanel>().sortingOrder = prefab.GetComponent<UIPanel>().depth;
			DownQRCodePanel panel = prefab.GetComponent<DownQRCodePanel>();
			// Start reads these fields after Show has returned, so callbacks set here reach the
			// buttons.
			panel.delegateOnClose = onClose;
			panel.delegateOnConfirm = onConfirm;
			panel.delegateOnBack = onBack;
			return prefab;
		}
	}
}
