/*
 * Holds the seat objects and skill buttons of the LongGong table, and resets the shared effects on
 * load.
 */
using UnityEngine;
using Demo.Buyu.Logic;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.LongGong.Model;
using Demo.LongGong.Network;
using Demo.Lib;

namespace Demo.LongGong.View{
	public class SitePanel : MonoBehaviour {
		private static SitePanel _instance = null;
		public GameObject[] userInfo;
		public GameObject[] skillButton;

		/// <summary>
		/// 根据UserId获取对应位置的Site对象
		/// </summary>
		/// <returns>The site by user identifier.</returns>
		/// <param name="userId">User identifier.</param>
		public UserSite GetSiteByUserId(uint userId){
			// A linear scan that returns the first seat whose owner id matches. Empty seats report
			// 0, so a userId of 0 finds the first empty seat. If nothing matches, null is
			// returned.
			for(int i=0;i<userInfo.Length;i++){
				if(userInfo[i].GetComponent<UserSite>().GetOwnerId() == userId){
					return userInfo[i].GetComponent<UserSite>();
				}
			}
			return null;
		}

		/// <summary>
		/// 获取对象
		/// </summary>
		public static SitePanel GetOne(){
			// Lazily resolves the PaoPanel object. If it is absent, null is returned and the
			// lookup is retried on the next call.
			if (_instance == null) {
				if(GOManager.getOne().Get("PaoPanel") != null)
					_instance = GOManager.getOne().Get("PaoPanel").GetComponent<SitePanel>();
				else
					_instance = null;
			}

			return _instance;
		}

		// Use this for initialization
		void Start () {

			Window_Loading.OnClose(0f, LaddingStyleTypeNum.GAME_STANDARD);

			JinbiFrame.Clear ();//金币清除
			BossDead.ClearAll ();// boss清除
			ScorePanel.ClearAll ();//成绩单清除
		}

		public void ClearAll(){
			JinbiFrame.Clear ();//金币清除
			BossDead.ClearAll ();// boss清除
			ScorePanel.ClearAll ();//成绩单清除
		}
	}
}
