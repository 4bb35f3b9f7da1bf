/*
 * Counts down the time left in the LongGong session and shows a warning panel during its last 30
 * seconds. Start reads the VIP-based stay time for the current game type and records the start
 * tick, and Update compares the elapsed ticks against that limit.
 */
using UnityEngine;

using Demo.Lib;
using Demo.Buyu.Logic;

namespace Demo.LongGong.View{
	public class GetOutTips : MonoBehaviour {
		public GameObject tipPanel;
		public UILabel labelContent;

		private string tipsContent = "每次龙宫开放只有3分钟，你将要被强制离开，剩余";
		
		/// <summary>
		/// 默认强制离开时间,3分钟
		/// </summary>
		private long getOutTime = 3 * 60 * 10000000L;
		/// <summary>
		/// 开始计时的时间点
		/// </summary>
		private long lastTick;
		/// <summary>
		/// 需要警告的限定时长
		/// </summary>
		private const long warningTime = 30 * 10000000L;
		private int iframe;
		private bool lastShow;

		// Use this for initialization
		void Start () {
			int seconds = Demo.Common.Model.GameCommonConfig.GetLonggongJBKeepTime(Demo.Common.Model.UserInfo.Role.viplv);
			if (Demo.Common.Model.Game.GetOne ().GetGameType () == Demo.Common.Model.GameType.LongGong_DaoJu) {
				seconds = Demo.Common.Model.GameCommonConfig.GetLonggongDJKeepTime(Demo.Common.Model.UserInfo.Role.viplv);
			}

			tipsContent = "每次龙宫开放只有"+seconds/60+"分钟，你将要被强制离开，剩余";

			// Times are in 100-ns ticks (10,000,000 per second). For example, 180 s gives
			// 1,800,000,000, and the text reads 3 minutes through integer division.
			getOutTime = seconds * 10000000L;

			lastTick = ServerTime.GetOne().GetLocalTimeTick();
		}


		void Update () {
			// Runs on every tenth frame, starting with the first. lastShow keeps SetActive from
			// being called unless the visibility actually changes.
			if (iframe++ % 10 == 0) {
				long tmpTime = getOutTime - ((ServerTime.GetOne().GetLocalTimeTick()) - lastTick);
				tmpTime = tmpTime > 0 ? tmpTime : 0;
				bool iEnable = false;
				if(tmpTime < warningTime){
					labelContent.text = tipsContent + tmpTime/10000000L + "秒";
					iEnable = true;
				} else {
					iEnable = false;
				}

				if(lastShow != iEnable){
					lastShow = iEnable;
					tipPanel.SetActive(iEnable);
				}
			}
		}

		public static GetOutTips GetOne(){
			GameObject go = GOManager.getOne().Get("GetOutTips");
			if (go != null) {
				return go.GetComponent<GetOutTips>();
			}else{
				return null;
			}
		}
	}	
}
