/*
 * Holds one activity's parsed configuration and the player's ranking results, read from two
 * separate JSON sources. SetData turns the detail config into target fish ids, per-scene reward
 * tables (GiantSharkConfig objects, each with GianSharkRankData rows), a picture source and a show
 * count. SetUserData parses a user-data reply into the player's own score and a list of
 * GianSharkRankInfo entries. UserOperationCallBack runs that parse and then opens the rank panel.
 * GetModel finds the instance registered for activity type 37 in the shared activityModelMap and
 * returns null when no id is found.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using SOLMEREN.Activity;

public class GiantSharkModel : ActivityBaseModel
{
    public long SelfScore = 0;
    public List<int> TargetFishIds = new List<int>();
    public List<GiantSharkConfig> GiantSharkConfigList = new List<GiantSharkConfig>();
    public string PicSrc = string.Empty;
    /// <summary>
    /// Starts at 50 and is replaced by the showNum value once SetData runs.
    /// </summary>
    public int ShowNum = 50;
    public int ActivityID = 516;
    /// <summary>
    /// GetModel uses the literal 37 rather than reading this field, so changing the field alone
    /// does not change the lookup.
    /// </summary>
    public int ActivityType = 37;
    public List<GianSharkRankInfo> GianSharkRankInfoList = new List<GianSharkRankInfo>();

    public GiantSharkModel()
    {

    }
    /// <summary>
    /// False before SetData has run and also false when the config's targetSceneCfg array is empty.
    /// </summary>
    public bool IsHaveConfigData()
    {
        return GiantSharkConfigList.Count > 0;
    }
    public void UserOperationCallBack(string json)
    {
        // The parse must finish before the panel opens so the panel reads the new score and rank
        // list; a parse exception stops before ShowUiView is reached.
        SetUserData(json);
        GiantSharkRankPanel.ShowUiView();
    }
    public void SetUserData(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);
        SelfScore = long.Parse(jsonData["SelfScore"].ToString());
        // A new list is assigned rather than cleared, so any reference taken earlier keeps the
        // previous entries.
        GianSharkRankInfoList = new List<GianSharkRankInfo>();
        JsonData rankInfo = jsonData["RankInfo"];
        // Entries are kept in the order the server sent them; no sorting is done here.
        for (int i = 0; i < rankInfo.Count; i++)
        {
            GianSharkRankInfoList.Add(new GianSharkRankInfo(rankInfo[i]));
        }
    }
    public override void SetData()
    {
        detailConfig = GetDetailConfig();
        JsonData jsonData = JsonMapper.ToObject(detailConfig);
        // Both lists are replaced so that a repeated SetData does not append to older data.
        TargetFishIds = new List<int>();
        GiantSharkConfigList = new List<GiantSharkConfig>();
        string targetFishId = jsonData["targetFishId"].ToString();
        // The ids are '|'-separated, so "101|102" gives [101, 102]; an empty string splits into
        // one empty piece, and int.Parse throws on it.
        string[] Ids = targetFishId.Split('|');
        for (int i = 0; i < Ids.Length; i++)
        {
            TargetFishIds.Add(int.Parse(Ids[i]));
        }
        JsonData targetSceneCfgs = jsonData["targetSceneCfg"];
        for (int j = 0; j < targetSceneCfgs.Count; j++)
        {
            GiantSharkConfigList.Add(new GiantSharkConfig(targetSceneCfgs[j]));
        }
        PicSrc = jsonData["picSrc"].ToString();
        ShowNum = int.Parse(jsonData["showNum"].ToString());
    }
    public static GiantSharkModel GetOne(int id)
    {
        // This is a direct cast, so an entry of another model type throws instead of yielding
        // null.
        return (GiantSharkModel)ActivityBaseModel.Instance.activityModelMap[id];
    }
    public static GiantSharkModel GetModel()
    {
        int id = ActivityBaseModel.Instance.GetIdByType(37);
        // An id of 0 is treated as meaning that no activity of this type is registered.
        if (id == 0)
            return null;
        GiantSharkModel model = GetOne(id);
        return model;
    }

    public class GiantSharkConfig
    {
        public List<int> SceneId = new List<int>();
        public string Name = string.Empty;
        public List<GianSharkRankData> RankDatas = new List<GianSharkRankData>();

        public GiantSharkConfig(JsonData data)
        {
            SceneId = new List<int>();
            // Scene ids use the same '|' format as targetFishId; every piece must parse as an int.
            string[] SceneIds = data["sceneId"].ToString().Split('|');
            if (SceneIds.Length > 0)
            {
                for (int i = 0; i < SceneIds.Length; i++)
                {
                    SceneId.Add(int.Parse(SceneIds[i]));
                }
            }
            Name = data["name"].ToString();
            JsonData configs = data["config"];
            for (int i = 0; i < configs.Count; i++)
            {
                RankDatas.Add(new GianSharkRankData(configs[i]));
            }
        }
    }

    /// <summary>
    /// One reward row for a rank position, built from a config entry.
    /// </summary>
    public class GianSharkRankData
    {
        public int RankIndex = 0;
        public List<int> ItemsId = new List<int>();
        public List<int> ItemsNum = new List<int>();

        public GianSharkRankData(JsonData data)
        {
            RankIndex = int.Parse(data["rankIndex"].ToString());
            string rewardList = data["rewardList"].ToString();
            // The reward list has the form "id:count|id:count", so "5:10|7:2" gives ItemsId [5, 7]
            // and ItemsNum [10, 2].
            string[] rewards = rewardList.Split('|');
            for (int i = 0; i < rewards.Length; i++)
            {
                string[] rewardData = rewards[i].Split(':');
                // Pieces without a colon, such as an empty string, are skipped, which keeps the
                // two lists index-aligned.
                if (rewardData.Length > 1)
                {
                    ItemsId.Add(int.Parse(rewardData[0]));
                    ItemsNum.Add(int.Parse(rewardData[1]));
                }
            }
        }
    }
    public class GianSharkRankInfo
    {
        public int UserID = 0;
        public int AvatarID = 1;
        public int RankIndex = 1;
        public int VipLevel = 0;
        public string Nick = string.Empty;
        public long Score = 0;
        public List<int> RewardIds = new List<int>();
        public List<int> RewardNums = new List<int>();
        /// <summary>
        /// The defaults of 1 for AvatarID and RankIndex only remain if construction is bypassed,
        /// because every field is overwritten from the JSON here.
        /// </summary>
        public GianSharkRankInfo(JsonData data)
        {
            UserID = int.Parse(data["UserID"].ToString());
            AvatarID = int.Parse(data["AvatarID"].ToString());
            RankIndex = int.Parse(data["RankIndex"].ToString());
            VipLevel = int.Parse(data["VipLevel"].ToString());
            Nick = data["Nick"].ToString();
            Score = long.Parse(data["Score"].ToString());
            string rewardList = data["RewardList"].ToString();
            // RewardList uses the same "id:count|..." format and the same skip rule as
            // GianSharkRankData.
            string[] rewards = rewardList.Split('|');
            for (int i = 0; i < rewards.Length; i++)
            {
                string[] rewardData = rewards[i].Split(':');
                if (rewardData.Length > 1)
                {
                    RewardIds.Add(int.Parse(rewardData[0]));
                    RewardNums.Add(int.Parse(rewardData[1]));
                }
            }

        }
    }
}
