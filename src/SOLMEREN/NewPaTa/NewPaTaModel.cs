/*
 * Holds the shared state for this mode: the latest user-info reply, item counts by id, the rank
 * and treasure lists, four skill levels with their config rows, and the audio sources that the
 * sound helper registers. Network reply handlers write these fields, and the controller and sound
 * code read them. Each time a user-info reply arrives, the four levels are rebuilt from experience
 * by scanning the skill config table, filtered by skill type.
 */
using System.Collections.Generic;
using UnityEngine;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.NewPaTa
{
	public class NewPaTaModel : Singleton<NewPaTaModel>
	{
		public GetPataUserInfoRep userPataInfo;

		/// <summary>
		/// Filled by the item reply handler, which clears it first, so it holds only the items from
		/// the latest reply.
		/// </summary>
		public Dictionary<int, long> userPataItem = new Dictionary<int, long>();

		public List<PataRankUserInfo> PataItemRankInfo = new List<PataRankUserInfo> ();

		public List<TreasureStatus> TreasureList = new List<TreasureStatus> (); 

		public Cfg_PataSkillMore CfgHJ;
		public Cfg_PataSkillMore CfgHD;
		public Cfg_PataSkillMore CfgJH;
		public Cfg_PataSkillMore CfgZL;

		public int maxLevel = 20;

		public int HJLevel;
		public int HDLevel;
		public int JHLevel;
		public int ZLLevel;

		public bool isSmallGame;

		public AudioSource bgmAudio;
		//背景音乐
		public AudioSource BGMAudio;
		private List<AudioSource> soundAudioSourceList = new List<AudioSource>();
		public List<AudioSource> SoundAudioSourceList{
			get{ return soundAudioSourceList;}
			set{ soundAudioSourceList = value;
			}
		}

		//获得道具数量
		public long GetItemNum(int id)
		{
			long num = 0;
			foreach(KeyValuePair<int , long> item in userPataItem)
			{
				if(item.Key == id)
				{
					num = item.Value;
				}
			}
			return num;
		}

		//根据经验获取等级
		public void SetLevelByExp(GetPataUserInfoRep data)
		{
			// For each skill, the level is computed from that skill's own experience, and then the
			// config row for that level is fetched. The lookup must follow the level because it
			// takes the level just computed.
			HJLevel = GetLevelByExp(data.HuanJinExp,PataExpType.PataHJ);
			CfgHJ = GetCfgByExp(HJLevel, PataExpType.PataHJ);

			HDLevel = GetLevelByExp(data.HuDunExp,PataExpType.PataHD);
			CfgHD = GetCfgByExp(HDLevel, PataExpType.PataHD);

			JHLevel = GetLevelByExp(data.JingHuaExp,PataExpType.PataJH);
			CfgJH = GetCfgByExp(JHLevel, PataExpType.PataJH);

			ZLLevel = GetLevelByExp(data.ZhiLiaoExp,PataExpType.PataZL);
			CfgZL = GetCfgByExp(ZLLevel, PataExpType.PataZL);
		}

		public int GetLevelByExp(long Exp,PataExpType type)
		{
			// This starting value of 20 is returned when Exp reaches or passes every NeedExp of
			// the type, or when no config row has this SkillID.
			int level = 20;
			Dictionary<int, Cfg_PataSkillMore> cfgDic = new Dictionary<int, Cfg_PataSkillMore> ();
			foreach(var item in CfgModel.Instance.GetCfg_PataSkillMore())
			{
				if(item.Value.SkillID == (int)type)
				{
					cfgDic[item.Value.Level] = item.Value;
				}
			}

			// Rows are visited in the order they were added from the config. The first row whose
			// NeedExp is greater than Exp decides the level. For example, with level 1 needing 100
			// and level 2 needing 300, an Exp of 150 skips level 1 and stops at level 2, which
			// gives level 1.
			foreach(var item in cfgDic)
			{
				if(Exp < item.Value.NeedExp)
				{
					// A level-0 row whose NeedExp is not reached gives 0 instead of -1.
					level = item.Key > 0 ? item.Key -1 : 0;
					break;
				}
			}

			return level;
		}

		public Cfg_PataSkillMore GetCfgByExp(int level,PataExpType type)
		{
			// When the level has no row, an empty config object is returned instead of null, so
			// callers can still read its fields.
			Cfg_PataSkillMore cfg = new Cfg_PataSkillMore ();
			Dictionary<int, Cfg_PataSkillMore> cfgDic = new Dictionary<int, Cfg_PataSkillMore> ();
			foreach(var item in CfgModel.Instance.GetCfg_PataSkillMore())
			{
				if(item.Value.SkillID == (int)type)
				{
					cfgDic[item.Value.Level] = item.Value;
				}
			}		
			if(cfgDic.ContainsKey(level))
			{
				cfg = cfgDic[level];	
			}

			return cfg;
		}

		/// <summary>
		/// Maps stat types 1 to 4 to a label prefix. Any other value gives an empty string.
		/// </summary>
		public string GetDescByType(int type)
		{
			string desc = string.Empty;
			switch(type)
			{
			case 1:
				desc = "生命值：";
				break;
			case 2:
				desc = "吸收伤害：";
				break;
			case 3:
				desc = "净化单位：";
				break;
			case 4:
				desc = "治疗生命：";
				break;
			default:
				break;
			}

			return desc;
		}

	}
}
