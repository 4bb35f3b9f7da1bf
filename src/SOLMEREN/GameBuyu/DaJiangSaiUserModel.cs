/*
 * Singleton holder for the big-race message objects received from the server (start, end rewards
 * and reset info), plus a reset panel reference and a static popup flag.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
	public class DaJiangSaiUserModel:Singleton<DaJiangSaiUserModel>
	{
		private static DaJiangSaiUserModel instance;
		
		public Msg.BigRaceGameStartInfo DaJiaSaiUserInfo;
		
		public Msg.BigRaceGameEndInfo DaJiaSaiRewardInfo;
		
		public Msg.BigRaceResetInfoRep DaJiangSaiResetInfo;
		
		public ResetDaJiangSaiPanel resetDaJiangSaiPanel;

        /// <summary>
        /// 大奖赛弹窗是否弹多次
        /// </summary>
        public static bool IsTanChuang = true;
	}
}
