/*
 * Shows a lucky-bag button only while ZhiShengLiBaoCtrl reports a package, and re-checks on every
 * LuckyBagStatusChange event until the button is destroyed. Clicking logs a click point, hides the
 * red dot through the static isHaveShow (which later buttons also read), sets GoPanelState to 2
 * and opens the panel.
 */
using System;
using Demo.Buyu.Model;
using UnityEngine;
namespace SOLMEREN.LuckyBug
{
	public class LuckyBagButton : MonoBehaviour
	{
		public UILabel Times;
		public GameObject RedDot;
		public static bool isHaveShow;
		private int frame;
		// Use this for initialization
		void Start () {
			// Deactivating itself here doesn't stop the rest of Start from running. The listener
			// below is still registered and can show the button again.
			this.gameObject.SetActive(ZhiShengLiBaoCtrl.Instance.IsHaveZhiShengPag());
			RedDot.SetActive(!isHaveShow);
			Instance = this;
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LuckyBagStatusChange, ChangeLuckBagShow);
			UIEventListener.Get(this.transform.Find("icon").gameObject).onClick= OnLuckyBag;
		}

		private void OnLuckyBag(GameObject go)
		{
			BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Click_LuckBtn,string.Empty);
			isHaveShow = true;
			RedDot.SetActive(!isHaveShow);
			ZhiShengLiBaoCtrl.GoPanelState = 2;
			ZhiShengLiBaoCtrl.Instance.ShowUIPanel();
		}

		private void ChangeLuckBagShow(System.Object _data)
		{
			this.gameObject.SetActive(ZhiShengLiBaoCtrl.Instance.IsHaveZhiShengPag());
		}

		public static LuckyBagButton Instance = null;

		public void LuckyBagchangRedStatus(System.Object _data)
		{
		}

		public void OnDestroy()
		{
			// This removes the listener added in Start, so events stop reaching the destroyed
			// button.
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LuckyBagStatusChange, ChangeLuckBagShow);
		}
	}
}
