/*
 * Asks for confirmation before leaving. The dialog's cancel button has no handler; only its exit
 * button calls RealExit, which sends the leave-field request.
 */
using UnityEngine;

using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.LongGong.Model;
using Demo.LongGong.Network;

namespace Demo.LongGong.View{
	public class ExitButton : MonoBehaviour {

		// Use this for initialization
		void Start () {
			UIEventListener.Get(this.gameObject).onClick = onExit;
		}
		
		public void onExit(GameObject button) {
			MessageBox.Show("离开", "真的要离开吗？每天能进入的次数有限哦~", MessageBox.ImageStyle.problem, "取消", null, null, "退出", RealExit);
		}

		void RealExit(GameObject button){
			RequestSender.Instance.leaveGameFieldReq();
		}
	}
}
