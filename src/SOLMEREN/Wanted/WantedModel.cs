/*
 * Holds the beginner bounty configs indexed by TaskID, the active beginner task with its progress
 * counter, and the latest multiplayer and big-race start data, all shared by WantedController and
 * WantedNet.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using Msg;

namespace SOLMEREN.Wanted {
		public class WantedModel:Singleton<WantedModel>
		{
				/// <summary>
				/// 配置列表
				/// </summary>
				private Dictionary<int,Cfg_NewPlayerXuanShang> XSBCfg = new Dictionary<int, Cfg_NewPlayerXuanShang>();

				/// <summary>
				/// 当前新手悬赏的配置
				/// </summary>
				public Cfg_NewPlayerXuanShang XSBData = new Cfg_NewPlayerXuanShang();

				/// <summary>
				/// 当前多人悬赏的数据
				/// </summary>
				public PublicXuanShangStartReport XSTData = new PublicXuanShangStartReport();

				/// <summary>
				/// 当前打将悬赏的数据
				/// </summary>
				public BigRaceXuanShangStart XSDJData = new BigRaceXuanShangStart();

				/// <summary>
				/// 新手悬赏的进度
				/// </summary>
				public int beginnerAlreadyNum=0;

				/// <summary>
				/// 当前多人悬赏需要的鱼
				/// </summary>
				public Dictionary<int,int> XSTNeedFish = new Dictionary<int, int>();

				/// <summary>
				/// 当前多人悬赏的鱼
				/// </summary>
				public Dictionary<long,long> XSTHasFish = new Dictionary<long, long>();

				/// <summary>
				/// 当前打将悬赏需要的鱼
				/// </summary>
				public Dictionary<int,int> XSDJNeedFish = new Dictionary<int, int>();

				/// <summary>
				/// 当前打将悬赏的鱼
				/// </summary>
				public Dictionary<int,int> XSDJHasFish = new Dictionary<int, int>();

				public WantedModel ()
				{
						XSBCfg.Clear ();
						for (int i = 0; i < CfgData.Instance.Cfg_NewPlayerXuanShangs.Count; i++) {
							// Indexed by TaskID; if two configs share an ID, the later one is
							// kept.
							XSBCfg[CfgData.Instance.Cfg_NewPlayerXuanShangs[i].TaskID] = CfgData.Instance.Cfg_NewPlayerXuanShangs[i];
						}
						
				}



				/// <summary>
				/// 刷新当前新手悬赏的配置
				/// </summary>
				/// <param name="data">Data.</param>
				public bool SetXSBData( NewPlayerXuanShangGetNextRep data )
				{
						// An unknown ID installs an empty config, turns off shot logging and
						// returns false, so callers skip XSBStart.
						if(XSBCfg.ContainsKey(data.NextId)){
								this.XSBData = XSBCfg [data.NextId];
								return true;
						}else{
								this.XSBData = new Cfg_NewPlayerXuanShang();
							WantedController.Instance.XSBLogShot = false;
								return false;
						}
				}

				/// <summary>
				/// 得到当前新手悬赏的配置
				/// </summary>
				/// <returns>The XSBData data.</returns>
				public Cfg_NewPlayerXuanShang GetXSBData()
				{
						return this.XSBData;
				}

				/// <summary>
				/// 新手悬赏任务类型
		 		/// </summary>
				public enum XSBTaskType
				{
					   /// <summary>
					   /// These values match the TaskType ints in the beginner config, which the
					   /// controller compares against.
					   /// </summary>
					   killFish = 1,
						killGoldFish = 2,
						unlockPao = 3,
						useSkill = 4,
						caiJinChouJiang = 5
				}
		
		}
}
