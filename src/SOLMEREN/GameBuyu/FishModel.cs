/*
 * Builds each table fish from the server's NewFishInfo: SetData copies the message, looks up the
 * fish's Cfg_Fish row and takes its path from FishPath, whose static map LoadPathData must fill
 * first or every path comes back empty. Each path point carries a heading in degrees toward the
 * next point. The query methods only read the config row, so they need SetData to have run.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN.Common;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    /// <summary>Where a fish's prefab comes from (Cfg_Fish.FishLoadType).</summary>
    public enum FishLoadType
    {
        NORMAL = 0,
        JULONGCHAOXUE = 1,
        JIJIASHOU = 2,
        NEWPATA = 3,
        BAIGUIYEXING = 4
    }

    /// <summary>Fish skill ids (Cfg_Fish.SkillId).</summary>
    public class SkillType
    {
        public const int ZhuanPanYu = 1;
        public const int YiWangDaJin = 2;
    }

    /// <summary>
    /// One fish on the table: what the server reported (id, type, path, timing), its config row,
    /// the path built from it, and its freeze and death state.
    /// </summary>
    public class FishModel
    {
        public int id;
        public int type;
        public Cfg_Fish config;
        public int RunTime;
        /// <summary>Server tick at which the fish started on its path.</summary>
        public long sendTime;
        /// <summary>Seconds before the fish starts moving.</summary>
        public float delay;
        public int layer;
        public int fishLoadType;
        public int fishMultiple;
        public int width;
        public int height;
        public bool isLeave;
        public float deadAnimateTime;
        public List<int> listSkill = new List<int>();
        public List<FishPathPoint> pathPoint = new List<FishPathPoint>();
        public Vector3 offset = Vector3.zero;
        public List<Vector3> pathPos_offset = new List<Vector3>();
        public List<float> rotationList = new List<float>();

        public bool freezeState;
        public long freezeStart;
        public long freezeDelay;
        public float DeadDelay;
        public ReportCatchFish DeadInfo;
        public Vector3 lastDeadPos;
        public bool isDanTouDead;
        public long dantouDeadGold;
        public int dantouMulti;
        public bool isDianManDead;
        public bool isZhaDanDead;

        public void SetData(NewFishInfo info)
        {
            id = info.FishId;
            type = info.FishType;
            RunTime = info.RunTime;
            // Delay is divided by 1000 to give seconds: 2500 becomes 2.5.
            delay = info.Delay / 1000f;
            // Backdates the start by the time already run: each RunTime unit is 10,000 ticks, so
            // RunTime 1500 moves sendTime back 15,000,000 ticks, which is 1.5 s if the server tick
            // counts 100 ns.
            sendTime = ServerTime.GetOne().GetServerTimeTick() - info.RunTime * 10000L;
            config = CfgModel.Instance.GetCfgFish(type);
            // getPath returns the list stored in PathMap itself, so every fish on the same path
            // shares one list; an unknown path id gives a fresh empty list.
            pathPoint = FishPath.getPath(info.PathId);
            layer = config.FishLayer;
            fishLoadType = config.FishLoadType;
            width = config.FishWidth;
            height = config.FishHeight;
            isLeave = config.IsLeave == 1;
            // The dead animation length in seconds at 30 frames per second: 45 frames gives 1.5 s.
            deadAnimateTime = config.FishDeadFrame / 30f;
            fishMultiple = FirstNumber(config.FishMultiple);
            // A null SkillHit counts as empty; each '|'-separated entry that parses as an int is
            // added, and the rest, such as the one empty entry from an empty string, are dropped.
            foreach (string s in (config.SkillHit ?? string.Empty).Split('|'))
            {
                int skill;
                if (int.TryParse(s, out skill))
                {
                    listSkill.Add(skill);
                }
            }
        }

        /// <summary>
        /// Reads the digits at the start of the text and stops at the first other character:
        /// "30-80" gives 30, while "x5", an empty text or null give 0.
        /// </summary>
        private static int FirstNumber(string text)
        {
            int n = 0;
            foreach (char c in text ?? string.Empty)
            {
                if (c < '0' || c > '9') break;
                n = n * 10 + (c - '0');
            }
            return n;
        }

        public string GetFishPrefabName()
        {
            return config.FishPrefabName;
        }

        public string GetFishSound()
        {
            return config.DeadSound;
        }

        public string GetName()
        {
            return config.FishName;
        }

        public bool isGoldFish()
        {
            return type == (int)FishType.Fish_HuangJinSha;
        }

        public bool isDianMan()
        {
            return type == (int)FishType.Fish_DianMan;
        }

        public bool isYiWangDaJin()
        {
            return config.SkillId == SkillType.YiWangDaJin;
        }

        public bool isFaDaCai()
        {
            return config.ISFaDaCaiLe == 1;
        }

        public bool isSolideAngle()
        {
            return config.IsSolideAngle == 1;
        }

        public bool isShake()
        {
            return config.IsBoss == 1;
        }

        /// <summary>Fish with a turntable show the score panel: the big one (1) for bosses, else the small one (0).</summary>
        public bool isShowScorePanel()
        {
            return config.MaxTurntable > 0;
        }

        public int getScorePanelLevel()
        {
            return config.IsBoss == 1 ? 1 : 0;
        }
    }

    /// <summary>Fish paths by id, read once from "Buyu/fishPathData/newpath/&lt;id&gt;" (x,y,z per line).</summary>
    public class FishPath
    {
        /// <summary>
        /// Filled by LoadPathData and read by getPath; getPath hands out these lists without
        /// copying them.
        /// </summary>
        public static Dictionary<int, List<FishPathPoint>> PathMap = new Dictionary<int, List<FishPathPoint>>();

        public static List<FishPathPoint> getPath(int pathId)
        {
            List<FishPathPoint> path;
            return PathMap.TryGetValue(pathId, out path) ? path : new List<FishPathPoint>();
        }

        /// <summary>Each point faces the next one (degrees); the last keeps the previous angle.</summary>
        public static void LoadPathData()
        {
            // Once any path is loaded, later calls return at once; if no asset was found the map
            // stays empty and the next call scans again.
            if (PathMap.Count > 0)
            {
                return;
            }
            // Ids 0 to 1999 are tried and missing ones skipped, so the ids in the map can have
            // gaps.
            for (int pathId = 0; pathId < 2000; pathId++)
            {
                TextAsset asset = Resources.Load("Buyu/fishPathData/newpath/" + pathId) as TextAsset;
                if (asset == null)
                {
                    continue;
                }
                List<FishPathPoint> points = new List<FishPathPoint>();
                foreach (string raw in asset.text.Split('\n'))
                {
                    // Trim drops a trailing carriage return, and lines with fewer than three comma
                    // fields, such as blank lines, are skipped; InvariantCulture below makes '.'
                    // the decimal point on any locale, and a field that is not a number makes
                    // float.Parse throw.
                    string[] v = raw.Trim().Split(',');
                    if (v.Length < 3) continue;
                    points.Add(new FishPathPoint { pos = new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture)) });
                }
                for (int i = 0; i < points.Count; i++)
                {
                    FishPathPoint p = points[i];
                    // Atan2(dy, dx) in degrees: from (0,0) to (1,1) gives 45. The last point
                    // reuses the rotation set on the previous pass of this forward loop, and a
                    // one-point path gets 0.
                    p.rotation = i + 1 < points.Count
                        ? (float)(System.Math.Atan2(points[i + 1].pos.y - p.pos.y, points[i + 1].pos.x - p.pos.x) * 180 / System.Math.PI)
                        : (i > 0 ? points[i - 1].rotation : 0f);
                    points[i] = p;
                }
                PathMap[pathId] = points;
            }
        }
    }
}
