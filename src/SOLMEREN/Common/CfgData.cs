/*
 * Turns one JSON text into typed lists of configuration rows that are held as public fields on
 * CfgData. InitCfg parses the text once, then runs a fixed sequence of sections. Each section
 * swaps in a fresh list, reads the array stored under its own name inside the root "Items" object,
 * builds one row object per array element and appends it. Integer columns are read through the
 * element's text form and Convert.ToInt32, while text columns keep that text form as it is.
 * Callers read the lists directly once InitCfg returns; before the first call every list is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace SOLMEREN.Common
{
    /// <summary>
    /// All table fields are public and mutable, so any code can read them or replace them. InitCfg
    /// assigns every list field exactly once per call.
    /// </summary>
    public class CfgData : Singleton<CfgData>
    {
		/// <summary>
		/// Ver is a fixed literal. InitCfg neither reads it nor writes it, so its value stays the
		/// same whatever JSON is loaded.
		/// </summary>
		public string Ver = @"20200618164435";
		/// <summary>
		/// Each list starts as an empty instance, so code that reads a table before InitCfg runs
		/// sees zero rows rather than null. InitCfg does not clear these lists; it assigns a
		/// brand-new list to each field. A reference to a list taken before a reload therefore
		/// keeps the old rows.
		/// </summary>
		public List<Cfg_BSMC> Cfg_BSMCs = new List<Cfg_BSMC>();
		public List<Cfg_BSMC_Mul> Cfg_BSMC_Muls = new List<Cfg_BSMC_Mul>();
		public List<Cfg_BaiGuiYeXing> Cfg_BaiGuiYeXings = new List<Cfg_BaiGuiYeXing>();
		public List<Cfg_BossRefresh> Cfg_BossRefreshs = new List<Cfg_BossRefresh>();
		public List<Cfg_Cannon> Cfg_Cannons = new List<Cfg_Cannon>();
		public List<Cfg_DNLG> Cfg_DNLGs = new List<Cfg_DNLG>();
		public List<Cfg_DNLG_Mul> Cfg_DNLG_Muls = new List<Cfg_DNLG_Mul>();
		public List<Cfg_DNLG_Skill> Cfg_DNLG_Skills = new List<Cfg_DNLG_Skill>();
		public List<Cfg_DRBossRefresh> Cfg_DRBossRefreshs = new List<Cfg_DRBossRefresh>();
		public List<Cfg_DRScoreReward> Cfg_DRScoreRewards = new List<Cfg_DRScoreReward>();
		public List<Cfg_DaoDanDuoBao> Cfg_DaoDanDuoBaos = new List<Cfg_DaoDanDuoBao>();
		public List<Cfg_DaoDanDuoBao_Scene> Cfg_DaoDanDuoBao_Scenes = new List<Cfg_DaoDanDuoBao_Scene>();
		public List<Cfg_DaoDanDuoBao_Score> Cfg_DaoDanDuoBao_Scores = new List<Cfg_DaoDanDuoBao_Score>();
		public List<Cfg_DaoDanDuoBao_ZaDan> Cfg_DaoDanDuoBao_ZaDans = new List<Cfg_DaoDanDuoBao_ZaDan>();
		public List<Cfg_Err> Cfg_Errs = new List<Cfg_Err>();
		public List<Cfg_ExpLevel> Cfg_ExpLevels = new List<Cfg_ExpLevel>();
		public List<Cfg_FirstChargeLibao> Cfg_FirstChargeLibaos = new List<Cfg_FirstChargeLibao>();
		public List<Cfg_FirstChargeSevenDays> Cfg_FirstChargeSevenDayss = new List<Cfg_FirstChargeSevenDays>();
		public List<Cfg_Fish> Cfg_Fishs = new List<Cfg_Fish>();
		public List<Cfg_FishKind> Cfg_FishKinds = new List<Cfg_FishKind>();
		public List<Cfg_FishRefresh> Cfg_FishRefreshs = new List<Cfg_FishRefresh>();
		public List<Cfg_GoldInvestment> Cfg_GoldInvestments = new List<Cfg_GoldInvestment>();
		public List<Cfg_Guild> Cfg_Guilds = new List<Cfg_Guild>();
		public List<Cfg_Guild_GXReward> Cfg_Guild_GXRewards = new List<Cfg_Guild_GXReward>();
		public List<Cfg_Guild_Level> Cfg_Guild_Levels = new List<Cfg_Guild_Level>();
		public List<Cfg_Guild_Task> Cfg_Guild_Tasks = new List<Cfg_Guild_Task>();
		public List<Cfg_HappySevenDays> Cfg_HappySevenDayss = new List<Cfg_HappySevenDays>();
		public List<Cfg_Item> Cfg_Items = new List<Cfg_Item>();
		public List<Cfg_JQBossRefresh> Cfg_JQBossRefreshs = new List<Cfg_JQBossRefresh>();
		public List<Cfg_JinZhuJiangFu_PuTong> Cfg_JinZhuJiangFu_PuTongs = new List<Cfg_JinZhuJiangFu_PuTong>();
		public List<Cfg_Mall> Cfg_Malls = new List<Cfg_Mall>();
		public List<Cfg_MallCpsForbid> Cfg_MallCpsForbids = new List<Cfg_MallCpsForbid>();
		public List<Cfg_MonthSign> Cfg_MonthSigns = new List<Cfg_MonthSign>();
		public List<Cfg_MonthSignInNum> Cfg_MonthSignInNums = new List<Cfg_MonthSignInNum>();
		public List<Cfg_Multiple> Cfg_Multiples = new List<Cfg_Multiple>();
		public List<Cfg_MultipleInvestment> Cfg_MultipleInvestments = new List<Cfg_MultipleInvestment>();
		public List<Cfg_NPBossConfig> Cfg_NPBossConfigs = new List<Cfg_NPBossConfig>();
		public List<Cfg_NPBossRefresh> Cfg_NPBossRefreshs = new List<Cfg_NPBossRefresh>();
		public List<Cfg_NPDRConfig> Cfg_NPDRConfigs = new List<Cfg_NPDRConfig>();
		public List<Cfg_NPDRRefresh> Cfg_NPDRRefreshs = new List<Cfg_NPDRRefresh>();
		public List<Cfg_NPLevelConfig> Cfg_NPLevelConfigs = new List<Cfg_NPLevelConfig>();
		public List<Cfg_NewPataRefresh> Cfg_NewPataRefreshs = new List<Cfg_NewPataRefresh>();
		public List<Cfg_NewPlayerReward> Cfg_NewPlayerRewards = new List<Cfg_NewPlayerReward>();
		public List<Cfg_NewPlayerXuanShang> Cfg_NewPlayerXuanShangs = new List<Cfg_NewPlayerXuanShang>();
		public List<Cfg_NewShake> Cfg_NewShakes = new List<Cfg_NewShake>();
		public List<Cfg_NewShakeBuyNum> Cfg_NewShakeBuyNums = new List<Cfg_NewShakeBuyNum>();
		public List<Cfg_PataJuQing> Cfg_PataJuQings = new List<Cfg_PataJuQing>();
		public List<Cfg_PataOut> Cfg_PataOuts = new List<Cfg_PataOut>();
		public List<Cfg_PataSkill> Cfg_PataSkills = new List<Cfg_PataSkill>();
		public List<Cfg_PataSkillMore> Cfg_PataSkillMores = new List<Cfg_PataSkillMore>();
		public List<Cfg_RankDes> Cfg_RankDess = new List<Cfg_RankDes>();
		public List<Cfg_SLBossRefresh> Cfg_SLBossRefreshs = new List<Cfg_SLBossRefresh>();
		public List<Cfg_Scene> Cfg_Scenes = new List<Cfg_Scene>();
		public List<Cfg_SceneGuide> Cfg_SceneGuides = new List<Cfg_SceneGuide>();
		public List<Cfg_Shake> Cfg_Shakes = new List<Cfg_Shake>();
		public List<Cfg_ShakeBuyNum> Cfg_ShakeBuyNums = new List<Cfg_ShakeBuyNum>();
		public List<Cfg_ShiMingRenZheng> Cfg_ShiMingRenZhengs = new List<Cfg_ShiMingRenZheng>();
		public List<Cfg_Task> Cfg_Tasks = new List<Cfg_Task>();
		public List<Cfg_TaskActive> Cfg_TaskActives = new List<Cfg_TaskActive>();
		public List<Cfg_TaskActive_New> Cfg_TaskActive_News = new List<Cfg_TaskActive_New>();
		public List<Cfg_Task_New> Cfg_Task_News = new List<Cfg_Task_New>();
		public List<Cfg_Ticket> Cfg_Tickets = new List<Cfg_Ticket>();
		public List<Cfg_TicketType> Cfg_TicketTypes = new List<Cfg_TicketType>();
		public List<Cfg_Title> Cfg_Titles = new List<Cfg_Title>();
		public List<Cfg_TomorrowPackage> Cfg_TomorrowPackages = new List<Cfg_TomorrowPackage>();
		public List<Cfg_TreasurePos> Cfg_TreasurePoss = new List<Cfg_TreasurePos>();
		public List<Cfg_Turntable> Cfg_Turntables = new List<Cfg_Turntable>();
		public List<Cfg_Vip> Cfg_Vips = new List<Cfg_Vip>();
		public List<Cfg_Wing> Cfg_Wings = new List<Cfg_Wing>();
		public List<Cfg_YYConfig> Cfg_YYConfigs = new List<Cfg_YYConfig>();
		public List<Cfg_YouYiSai> Cfg_YouYiSais = new List<Cfg_YouYiSai>();
		/// <summary>
		/// InitCfg fills the fields in the order they are declared here. If a load fails partway,
		/// the fields above the failing table have already been refilled and the fields below it
		/// still hold their previous contents.
		/// </summary>
		public List<Cfg_ZuanShiInvestment> Cfg_ZuanShiInvestments = new List<Cfg_ZuanShiInvestment>();
 
		/// <summary>
		/// Expects the root to be a JSON object whose "Items" object has one array per table, named
		/// exactly like the row types (for example "Cfg_Fish"). There is no try/catch, so the first
		/// bad key or bad number throws straight to the caller. Calling it a second time rebuilds
		/// every table from the new text.
		/// </summary>
		public void InitCfg(string json)
		{
				// The whole text is parsed before any field is touched. Malformed JSON therefore
				// throws here and leaves every list exactly as it was.
				JsonData rootData = JsonMapper.ToObject(json);
			{
                // Each section sits in its own brace block, so the names data, subData and cfg are
                // scoped to that block and can be reused by the next section. The list is replaced
                // before the loop runs. If the loop throws, the field keeps only the rows appended
                // up to that point.
                Cfg_BSMCs = new List<Cfg_BSMC>();
				// The "Items" lookup is repeated for every table. LitJson indexes objects by
				// exact, case-sensitive name and throws when a name is absent, so a missing table
				// stops the load instead of producing an empty list. An empty array gives zero
				// rows.
				foreach(JsonData data in rootData["Items"]["Cfg_BSMC"])
				{
					// Each element is written back to JSON text and parsed again. subData is a
					// separate JsonData with the same keys and values, and every column below is
					// read from it.
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					// The row is appended only after all of its columns have been assigned. A
					// column that fails to convert drops this row and stops the load, but rows
					// already added to this table stay.
					Cfg_BSMC cfg = new Cfg_BSMC();
					// Text columns use JsonData.ToString. A JSON string is stored as its
					// characters and a JSON number as its digits, so 100 and "100" both become the
					// text "100".
					cfg.DefaultBetNum = subData["DefaultBetNum"].ToString();
					Cfg_BSMCs.Add(cfg);
				}
			}
			{
                // Every column here is an integer. For a row {"Blue_2":"7","Green_1":5,...}, both
                // values reach Convert.ToInt32 as text, so Blue_2 becomes 7 and Green_1 becomes 5
                // whether the JSON value was quoted or not.
                Cfg_BSMC_Muls = new List<Cfg_BSMC_Mul>();
				foreach(JsonData data in rootData["Items"]["Cfg_BSMC_Mul"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_BSMC_Mul cfg = new Cfg_BSMC_Mul();
					// Convert.ToInt32 on a string accepts an optional sign and surrounding
					// whitespace but no decimal point. "-3" and " 3 " parse, while "3.0" throws
					// FormatException, and so does a JSON 3.0, whose text form also carries the
					// fraction.
					cfg.Blue_2 = Convert.ToInt32(subData["Blue_2"].ToString());
					cfg.Green_1 = Convert.ToInt32(subData["Green_1"].ToString());
					cfg.Purple_5 = Convert.ToInt32(subData["Purple_5"].ToString());
					cfg.Red_4 = Convert.ToInt32(subData["Red_4"].ToString());
					cfg.RemoveNum = Convert.ToInt32(subData["RemoveNum"].ToString());
					cfg.Yellow_3 = Convert.ToInt32(subData["Yellow_3"].ToString());
					Cfg_BSMC_Muls.Add(cfg);
				}
			}
			{
                // Two integer columns. An element {"Multiple":5,"Rate":"20"} yields Multiple 5 and
                // Rate 20, and any extra keys in the element are ignored because only named keys
                // are read.
                Cfg_BaiGuiYeXings = new List<Cfg_BaiGuiYeXing>();
				foreach(JsonData data in rootData["Items"]["Cfg_BaiGuiYeXing"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_BaiGuiYeXing cfg = new Cfg_BaiGuiYeXing();
					cfg.Multiple = Convert.ToInt32(subData["Multiple"].ToString());
					cfg.Rate = Convert.ToInt32(subData["Rate"].ToString());
					Cfg_BaiGuiYeXings.Add(cfg);
				}
			}
			{
                // Only Id and SceneId are checked as integers at load time. FishIds is kept as one
                // string without any splitting, so its inner structure is left to whatever reads
                // the row.
                Cfg_BossRefreshs = new List<Cfg_BossRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_BossRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_BossRefresh cfg = new Cfg_BossRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					// Rows are stored in array order and no index by Id is built. Two elements
					// with the same Id both end up in the list, and a search stops at whichever
					// comes first.
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					Cfg_BossRefreshs.Add(cfg);
				}
			}
			{
                // Thirteen columns. Four stay as text (CannonMulSection, Description, ExpiredTime,
                // ItemName) and nine are converted to integers, so a row needs all thirteen keys
                // present before it is added.
                Cfg_Cannons = new List<Cfg_Cannon>();
				foreach(JsonData data in rootData["Items"]["Cfg_Cannon"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Cannon cfg = new Cfg_Cannon();
					cfg.Access = Convert.ToInt32(subData["Access"].ToString());
					cfg.CannonMulSection = subData["CannonMulSection"].ToString();
					cfg.Description = subData["Description"].ToString();
					// ExpiredTime is kept as text, so no date or duration parsing happens during
					// the load and any value is accepted.
					cfg.ExpiredTime = subData["ExpiredTime"].ToString();
					cfg.FrameLevel = Convert.ToInt32(subData["FrameLevel"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					// Flag-like columns go through Convert.ToInt32 like any other number. A value
					// of 1 or "1" gives 1, but a JSON true has the text form "True" and throws
					// FormatException.
					cfg.IsSpineCannon = Convert.ToInt32(subData["IsSpineCannon"].ToString());
					cfg.ItemName = subData["ItemName"].ToString();
					cfg.NotOwnSortId = Convert.ToInt32(subData["NotOwnSortId"].ToString());
					cfg.OwnSortId = Convert.ToInt32(subData["OwnSortId"].ToString());
					cfg.PicID = Convert.ToInt32(subData["PicID"].ToString());
					cfg.Status = Convert.ToInt32(subData["Status"].ToString());
					Cfg_Cannons.Add(cfg);
				}
			}
			{
                // BossMaxHP and MaxRound are integers, while DefaultBetNum and ResetCost are kept
                // as text, so only the first two can fail a numeric conversion here.
                Cfg_DNLGs = new List<Cfg_DNLG>();
				foreach(JsonData data in rootData["Items"]["Cfg_DNLG"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DNLG cfg = new Cfg_DNLG();
					// BossMaxHP has to fit in a 32-bit signed integer. A value such as 3000000000
					// makes Convert.ToInt32 throw OverflowException, which ends the whole load at
					// this table.
					cfg.BossMaxHP = Convert.ToInt32(subData["BossMaxHP"].ToString());
					cfg.DefaultBetNum = subData["DefaultBetNum"].ToString();
					cfg.MaxRound = Convert.ToInt32(subData["MaxRound"].ToString());
					cfg.ResetCost = subData["ResetCost"].ToString();
					Cfg_DNLGs.Add(cfg);
				}
			}
			{
                // Seven integer columns: RemoveNum plus Skill_1 through Skill_6. An element that
                // lacks any one of the six skill keys throws, even when the other columns are
                // valid.
                Cfg_DNLG_Muls = new List<Cfg_DNLG_Mul>();
				foreach(JsonData data in rootData["Items"]["Cfg_DNLG_Mul"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DNLG_Mul cfg = new Cfg_DNLG_Mul();
					cfg.RemoveNum = Convert.ToInt32(subData["RemoveNum"].ToString());
					cfg.Skill_1 = Convert.ToInt32(subData["Skill_1"].ToString());
					cfg.Skill_2 = Convert.ToInt32(subData["Skill_2"].ToString());
					cfg.Skill_3 = Convert.ToInt32(subData["Skill_3"].ToString());
					cfg.Skill_4 = Convert.ToInt32(subData["Skill_4"].ToString());
					cfg.Skill_5 = Convert.ToInt32(subData["Skill_5"].ToString());
					cfg.Skill_6 = Convert.ToInt32(subData["Skill_6"].ToString());
					Cfg_DNLG_Muls.Add(cfg);
				}
			}
			{
                // DecBossHP, HeroID and SkillID are integers, while HeroName and SkillName are
                // kept as text. Key lookups are case-sensitive, so "heroID" in the JSON would not
                // match "HeroID".
                Cfg_DNLG_Skills = new List<Cfg_DNLG_Skill>();
				foreach(JsonData data in rootData["Items"]["Cfg_DNLG_Skill"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DNLG_Skill cfg = new Cfg_DNLG_Skill();
					cfg.DecBossHP = Convert.ToInt32(subData["DecBossHP"].ToString());
					cfg.HeroID = Convert.ToInt32(subData["HeroID"].ToString());
					cfg.HeroName = subData["HeroName"].ToString();
					cfg.SkillID = Convert.ToInt32(subData["SkillID"].ToString());
					cfg.SkillName = subData["SkillName"].ToString();
					Cfg_DNLG_Skills.Add(cfg);
				}
			}
			{
                // Same three-column shape as Cfg_BossRefresh, but the rows go to a separate list
                // and are read from the "Cfg_DRBossRefresh" array.
                Cfg_DRBossRefreshs = new List<Cfg_DRBossRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_DRBossRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DRBossRefresh cfg = new Cfg_DRBossRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					Cfg_DRBossRefreshs.Add(cfg);
				}
			}
			{
                // The row type takes a single integer column. An element
                // {"StageID":"12","Other":"x"} yields StageID 12 and the extra key is ignored.
                Cfg_DRScoreRewards = new List<Cfg_DRScoreReward>();
				foreach(JsonData data in rootData["Items"]["Cfg_DRScoreReward"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DRScoreReward cfg = new Cfg_DRScoreReward();
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					Cfg_DRScoreRewards.Add(cfg);
				}
			}
			{
                // ResetZaDanCost stays as text, while StartBullet, StartScore and ZaDanTimes are
                // converted. A StartScore of "" would throw, because an empty string is not an
                // integer.
                Cfg_DaoDanDuoBaos = new List<Cfg_DaoDanDuoBao>();
				foreach(JsonData data in rootData["Items"]["Cfg_DaoDanDuoBao"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DaoDanDuoBao cfg = new Cfg_DaoDanDuoBao();
					cfg.ResetZaDanCost = subData["ResetZaDanCost"].ToString();
					cfg.StartBullet = Convert.ToInt32(subData["StartBullet"].ToString());
					cfg.StartScore = Convert.ToInt32(subData["StartScore"].ToString());
					cfg.ZaDanTimes = Convert.ToInt32(subData["ZaDanTimes"].ToString());
					Cfg_DaoDanDuoBaos.Add(cfg);
				}
			}
			{
                // CostItemID and CostItemNum are integers. DaoJuXiaoGuo, DuoBaoName and
                // HuoQuTuJing are stored as their text form without checks.
                Cfg_DaoDanDuoBao_Scenes = new List<Cfg_DaoDanDuoBao_Scene>();
				foreach(JsonData data in rootData["Items"]["Cfg_DaoDanDuoBao_Scene"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DaoDanDuoBao_Scene cfg = new Cfg_DaoDanDuoBao_Scene();
					cfg.CostItemID = Convert.ToInt32(subData["CostItemID"].ToString());
					cfg.CostItemNum = Convert.ToInt32(subData["CostItemNum"].ToString());
					cfg.DaoJuXiaoGuo = subData["DaoJuXiaoGuo"].ToString();
					cfg.DuoBaoName = subData["DuoBaoName"].ToString();
					cfg.HuoQuTuJing = subData["HuoQuTuJing"].ToString();
					Cfg_DaoDanDuoBao_Scenes.Add(cfg);
				}
			}
			{
                // TargetScore is converted to an integer here. The same column name in
                // Cfg_YouYiSai stays as text, so the two tables differ in which values they reject
                // at load.
                Cfg_DaoDanDuoBao_Scores = new List<Cfg_DaoDanDuoBao_Score>();
				foreach(JsonData data in rootData["Items"]["Cfg_DaoDanDuoBao_Score"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DaoDanDuoBao_Score cfg = new Cfg_DaoDanDuoBao_Score();
					cfg.ClientDes = subData["ClientDes"].ToString();
					cfg.RewardNum = Convert.ToInt32(subData["RewardNum"].ToString());
					cfg.TargetScore = Convert.ToInt32(subData["TargetScore"].ToString());
					Cfg_DaoDanDuoBao_Scores.Add(cfg);
				}
			}
			{
                // Three integer columns. An element {"ExtraRate":"15","ID":2,"ItemId":"900"}
                // yields ExtraRate 15, ID 2 and ItemId 900.
                Cfg_DaoDanDuoBao_ZaDans = new List<Cfg_DaoDanDuoBao_ZaDan>();
				foreach(JsonData data in rootData["Items"]["Cfg_DaoDanDuoBao_ZaDan"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_DaoDanDuoBao_ZaDan cfg = new Cfg_DaoDanDuoBao_ZaDan();
					cfg.ExtraRate = Convert.ToInt32(subData["ExtraRate"].ToString());
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					cfg.ItemId = Convert.ToInt32(subData["ItemId"].ToString());
					Cfg_DaoDanDuoBao_ZaDans.Add(cfg);
				}
			}
			{
                // Id is an integer and MSG is kept as text. The list keeps JSON order, so a lookup
                // by Id has to scan it, and duplicate Ids are not merged.
                Cfg_Errs = new List<Cfg_Err>();
				foreach(JsonData data in rootData["Items"]["Cfg_Err"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Err cfg = new Cfg_Err();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.MSG = subData["MSG"].ToString();
					Cfg_Errs.Add(cfg);
				}
			}
			{
                // Exp and Lvl are integers and Name is text. Nothing sorts the rows by Lvl; they
                // stay in the order the array gives them.
                Cfg_ExpLevels = new List<Cfg_ExpLevel>();
				foreach(JsonData data in rootData["Items"]["Cfg_ExpLevel"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_ExpLevel cfg = new Cfg_ExpLevel();
					cfg.Exp = Convert.ToInt32(subData["Exp"].ToString());
					cfg.Lvl = Convert.ToInt32(subData["Lvl"].ToString());
					cfg.Name = subData["Name"].ToString();
					Cfg_ExpLevels.Add(cfg);
				}
			}
			{
                // IncludeYueKa and MinChargeMoney are converted to integers. RewardList stays as
                // one string, so however it encodes its entries, the decoding happens outside the
                // load.
                Cfg_FirstChargeLibaos = new List<Cfg_FirstChargeLibao>();
				foreach(JsonData data in rootData["Items"]["Cfg_FirstChargeLibao"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_FirstChargeLibao cfg = new Cfg_FirstChargeLibao();
					cfg.IncludeYueKa = Convert.ToInt32(subData["IncludeYueKa"].ToString());
					cfg.MinChargeMoney = Convert.ToInt32(subData["MinChargeMoney"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_FirstChargeLibaos.Add(cfg);
				}
			}
			{
                // Days is an integer and Reward is text. An element {"Days":"3","Reward":"..."}
                // gives Days 3 and keeps the Reward text unchanged.
                Cfg_FirstChargeSevenDayss = new List<Cfg_FirstChargeSevenDays>();
				foreach(JsonData data in rootData["Items"]["Cfg_FirstChargeSevenDays"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_FirstChargeSevenDays cfg = new Cfg_FirstChargeSevenDays();
					cfg.Days = Convert.ToInt32(subData["Days"].ToString());
					cfg.Reward = subData["Reward"].ToString();
					Cfg_FirstChargeSevenDayss.Add(cfg);
				}
			}
			{
                // Widest table: 32 columns per element, 23 of them integers and 9 of them text. A
                // single missing key or non-numeric integer value in any element stops the load
                // before the tables that come after it.
                Cfg_Fishs = new List<Cfg_Fish>();
				foreach(JsonData data in rootData["Items"]["Cfg_Fish"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Fish cfg = new Cfg_Fish();
					cfg.CanBomb = Convert.ToInt32(subData["CanBomb"].ToString());
					cfg.CanFrozen = Convert.ToInt32(subData["CanFrozen"].ToString());
					cfg.CoinNum = Convert.ToInt32(subData["CoinNum"].ToString());
					cfg.DeadSound = subData["DeadSound"].ToString();
					cfg.FishDeadFrame = Convert.ToInt32(subData["FishDeadFrame"].ToString());
					cfg.FishDeadFxType = Convert.ToInt32(subData["FishDeadFxType"].ToString());
					cfg.FishHeight = Convert.ToInt32(subData["FishHeight"].ToString());
					cfg.FishImage = subData["FishImage"].ToString();
					cfg.FishLayer = Convert.ToInt32(subData["FishLayer"].ToString());
					cfg.FishLoadType = Convert.ToInt32(subData["FishLoadType"].ToString());
					// FishMultiple is kept as text even though the name suggests a number. Any
					// value is accepted, and the parsing is left to the reader of the row.
					cfg.FishMultiple = subData["FishMultiple"].ToString();
					cfg.FishName = subData["FishName"].ToString();
					cfg.FishPath = subData["FishPath"].ToString();
					cfg.FishPrefabName = subData["FishPrefabName"].ToString();
					cfg.FishShadow = subData["FishShadow"].ToString();
					cfg.FishType = Convert.ToInt32(subData["FishType"].ToString());
					cfg.FishWidth = Convert.ToInt32(subData["FishWidth"].ToString());
					// The key is looked up with exactly this capitalisation, "ISFaDaCaiLe". The
					// JSON name must match it character for character.
					cfg.ISFaDaCaiLe = Convert.ToInt32(subData["ISFaDaCaiLe"].ToString());
					cfg.IsBoss = Convert.ToInt32(subData["IsBoss"].ToString());
					cfg.IsCaiJinYu = Convert.ToInt32(subData["IsCaiJinYu"].ToString());
					cfg.IsCallFish = Convert.ToInt32(subData["IsCallFish"].ToString());
					cfg.IsJiangQuan = Convert.ToInt32(subData["IsJiangQuan"].ToString());
					cfg.IsLeave = Convert.ToInt32(subData["IsLeave"].ToString());
					cfg.IsRefreshByTide = Convert.ToInt32(subData["IsRefreshByTide"].ToString());
					cfg.IsSolideAngle = Convert.ToInt32(subData["IsSolideAngle"].ToString());
					cfg.LockSign = Convert.ToInt32(subData["LockSign"].ToString());
					cfg.LockSign2 = Convert.ToInt32(subData["LockSign2"].ToString());
					// MaxTurntable and MinTurntable are stored as given. Nothing here compares the
					// two values or requires one to be at least the other.
					cfg.MaxTurntable = Convert.ToInt32(subData["MaxTurntable"].ToString());
					cfg.MinTurntable = Convert.ToInt32(subData["MinTurntable"].ToString());
					cfg.SkillHit = subData["SkillHit"].ToString();
					cfg.SkillId = Convert.ToInt32(subData["SkillId"].ToString());
					cfg.SpecialSound = subData["SpecialSound"].ToString();
					Cfg_Fishs.Add(cfg);
				}
			}
			{
                // Mixes text (FishImage, FishMultiple, FishName, SceneName) with integers
                // (FishType, IsBoss, IsCaiJinYu, SceneId). Rows are appended in array order, with
                // no grouping by SceneId.
                Cfg_FishKinds = new List<Cfg_FishKind>();
				foreach(JsonData data in rootData["Items"]["Cfg_FishKind"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_FishKind cfg = new Cfg_FishKind();
					cfg.FishImage = subData["FishImage"].ToString();
					cfg.FishMultiple = subData["FishMultiple"].ToString();
					cfg.FishName = subData["FishName"].ToString();
					cfg.FishType = Convert.ToInt32(subData["FishType"].ToString());
					cfg.IsBoss = Convert.ToInt32(subData["IsBoss"].ToString());
					cfg.IsCaiJinYu = Convert.ToInt32(subData["IsCaiJinYu"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					cfg.SceneName = subData["SceneName"].ToString();
					Cfg_FishKinds.Add(cfg);
				}
			}
			{
                // Same shape as the other refresh tables: integers Id and SceneId, and FishIds
                // kept as text.
                Cfg_FishRefreshs = new List<Cfg_FishRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_FishRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_FishRefresh cfg = new Cfg_FishRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					Cfg_FishRefreshs.Add(cfg);
				}
			}
			{
                // Position is an integer and RewardList stays as text. Cfg_MultipleInvestment and
                // Cfg_ZuanShiInvestment read the same two columns into their own lists.
                Cfg_GoldInvestments = new List<Cfg_GoldInvestment>();
				foreach(JsonData data in rootData["Items"]["Cfg_GoldInvestment"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_GoldInvestment cfg = new Cfg_GoldInvestment();
					cfg.Position = Convert.ToInt32(subData["Position"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_GoldInvestments.Add(cfg);
				}
			}
			{
                // CreateGuildCost, CreateGuildVip and ShowGuildMul are integers. Xuanyan is stored
                // as text and may be any string, including an empty one.
                Cfg_Guilds = new List<Cfg_Guild>();
				foreach(JsonData data in rootData["Items"]["Cfg_Guild"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Guild cfg = new Cfg_Guild();
					cfg.CreateGuildCost = Convert.ToInt32(subData["CreateGuildCost"].ToString());
					cfg.CreateGuildVip = Convert.ToInt32(subData["CreateGuildVip"].ToString());
					cfg.ShowGuildMul = Convert.ToInt32(subData["ShowGuildMul"].ToString());
					cfg.Xuanyan = subData["Xuanyan"].ToString();
					Cfg_Guilds.Add(cfg);
				}
			}
			{
                // GongXianNum and NeedUserGongXian are integers and RewardList is text. An element
                // {"GongXianNum":50,"NeedUserGongXian":"200",...} yields 50 and 200.
                Cfg_Guild_GXRewards = new List<Cfg_Guild_GXReward>();
				foreach(JsonData data in rootData["Items"]["Cfg_Guild_GXReward"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Guild_GXReward cfg = new Cfg_Guild_GXReward();
					cfg.GongXianNum = Convert.ToInt32(subData["GongXianNum"].ToString());
					cfg.NeedUserGongXian = Convert.ToInt32(subData["NeedUserGongXian"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_Guild_GXRewards.Add(cfg);
				}
			}
			{
                // NextLevel is stored as a plain integer. Nothing checks that it matches another
                // row's GuildLevel, so a dangling value loads without error. AvailableBoss and
                // AvailableItem stay as text.
                Cfg_Guild_Levels = new List<Cfg_Guild_Level>();
				foreach(JsonData data in rootData["Items"]["Cfg_Guild_Level"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Guild_Level cfg = new Cfg_Guild_Level();
					cfg.AvailableBoss = subData["AvailableBoss"].ToString();
					cfg.AvailableItem = subData["AvailableItem"].ToString();
					cfg.GuildLevel = Convert.ToInt32(subData["GuildLevel"].ToString());
					cfg.MaxGoodsCell = Convert.ToInt32(subData["MaxGoodsCell"].ToString());
					cfg.MaxPlayerNum = Convert.ToInt32(subData["MaxPlayerNum"].ToString());
					cfg.NextLevel = Convert.ToInt32(subData["NextLevel"].ToString());
					cfg.UpdCostGongXian = Convert.ToInt32(subData["UpdCostGongXian"].ToString());
					Cfg_Guild_Levels.Add(cfg);
				}
			}
			{
                // Nine columns. TaskLevel, TaskDescription and OtherReward are text and the other
                // six are integers. The rows are kept in array order and are not sorted by SortID.
                Cfg_Guild_Tasks = new List<Cfg_Guild_Task>();
				foreach(JsonData data in rootData["Items"]["Cfg_Guild_Task"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Guild_Task cfg = new Cfg_Guild_Task();
					cfg.GotoType = Convert.ToInt32(subData["GotoType"].ToString());
					cfg.OtherReward = subData["OtherReward"].ToString();
					cfg.RewardGCoin = Convert.ToInt32(subData["RewardGCoin"].ToString());
					cfg.RewardGongXian = Convert.ToInt32(subData["RewardGongXian"].ToString());
					cfg.SortID = Convert.ToInt32(subData["SortID"].ToString());
					cfg.TargetNum = Convert.ToInt32(subData["TargetNum"].ToString());
					cfg.TaskDescription = subData["TaskDescription"].ToString();
					cfg.TaskID = Convert.ToInt32(subData["TaskID"].ToString());
					cfg.TaskLevel = subData["TaskLevel"].ToString();
					Cfg_Guild_Tasks.Add(cfg);
				}
			}
			{
                // Days, RequirNum and TaskType are integers. Description and RewardList are text
                // and keep whatever characters the JSON holds.
                Cfg_HappySevenDayss = new List<Cfg_HappySevenDays>();
				foreach(JsonData data in rootData["Items"]["Cfg_HappySevenDays"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_HappySevenDays cfg = new Cfg_HappySevenDays();
					cfg.Days = Convert.ToInt32(subData["Days"].ToString());
					cfg.Description = subData["Description"].ToString();
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					cfg.TaskType = Convert.ToInt32(subData["TaskType"].ToString());
					Cfg_HappySevenDayss.Add(cfg);
				}
			}
			{
                // 23 columns, of which 19 are integers; the text columns are Description,
                // ItemName, ItemUnit and SaleReward. CDTime and LastTime are plain integers with
                // no unit conversion applied.
                Cfg_Items = new List<Cfg_Item>();
				foreach(JsonData data in rootData["Items"]["Cfg_Item"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Item cfg = new Cfg_Item();
					cfg.AllowBuyInBag = Convert.ToInt32(subData["AllowBuyInBag"].ToString());
					cfg.AllowTrade = Convert.ToInt32(subData["AllowTrade"].ToString());
					cfg.Application = Convert.ToInt32(subData["Application"].ToString());
					cfg.BagShow = Convert.ToInt32(subData["BagShow"].ToString());
					cfg.BuyCount = Convert.ToInt32(subData["BuyCount"].ToString());
					cfg.BuyInBagLimitVip = Convert.ToInt32(subData["BuyInBagLimitVip"].ToString());
					cfg.CDTime = Convert.ToInt32(subData["CDTime"].ToString());
					cfg.Description = subData["Description"].ToString();
					cfg.Enabled = Convert.ToInt32(subData["Enabled"].ToString());
					cfg.FrameLevel = Convert.ToInt32(subData["FrameLevel"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					cfg.ItemName = subData["ItemName"].ToString();
					cfg.ItemType = Convert.ToInt32(subData["ItemType"].ToString());
					cfg.ItemUnit = subData["ItemUnit "].ToString();
					cfg.LastTime = Convert.ToInt32(subData["LastTime"].ToString());
					cfg.PicID = Convert.ToInt32(subData["PicID"].ToString());
					cfg.SaleReward = subData["SaleReward"].ToString();
					cfg.SortId = Convert.ToInt32(subData["SortId"].ToString());
					cfg.TradeCount = Convert.ToInt32(subData["TradeCount"].ToString());
					cfg.TradeLimitVip = Convert.ToInt32(subData["TradeLimitVip"].ToString());
					cfg.UseLimitMultiple = Convert.ToInt32(subData["UseLimitMultiple"].ToString());
					cfg.UseLimitVip = Convert.ToInt32(subData["UseLimitVip"].ToString());
					Cfg_Items.Add(cfg);
				}
			}
			{
                // Same three-column refresh shape, read from the "Cfg_JQBossRefresh" array into
                // its own list.
                Cfg_JQBossRefreshs = new List<Cfg_JQBossRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_JQBossRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_JQBossRefresh cfg = new Cfg_JQBossRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					Cfg_JQBossRefreshs.Add(cfg);
				}
			}
			{
                // ID and Multiple are integers and IconName is text. An element
                // {"ID":1,"IconName":"a","Multiple":"10"} yields ID 1 and Multiple 10.
                Cfg_JinZhuJiangFu_PuTongs = new List<Cfg_JinZhuJiangFu_PuTong>();
				foreach(JsonData data in rootData["Items"]["Cfg_JinZhuJiangFu_PuTong"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_JinZhuJiangFu_PuTong cfg = new Cfg_JinZhuJiangFu_PuTong();
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					cfg.IconName = subData["IconName"].ToString();
					cfg.Multiple = Convert.ToInt32(subData["Multiple"].ToString());
					Cfg_JinZhuJiangFu_PuTongs.Add(cfg);
				}
			}
			{
                // 24 columns. ClientType, Description, Detail, ExtraField1 and GoodsTitle are
                // text, and the other 19 are integers. All 24 keys must be present in every
                // element for its row to be added.
                Cfg_Malls = new List<Cfg_Mall>();
				foreach(JsonData data in rootData["Items"]["Cfg_Mall"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Mall cfg = new Cfg_Mall();
					cfg.ActivityRate = Convert.ToInt32(subData["ActivityRate"].ToString());
					cfg.BuyVipLimit = Convert.ToInt32(subData["BuyVipLimit"].ToString());
					cfg.BuyVipMax = Convert.ToInt32(subData["BuyVipMax"].ToString());
					// ClientType stays as text. Whatever list or code it holds is compared or
					// split by the code that reads the row, not here.
					cfg.ClientType = subData["ClientType"].ToString();
					cfg.CostItemId = Convert.ToInt32(subData["CostItemId"].ToString());
					cfg.CostItemNum = Convert.ToInt32(subData["CostItemNum"].ToString());
					cfg.Description = subData["Description"].ToString();
					cfg.Detail = subData["Detail"].ToString();
					cfg.Display = Convert.ToInt32(subData["Display"].ToString());
					cfg.DoubleGold = Convert.ToInt32(subData["DoubleGold"].ToString());
					cfg.ExtraField1 = subData["ExtraField1"].ToString();
					cfg.ExtraRate = Convert.ToInt32(subData["ExtraRate"].ToString());
					cfg.FullCostNum = Convert.ToInt32(subData["FullCostNum"].ToString());
					cfg.GiveItemId = Convert.ToInt32(subData["GiveItemId"].ToString());
					cfg.GiveItemNum = Convert.ToInt32(subData["GiveItemNum"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					cfg.GoodsTitle = subData["GoodsTitle"].ToString();
					cfg.HotType = Convert.ToInt32(subData["HotType"].ToString());
					cfg.MallLiBaoType = Convert.ToInt32(subData["MallLiBaoType"].ToString());
					cfg.MallType = Convert.ToInt32(subData["MallType"].ToString());
					cfg.PicId = Convert.ToInt32(subData["PicId"].ToString());
					cfg.SendItemId = Convert.ToInt32(subData["SendItemId"].ToString());
					cfg.SendItemNum = Convert.ToInt32(subData["SendItemNum"].ToString());
					cfg.SortId = Convert.ToInt32(subData["SortId"].ToString());
					Cfg_Malls.Add(cfg);
				}
			}
			{
                // Each row is a CpsId and GoodsId integer pair. Repeated pairs are kept as
                // separate rows, because nothing deduplicates them.
                Cfg_MallCpsForbids = new List<Cfg_MallCpsForbid>();
				foreach(JsonData data in rootData["Items"]["Cfg_MallCpsForbid"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_MallCpsForbid cfg = new Cfg_MallCpsForbid();
					cfg.CpsId = Convert.ToInt32(subData["CpsId"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					Cfg_MallCpsForbids.Add(cfg);
				}
			}
			{
                // Day, Multiple and Vip are integers and Reward is text. Day values are taken as
                // given, so gaps or repeats in the days load without complaint.
                Cfg_MonthSigns = new List<Cfg_MonthSign>();
				foreach(JsonData data in rootData["Items"]["Cfg_MonthSign"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_MonthSign cfg = new Cfg_MonthSign();
					cfg.Day = Convert.ToInt32(subData["Day"].ToString());
					cfg.Multiple = Convert.ToInt32(subData["Multiple"].ToString());
					cfg.Reward = subData["Reward"].ToString();
					cfg.Vip = Convert.ToInt32(subData["Vip"].ToString());
					Cfg_MonthSigns.Add(cfg);
				}
			}
			{
                // CheckInNum is an integer, but SignInConsume stays as text. Its content is only
                // checked by whatever reads it later.
                Cfg_MonthSignInNums = new List<Cfg_MonthSignInNum>();
				foreach(JsonData data in rootData["Items"]["Cfg_MonthSignInNum"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_MonthSignInNum cfg = new Cfg_MonthSignInNum();
					cfg.CheckInNum = Convert.ToInt32(subData["CheckInNum"].ToString());
					cfg.SignInConsume = subData["SignInConsume"].ToString();
					Cfg_MonthSignInNums.Add(cfg);
				}
			}
			{
                // Pre and Next are stored as integers that appear to reference other rows, but no
                // link between rows is checked during the load. NeedCailiao and NeedZuanshi stay
                // as text.
                Cfg_Multiples = new List<Cfg_Multiple>();
				foreach(JsonData data in rootData["Items"]["Cfg_Multiple"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Multiple cfg = new Cfg_Multiple();
					cfg.CostGold = Convert.ToInt32(subData["CostGold"].ToString());
					cfg.DefiniteSucCost = Convert.ToInt32(subData["DefiniteSucCost"].ToString());
					cfg.Multiple = Convert.ToInt32(subData["Multiple"].ToString());
					cfg.NeedCailiao = subData["NeedCailiao"].ToString();
					cfg.NeedZuanshi = subData["NeedZuanshi"].ToString();
					cfg.Next = Convert.ToInt32(subData["Next"].ToString());
					cfg.Pre = Convert.ToInt32(subData["Pre"].ToString());
					cfg.RewardGold = Convert.ToInt32(subData["RewardGold"].ToString());
					Cfg_Multiples.Add(cfg);
				}
			}
			{
                // Same Position and RewardList shape as Cfg_GoldInvestment, read from the
                // "Cfg_MultipleInvestment" array.
                Cfg_MultipleInvestments = new List<Cfg_MultipleInvestment>();
				foreach(JsonData data in rootData["Items"]["Cfg_MultipleInvestment"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_MultipleInvestment cfg = new Cfg_MultipleInvestment();
					cfg.Position = Convert.ToInt32(subData["Position"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_MultipleInvestments.Add(cfg);
				}
			}
			{
                // CostGold, NeedVipLevel and StageID are integers. FishTask, Task and TaskDes are
                // text, and their contents are not parsed here.
                Cfg_NPBossConfigs = new List<Cfg_NPBossConfig>();
				foreach(JsonData data in rootData["Items"]["Cfg_NPBossConfig"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NPBossConfig cfg = new Cfg_NPBossConfig();
					cfg.CostGold = Convert.ToInt32(subData["CostGold"].ToString());
					cfg.FishTask = subData["FishTask"].ToString();
					cfg.NeedVipLevel = Convert.ToInt32(subData["NeedVipLevel"].ToString());
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					cfg.Task = subData["Task"].ToString();
					cfg.TaskDes = subData["TaskDes"].ToString();
					Cfg_NPBossConfigs.Add(cfg);
				}
			}
			{
                // Like the other refresh tables, but keyed by StageID instead of SceneId, so an
                // element carrying "SceneId" and no "StageID" throws.
                Cfg_NPBossRefreshs = new List<Cfg_NPBossRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_NPBossRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NPBossRefresh cfg = new Cfg_NPBossRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					Cfg_NPBossRefreshs.Add(cfg);
				}
			}
			{
                // StageID is the only integer. FishTask, Task and TaskDes are copied as text from
                // each element.
                Cfg_NPDRConfigs = new List<Cfg_NPDRConfig>();
				foreach(JsonData data in rootData["Items"]["Cfg_NPDRConfig"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NPDRConfig cfg = new Cfg_NPDRConfig();
					cfg.FishTask = subData["FishTask"].ToString();
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					cfg.Task = subData["Task"].ToString();
					cfg.TaskDes = subData["TaskDes"].ToString();
					Cfg_NPDRConfigs.Add(cfg);
				}
			}
			{
                // FishIds stays as text, while Id and StageID are converted. The rows go to their
                // own list, separate from the other refresh tables.
                Cfg_NPDRRefreshs = new List<Cfg_NPDRRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_NPDRRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NPDRRefresh cfg = new Cfg_NPDRRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					Cfg_NPDRRefreshs.Add(cfg);
				}
			}
			{
                // Eight columns. CostGold, NeedVipLevel and StageID are integers, and Award,
                // FishTask, StageTask, Task and TaskDes are text.
                Cfg_NPLevelConfigs = new List<Cfg_NPLevelConfig>();
				foreach(JsonData data in rootData["Items"]["Cfg_NPLevelConfig"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NPLevelConfig cfg = new Cfg_NPLevelConfig();
					cfg.Award = subData["Award"].ToString();
					cfg.CostGold = Convert.ToInt32(subData["CostGold"].ToString());
					cfg.FishTask = subData["FishTask"].ToString();
					cfg.NeedVipLevel = Convert.ToInt32(subData["NeedVipLevel"].ToString());
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					cfg.StageTask = subData["StageTask"].ToString();
					cfg.Task = subData["Task"].ToString();
					cfg.TaskDes = subData["TaskDes"].ToString();
					Cfg_NPLevelConfigs.Add(cfg);
				}
			}
			{
                // Uses the same three-column shape keyed by StageID, read from the
                // "Cfg_NewPataRefresh" array.
                Cfg_NewPataRefreshs = new List<Cfg_NewPataRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_NewPataRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NewPataRefresh cfg = new Cfg_NewPataRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.StageID = Convert.ToInt32(subData["StageID"].ToString());
					Cfg_NewPataRefreshs.Add(cfg);
				}
			}
			{
                // A single text column per element. Any value converts without error, but the key
                // "ClientShowRewards" must still exist in each element.
                Cfg_NewPlayerRewards = new List<Cfg_NewPlayerReward>();
				foreach(JsonData data in rootData["Items"]["Cfg_NewPlayerReward"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NewPlayerReward cfg = new Cfg_NewPlayerReward();
					cfg.ClientShowRewards = subData["ClientShowRewards"].ToString();
					Cfg_NewPlayerRewards.Add(cfg);
				}
			}
			{
                // Six integers (LimitTime, NeedBullet, Next, RequirNum, TaskID, TaskType) and two
                // text columns (Reward, TaskName). Next is not checked against any TaskID.
                Cfg_NewPlayerXuanShangs = new List<Cfg_NewPlayerXuanShang>();
				foreach(JsonData data in rootData["Items"]["Cfg_NewPlayerXuanShang"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NewPlayerXuanShang cfg = new Cfg_NewPlayerXuanShang();
					cfg.LimitTime = Convert.ToInt32(subData["LimitTime"].ToString());
					cfg.NeedBullet = Convert.ToInt32(subData["NeedBullet"].ToString());
					cfg.Next = Convert.ToInt32(subData["Next"].ToString());
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.Reward = subData["Reward"].ToString();
					cfg.TaskID = Convert.ToInt32(subData["TaskID"].ToString());
					cfg.TaskName = subData["TaskName"].ToString();
					cfg.TaskType = Convert.ToInt32(subData["TaskType"].ToString());
					Cfg_NewPlayerXuanShangs.Add(cfg);
				}
			}
			{
                // Same columns as Cfg_Shake plus the integer YGoodsId. An element that lacks
                // YGoodsId fails here even though it would load fine as a Cfg_Shake row.
                Cfg_NewShakes = new List<Cfg_NewShake>();
				foreach(JsonData data in rootData["Items"]["Cfg_NewShake"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NewShake cfg = new Cfg_NewShake();
					cfg.BoxID = Convert.ToInt32(subData["BoxID"].ToString());
					cfg.BoxName = subData["BoxName"].ToString();
					cfg.CountTime = Convert.ToInt32(subData["CountTime"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					cfg.YGoodsId = Convert.ToInt32(subData["YGoodsId"].ToString());
					Cfg_NewShakes.Add(cfg);
				}
			}
			{
                // Two integer columns. An element {"BuyNum":"2","LimitNum":5} gives BuyNum 2 and
                // LimitNum 5.
                Cfg_NewShakeBuyNums = new List<Cfg_NewShakeBuyNum>();
				foreach(JsonData data in rootData["Items"]["Cfg_NewShakeBuyNum"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_NewShakeBuyNum cfg = new Cfg_NewShakeBuyNum();
					cfg.BuyNum = Convert.ToInt32(subData["BuyNum"].ToString());
					cfg.LimitNum = Convert.ToInt32(subData["LimitNum"].ToString());
					Cfg_NewShakeBuyNums.Add(cfg);
				}
			}
			{
                // Five integer columns, with StarNeedNum and StarRewardList kept as text. The star
                // data is therefore not split or counted during the load.
                Cfg_PataJuQings = new List<Cfg_PataJuQing>();
				foreach(JsonData data in rootData["Items"]["Cfg_PataJuQing"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_PataJuQing cfg = new Cfg_PataJuQing();
					cfg.GiveItemID = Convert.ToInt32(subData["GiveItemID"].ToString());
					cfg.GiveItemNum = Convert.ToInt32(subData["GiveItemNum"].ToString());
					cfg.NeedItemID = Convert.ToInt32(subData["NeedItemID"].ToString());
					cfg.NeedItemNum = Convert.ToInt32(subData["NeedItemNum"].ToString());
					cfg.ReInitUserStatusNeedNum = Convert.ToInt32(subData["ReInitUserStatusNeedNum"].ToString());
					cfg.StarNeedNum = subData["StarNeedNum"].ToString();
					cfg.StarRewardList = subData["StarRewardList"].ToString();
					Cfg_PataJuQings.Add(cfg);
				}
			}
			{
                // PutItemID1 and PutItemID2 stay as text while their counts PutItemNum1 and
                // PutItemNum2 are integers, so only the counts are checked as numbers here.
                Cfg_PataOuts = new List<Cfg_PataOut>();
				foreach(JsonData data in rootData["Items"]["Cfg_PataOut"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_PataOut cfg = new Cfg_PataOut();
					cfg.NeedDiamond = Convert.ToInt32(subData["NeedDiamond"].ToString());
					cfg.NeedTime = Convert.ToInt32(subData["NeedTime"].ToString());
					cfg.PutItemID1 = subData["PutItemID1"].ToString();
					cfg.PutItemID2 = subData["PutItemID2"].ToString();
					cfg.PutItemNum1 = Convert.ToInt32(subData["PutItemNum1"].ToString());
					cfg.PutItemNum2 = Convert.ToInt32(subData["PutItemNum2"].ToString());
					Cfg_PataOuts.Add(cfg);
				}
			}
			{
                // 17 columns. The six text columns (CoolInfection, Description, SkillName,
                // Step1Sound, Step2Sound, Step3Sound) accept anything, and the other 11 must be
                // whole numbers.
                Cfg_PataSkills = new List<Cfg_PataSkill>();
				foreach(JsonData data in rootData["Items"]["Cfg_PataSkill"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_PataSkill cfg = new Cfg_PataSkill();
					cfg.CD = Convert.ToInt32(subData["CD"].ToString());
					cfg.CoolInfection = subData["CoolInfection"].ToString();
					cfg.Description = subData["Description"].ToString();
					cfg.Effect1 = Convert.ToInt32(subData["Effect1"].ToString());
					cfg.Icon = Convert.ToInt32(subData["Icon"].ToString());
					cfg.MaxLevel = Convert.ToInt32(subData["MaxLevel"].ToString());
					cfg.RangeFlag = Convert.ToInt32(subData["RangeFlag"].ToString());
					cfg.Rock = Convert.ToInt32(subData["Rock"].ToString());
					cfg.SkillAction = Convert.ToInt32(subData["SkillAction"].ToString());
					cfg.SkillActionID = Convert.ToInt32(subData["SkillActionID"].ToString());
					cfg.SkillID = Convert.ToInt32(subData["SkillID"].ToString());
					cfg.SkillName = subData["SkillName"].ToString();
					cfg.SkillSeries = Convert.ToInt32(subData["SkillSeries"].ToString());
					cfg.Step1Sound = subData["Step1Sound"].ToString();
					cfg.Step2Sound = subData["Step2Sound"].ToString();
					cfg.Step3Sound = subData["Step3Sound"].ToString();
					cfg.UserClass = Convert.ToInt32(subData["UserClass"].ToString());
					Cfg_PataSkills.Add(cfg);
				}
			}
			{
                // Twelve columns, all integers except SkillDesc. LastLevel and NextLevel are
                // stored as plain values with no check that they refer to existing rows.
                Cfg_PataSkillMores = new List<Cfg_PataSkillMore>();
				foreach(JsonData data in rootData["Items"]["Cfg_PataSkillMore"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_PataSkillMore cfg = new Cfg_PataSkillMore();
					cfg.CD = Convert.ToInt32(subData["CD"].ToString());
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					cfg.LastLevel = Convert.ToInt32(subData["LastLevel"].ToString());
					cfg.Level = Convert.ToInt32(subData["Level"].ToString());
					cfg.NeedExp = Convert.ToInt32(subData["NeedExp"].ToString());
					cfg.NeedItemID = Convert.ToInt32(subData["NeedItemID"].ToString());
					cfg.NeedItemNum = Convert.ToInt32(subData["NeedItemNum"].ToString());
					cfg.NextLevel = Convert.ToInt32(subData["NextLevel"].ToString());
					cfg.Para = Convert.ToInt32(subData["Para"].ToString());
					cfg.SkillDesc = subData["SkillDesc"].ToString();
					cfg.SkillID = Convert.ToInt32(subData["SkillID"].ToString());
					cfg.Type = Convert.ToInt32(subData["Type"].ToString());
					Cfg_PataSkillMores.Add(cfg);
				}
			}
			{
                // RankBegin and RankEnd are integers taken as given. A row with RankBegin 4 and
                // RankEnd 10 is stored as exactly those two numbers, and overlapping ranges
                // between rows are not detected.
                Cfg_RankDess = new List<Cfg_RankDes>();
				foreach(JsonData data in rootData["Items"]["Cfg_RankDes"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_RankDes cfg = new Cfg_RankDes();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.Name = subData["Name"].ToString();
					cfg.Prize = subData["Prize"].ToString();
					cfg.RankBegin = Convert.ToInt32(subData["RankBegin"].ToString());
					cfg.RankEnd = Convert.ToInt32(subData["RankEnd"].ToString());
					Cfg_RankDess.Add(cfg);
				}
			}
			{
                // Same three-column refresh shape keyed by SceneId, filled from the
                // "Cfg_SLBossRefresh" array.
                Cfg_SLBossRefreshs = new List<Cfg_SLBossRefresh>();
				foreach(JsonData data in rootData["Items"]["Cfg_SLBossRefresh"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_SLBossRefresh cfg = new Cfg_SLBossRefresh();
					cfg.FishIds = subData["FishIds"].ToString();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					Cfg_SLBossRefreshs.Add(cfg);
				}
			}
			{
                // 21 columns, five of them text (AllowSkill, RewardPreview, SceneName, SenceLimit,
                // UseCannon). The key names are looked up exactly as written, including their
                // spelling.
                Cfg_Scenes = new List<Cfg_Scene>();
				foreach(JsonData data in rootData["Items"]["Cfg_Scene"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Scene cfg = new Cfg_Scene();
					cfg.AllowSkill = subData["AllowSkill"].ToString();
					cfg.AutoEnterTable = Convert.ToInt32(subData["AutoEnterTable"].ToString());
					cfg.DisplayMul = Convert.ToInt32(subData["DisplayMul"].ToString());
					cfg.EnterMaxCannon = Convert.ToInt32(subData["EnterMaxCannon"].ToString());
					cfg.EnterMinCannon = Convert.ToInt32(subData["EnterMinCannon"].ToString());
					cfg.IsPwd = Convert.ToInt32(subData["IsPwd"].ToString());
					cfg.MaxCannon = Convert.ToInt32(subData["MaxCannon"].ToString());
					// MaxGold and MinGold are 32-bit integers. A value above 2147483647 throws
					// OverflowException and stops the load at this table.
					cfg.MaxGold = Convert.ToInt32(subData["MaxGold"].ToString());
					cfg.MaxVip = Convert.ToInt32(subData["MaxVip"].ToString());
					cfg.MinCannon = Convert.ToInt32(subData["MinCannon"].ToString());
					cfg.MinGold = Convert.ToInt32(subData["MinGold"].ToString());
					cfg.MinVip = Convert.ToInt32(subData["MinVip"].ToString());
					cfg.PwdTableCount = Convert.ToInt32(subData["PwdTableCount"].ToString());
					cfg.PwdVip = Convert.ToInt32(subData["PwdVip"].ToString());
					cfg.RewardPreview = subData["RewardPreview"].ToString();
					cfg.SceneId = Convert.ToInt32(subData["SceneId"].ToString());
					cfg.SceneName = subData["SceneName"].ToString();
					cfg.SenceLimit = subData["SenceLimit"].ToString();
					cfg.TableCount = Convert.ToInt32(subData["TableCount"].ToString());
					cfg.TableMaxPlayerNum = Convert.ToInt32(subData["TableMaxPlayerNum"].ToString());
					cfg.UseCannon = subData["UseCannon"].ToString();
					Cfg_Scenes.Add(cfg);
				}
			}
			{
                // Four integer columns. An element
                // {"GuideCannon":10,"GuideSceneId":"2","GuideSort":1,"GuideVip":"0"} yields 10, 2,
                // 1 and 0.
                Cfg_SceneGuides = new List<Cfg_SceneGuide>();
				foreach(JsonData data in rootData["Items"]["Cfg_SceneGuide"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_SceneGuide cfg = new Cfg_SceneGuide();
					cfg.GuideCannon = Convert.ToInt32(subData["GuideCannon"].ToString());
					cfg.GuideSceneId = Convert.ToInt32(subData["GuideSceneId"].ToString());
					cfg.GuideSort = Convert.ToInt32(subData["GuideSort"].ToString());
					cfg.GuideVip = Convert.ToInt32(subData["GuideVip"].ToString());
					Cfg_SceneGuides.Add(cfg);
				}
			}
			{
                // BoxID, CountTime and GoodsId are integers and BoxName is text. This table has no
                // YGoodsId column, unlike Cfg_NewShake.
                Cfg_Shakes = new List<Cfg_Shake>();
				foreach(JsonData data in rootData["Items"]["Cfg_Shake"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Shake cfg = new Cfg_Shake();
					cfg.BoxID = Convert.ToInt32(subData["BoxID"].ToString());
					cfg.BoxName = subData["BoxName"].ToString();
					cfg.CountTime = Convert.ToInt32(subData["CountTime"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					Cfg_Shakes.Add(cfg);
				}
			}
			{
                // A single integer column. A quoted "3" and a bare 3 both load as 3.
                Cfg_ShakeBuyNums = new List<Cfg_ShakeBuyNum>();
				foreach(JsonData data in rootData["Items"]["Cfg_ShakeBuyNum"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_ShakeBuyNum cfg = new Cfg_ShakeBuyNum();
					cfg.BuyNum = Convert.ToInt32(subData["BuyNum"].ToString());
					Cfg_ShakeBuyNums.Add(cfg);
				}
			}
			{
                // Only RewardList is read, and it is kept as text; every other key in the element
                // is ignored.
                Cfg_ShiMingRenZhengs = new List<Cfg_ShiMingRenZheng>();
				foreach(JsonData data in rootData["Items"]["Cfg_ShiMingRenZheng"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_ShiMingRenZheng cfg = new Cfg_ShiMingRenZheng();
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_ShiMingRenZhengs.Add(cfg);
				}
			}
			{
                // Five integers and two text columns (TaskName, TaskReward). Rows keep array
                // order, and SortID is stored but not applied during the load.
                Cfg_Tasks = new List<Cfg_Task>();
				foreach(JsonData data in rootData["Items"]["Cfg_Task"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Task cfg = new Cfg_Task();
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.SortID = Convert.ToInt32(subData["SortID"].ToString());
					cfg.TaskActive = Convert.ToInt32(subData["TaskActive"].ToString());
					cfg.TaskId = Convert.ToInt32(subData["TaskId"].ToString());
					cfg.TaskName = subData["TaskName"].ToString();
					cfg.TaskReward = subData["TaskReward"].ToString();
					cfg.TaskType = Convert.ToInt32(subData["TaskType"].ToString());
					Cfg_Tasks.Add(cfg);
				}
			}
			{
                // Id, RequirNum and Type are integers and Reward is text. Cfg_TaskActive_New has
                // identical columns but is filled from its own array.
                Cfg_TaskActives = new List<Cfg_TaskActive>();
				foreach(JsonData data in rootData["Items"]["Cfg_TaskActive"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_TaskActive cfg = new Cfg_TaskActive();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.Reward = subData["Reward"].ToString();
					cfg.Type = Convert.ToInt32(subData["Type"].ToString());
					Cfg_TaskActives.Add(cfg);
				}
			}
			{
                // Same shape as Cfg_TaskActive, read from "Cfg_TaskActive_New". The two lists are
                // built independently and may hold different rows.
                Cfg_TaskActive_News = new List<Cfg_TaskActive_New>();
				foreach(JsonData data in rootData["Items"]["Cfg_TaskActive_New"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_TaskActive_New cfg = new Cfg_TaskActive_New();
					cfg.Id = Convert.ToInt32(subData["Id"].ToString());
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.Reward = subData["Reward"].ToString();
					cfg.Type = Convert.ToInt32(subData["Type"].ToString());
					Cfg_TaskActive_News.Add(cfg);
				}
			}
			{
                // Like Cfg_Task with one extra integer, GoToType. Its capitalisation differs from
                // GotoType in Cfg_Guild_Task, and each lookup uses its own exact spelling.
                Cfg_Task_News = new List<Cfg_Task_New>();
				foreach(JsonData data in rootData["Items"]["Cfg_Task_New"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Task_New cfg = new Cfg_Task_New();
					cfg.GoToType = Convert.ToInt32(subData["GoToType"].ToString());
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.SortID = Convert.ToInt32(subData["SortID"].ToString());
					cfg.TaskActive = Convert.ToInt32(subData["TaskActive"].ToString());
					cfg.TaskId = Convert.ToInt32(subData["TaskId"].ToString());
					cfg.TaskName = subData["TaskName"].ToString();
					cfg.TaskReward = subData["TaskReward"].ToString();
					cfg.TaskType = Convert.ToInt32(subData["TaskType"].ToString());
					Cfg_Task_News.Add(cfg);
				}
			}
			{
                // Six integer columns and the text PrizeName. CaijinType is stored as a number
                // with no check against the rows of Cfg_TicketType.
                Cfg_Tickets = new List<Cfg_Ticket>();
				foreach(JsonData data in rootData["Items"]["Cfg_Ticket"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Ticket cfg = new Cfg_Ticket();
					cfg.CaijinType = Convert.ToInt32(subData["CaijinType"].ToString());
					cfg.CannonMul = Convert.ToInt32(subData["CannonMul"].ToString());
					cfg.IconId = Convert.ToInt32(subData["IconId"].ToString());
					cfg.ItemId = Convert.ToInt32(subData["ItemId"].ToString());
					cfg.ItemNum = Convert.ToInt32(subData["ItemNum"].ToString());
					cfg.PrizeId = Convert.ToInt32(subData["PrizeId"].ToString());
					cfg.PrizeName = subData["PrizeName"].ToString();
					Cfg_Tickets.Add(cfg);
				}
			}
			{
                // CaijinType and NeedGold are integers and CaijinName is text. The rows are not
                // keyed by CaijinType, so repeated types are all kept.
                Cfg_TicketTypes = new List<Cfg_TicketType>();
				foreach(JsonData data in rootData["Items"]["Cfg_TicketType"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_TicketType cfg = new Cfg_TicketType();
					cfg.CaijinName = subData["CaijinName"].ToString();
					cfg.CaijinType = Convert.ToInt32(subData["CaijinType"].ToString());
					cfg.NeedGold = Convert.ToInt32(subData["NeedGold"].ToString());
					Cfg_TicketTypes.Add(cfg);
				}
			}
			{
                // ImgID, LimitHours, SortID and TitleID are integers. TitleName and TitleRequir
                // stay as text, so any requirement encoding is left unparsed here.
                Cfg_Titles = new List<Cfg_Title>();
				foreach(JsonData data in rootData["Items"]["Cfg_Title"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Title cfg = new Cfg_Title();
					cfg.ImgID = Convert.ToInt32(subData["ImgID"].ToString());
					cfg.LimitHours = Convert.ToInt32(subData["LimitHours"].ToString());
					cfg.SortID = Convert.ToInt32(subData["SortID"].ToString());
					cfg.TitleID = Convert.ToInt32(subData["TitleID"].ToString());
					cfg.TitleName = subData["TitleName"].ToString();
					cfg.TitleRequir = subData["TitleRequir"].ToString();
					Cfg_Titles.Add(cfg);
				}
			}
			{
                // Reads the key "Rewards", plural, unlike the "Reward" column in other tables.
                // Days is converted to an integer.
                Cfg_TomorrowPackages = new List<Cfg_TomorrowPackage>();
				foreach(JsonData data in rootData["Items"]["Cfg_TomorrowPackage"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_TomorrowPackage cfg = new Cfg_TomorrowPackage();
					cfg.Days = Convert.ToInt32(subData["Days"].ToString());
					cfg.Rewards = subData["Rewards"].ToString();
					Cfg_TomorrowPackages.Add(cfg);
				}
			}
			{
                // Four integers. Level and NextLevel are stored as given, with no check that the
                // chain of levels ends or avoids loops.
                Cfg_TreasurePoss = new List<Cfg_TreasurePos>();
				foreach(JsonData data in rootData["Items"]["Cfg_TreasurePos"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_TreasurePos cfg = new Cfg_TreasurePos();
					cfg.Level = Convert.ToInt32(subData["Level"].ToString());
					cfg.NeedItemID = Convert.ToInt32(subData["NeedItemID"].ToString());
					cfg.NeedItemNum = Convert.ToInt32(subData["NeedItemNum"].ToString());
					cfg.NextLevel = Convert.ToInt32(subData["NextLevel"].ToString());
					Cfg_TreasurePoss.Add(cfg);
				}
			}
			{
                // ItemId, ItemNum, Need_coin, PrizeId and Type are integers and PrizeName is text.
                // An element {"Need_coin":"100",...} yields Need_coin 100.
                Cfg_Turntables = new List<Cfg_Turntable>();
				foreach(JsonData data in rootData["Items"]["Cfg_Turntable"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Turntable cfg = new Cfg_Turntable();
					cfg.ItemId = Convert.ToInt32(subData["ItemId"].ToString());
					cfg.ItemNum = Convert.ToInt32(subData["ItemNum"].ToString());
					cfg.Need_coin = Convert.ToInt32(subData["Need_coin"].ToString());
					cfg.PrizeId = Convert.ToInt32(subData["PrizeId"].ToString());
					cfg.PrizeName = subData["PrizeName"].ToString();
					cfg.Type = Convert.ToInt32(subData["Type"].ToString());
					Cfg_Turntables.Add(cfg);
				}
			}
			{
                // Twelve columns, with Description and VipPresents as text. NeedRMB and the other
                // integer columns must fit in 32-bit signed range, or Convert.ToInt32 throws
                // OverflowException.
                Cfg_Vips = new List<Cfg_Vip>();
				foreach(JsonData data in rootData["Items"]["Cfg_Vip"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Vip cfg = new Cfg_Vip();
					cfg.BlackLimit = Convert.ToInt32(subData["BlackLimit"].ToString());
					cfg.ChargeRate = Convert.ToInt32(subData["ChargeRate"].ToString());
					cfg.Description = subData["Description"].ToString();
					cfg.FriendLimit = Convert.ToInt32(subData["FriendLimit"].ToString());
					cfg.HuanJingBaoXiangCiShu = Convert.ToInt32(subData["HuanJingBaoXiangCiShu"].ToString());
					cfg.LifeGoldRate = Convert.ToInt32(subData["LifeGoldRate"].ToString());
					cfg.LimitTrade = Convert.ToInt32(subData["LimitTrade"].ToString());
					cfg.NeedRMB = Convert.ToInt32(subData["NeedRMB"].ToString());
					cfg.VipLevel = Convert.ToInt32(subData["VipLevel"].ToString());
					cfg.VipLuckDrawCount = Convert.ToInt32(subData["VipLuckDrawCount"].ToString());
					cfg.VipPresents = subData["VipPresents"].ToString();
					cfg.WorldChatFee = Convert.ToInt32(subData["WorldChatFee"].ToString());
					Cfg_Vips.Add(cfg);
				}
			}
			{
                // Same columns as Cfg_Cannon except that CannonMulSection is absent and the text
                // column PrefabName is added. ExpiredTime again stays as text.
                Cfg_Wings = new List<Cfg_Wing>();
				foreach(JsonData data in rootData["Items"]["Cfg_Wing"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_Wing cfg = new Cfg_Wing();
					cfg.Access = Convert.ToInt32(subData["Access"].ToString());
					cfg.Description = subData["Description"].ToString();
					cfg.ExpiredTime = subData["ExpiredTime"].ToString();
					cfg.FrameLevel = Convert.ToInt32(subData["FrameLevel"].ToString());
					cfg.GoodsId = Convert.ToInt32(subData["GoodsId"].ToString());
					cfg.ID = Convert.ToInt32(subData["ID"].ToString());
					cfg.ItemName = subData["ItemName"].ToString();
					cfg.NotOwnSortId = Convert.ToInt32(subData["NotOwnSortId"].ToString());
					cfg.OwnSortId = Convert.ToInt32(subData["OwnSortId"].ToString());
					cfg.PicID = Convert.ToInt32(subData["PicID"].ToString());
					cfg.PrefabName = subData["PrefabName"].ToString();
					cfg.Status = Convert.ToInt32(subData["Status"].ToString());
					Cfg_Wings.Add(cfg);
				}
			}
			{
                // ActivityType and RequirNum are integers and RewardList is text. Rows for
                // different ActivityType values share one list in array order.
                Cfg_YYConfigs = new List<Cfg_YYConfig>();
				foreach(JsonData data in rootData["Items"]["Cfg_YYConfig"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_YYConfig cfg = new Cfg_YYConfig();
					cfg.ActivityType = Convert.ToInt32(subData["ActivityType"].ToString());
					cfg.RequirNum = Convert.ToInt32(subData["RequirNum"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_YYConfigs.Add(cfg);
				}
			}
			{
                // All three columns stay as text, so values such as "30" are stored as strings and
                // no conversion can fail here; callers have to parse them themselves.
                Cfg_YouYiSais = new List<Cfg_YouYiSai>();
				foreach(JsonData data in rootData["Items"]["Cfg_YouYiSai"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_YouYiSai cfg = new Cfg_YouYiSai();
					cfg.PlayMinute = subData["PlayMinute"].ToString();
					cfg.PlayerNum = subData["PlayerNum"].ToString();
					cfg.TargetScore = subData["TargetScore"].ToString();
					Cfg_YouYiSais.Add(cfg);
				}
			}
			{
                // The last section. Once it finishes, InitCfg returns with every table rebuilt
                // from the given JSON.
                Cfg_ZuanShiInvestments = new List<Cfg_ZuanShiInvestment>();
				foreach(JsonData data in rootData["Items"]["Cfg_ZuanShiInvestment"])
				{
					JsonData subData = JsonMapper.ToObject(data.ToJson());
					Cfg_ZuanShiInvestment cfg = new Cfg_ZuanShiInvestment();
					cfg.Position = Convert.ToInt32(subData["Position"].ToString());
					cfg.RewardList = subData["RewardList"].ToString();
					Cfg_ZuanShiInvestments.Add(cfg);
				}
			}
		}
 
    }
}
