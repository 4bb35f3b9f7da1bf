/*
 * A missile-item button: a click sends a use request for one unit of itemId, and OnGUI polls
 * UserItems so the count label is refreshed only when the count changes.
 */
using UnityEngine;

using Demo.LongGong.Model;
using Demo.LongGong.Network;

using Demo.Common.Model;

namespace Demo.LongGong.View{
	public class DanTouButton : MonoBehaviour {

		//技能图标
		public UILabel labelNum;
		public int itemId;

		private int lastNum;

		void Start () {
			UIEventListener.Get(this.gameObject).onClick = onDanTou;
			labelNum.text = UserItems.GetCountById (itemId).ToString ();
		}
		
		public void onDanTou(GameObject button) {
			RequestSender.Instance.Send_USE_DAODAN_REQUEST(itemId, 1);
		}

		void OnGUI() {
			int st = UserItems.GetCountById (itemId);
			if (st != lastNum) {
				labelNum.text = st.ToString ();
				lastNum = st;
			}			
		}
	}
}
