/*
 * Clicking this object shows a normal-speed toast hinting that the dragon king is attacked with
 * skills or missiles.
 */
using UnityEngine;

using Demo.Common.View;

namespace Demo.LongGong.View{
	public class OnClickTips : MonoBehaviour {
		public Texture mouseTexture;
		public int mouseWidth = 100;
		public int mouseHeight = 100;

		// Use this for initialization
		void Start () {
			UIEventListener.Get(this.gameObject).onClick = onClick;
		}

		public void onClick(GameObject button){
			MessageToast.Show("使用下方技能或者右侧导弹攻击龙王", MessageToast.speed.normal);
		}
	}
}
