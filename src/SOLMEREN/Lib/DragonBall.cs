/*
 * Fires a registered callback once every id in its named group has been collected. AddConfig
 * registers a group of message ids with its callback, AddOne marks one id as collected across all
 * groups, and CallDragon runs each complete group's callback and then forgets that group.
 * Collecting and firing are separate steps, so nothing runs until CallDragon is called.
 */
namespace SOLMEREN.Lib
{
    using Msg;
    using System.Collections.Generic;

    public class DragonBall : Singleton<DragonBall>
    {
        private Dictionary<string, DragonBallTask> dragonTaskMap = new Dictionary<string, DragonBallTask>();
        private Dictionary<string, Dictionary<PCK, bool>> dragonBallGain = new Dictionary<string, Dictionary<PCK, bool>>();

        /// <summary>
        /// Reusing a name replaces its callback and resets every flag to false. Duplicate ids
        /// collapse into one entry, and an empty list makes the group complete at once.
        /// </summary>
        public void AddConfig(string dragonName, List<PCK> dragonBallIdList, DragonBallTask task)
        {
            this.dragonTaskMap[dragonName] = task;
            this.dragonBallGain[dragonName] = new Dictionary<PCK, bool>();
            for (int i = 0; i < dragonBallIdList.Count; i++)
            {
                this.dragonBallGain[dragonName][dragonBallIdList[i]] = false;
            }
        }

        /// <summary>
        /// Marks the id in every group that lists it. Ids that no group lists yet are dropped, so
        /// groups must be added before their ids arrive.
        /// </summary>
        public void AddOne(PCK ball)
        {
            foreach (string str in this.dragonBallGain.Keys)
            {
                if (this.dragonBallGain[str].ContainsKey(ball))
                {
                    this.dragonBallGain[str][ball] = true;
                }
            }
        }

        /// <summary>
        /// Returns false for unknown names, and true only when every flag is set.
        /// </summary>
        public bool CheckName(string dragonName)
        {
            if (!this.dragonBallGain.ContainsKey(dragonName))
            {
                return false;
            }
            foreach (bool flag in this.dragonBallGain[dragonName].Values)
            {
                if (!flag)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Callbacks run during the enumeration, so a callback that adds or removes a group makes
        /// it throw. Finished names are removed afterwards for the same reason, which makes each
        /// callback fire once.
        /// </summary>
        public void CallDragon()
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, Dictionary<PCK, bool>> pair in this.dragonBallGain)
            {
                if (this.CheckName(pair.Key))
                {
                    this.dragonTaskMap[pair.Key]();
                    list.Add(pair.Key);
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                this.dragonBallGain.Remove(list[i]);
                this.dragonTaskMap.Remove(list[i]);
            }
            list.Clear();
        }

        /// <summary>
        /// Trace: the first CallDragon fires nothing. After 100, 0x66 and 0x67 are added, the
        /// second fires only "aaaaa". After GetGameSvrCfgListReqId is added, the third fires
        /// "sssss".
        /// </summary>
        public static void callExample()
        {
            List<PCK> dragonBallIdList = new List<PCK>();
            dragonBallIdList.Add((PCK) 100);
            dragonBallIdList.Add((PCK) 0x66);
            dragonBallIdList.Add(PCK.GetGameSvrCfgListReqId);
            List<PCK> list2 = new List<PCK>();
            list2.Add((PCK) 100);
            list2.Add((PCK) 0x67);
            DragonBall.Instance.AddConfig("sssss", dragonBallIdList, delegate {
                YLog.Log(new object[] { "我集齐了100、102、2003， sssss 神龙出来啦 " });
            });
            DragonBall.Instance.AddConfig("aaaaa", list2, delegate {
                YLog.Log(new object[] { "我集齐了100、103、2003， aaaaa 神龙出来啦 " });
            });
            DragonBall.Instance.CallDragon();
            YLog.Log(new object[] { "-------------1------------------" });
            DragonBall.Instance.AddOne((PCK) 100);
            DragonBall.Instance.AddOne((PCK) 0x66);
            DragonBall.Instance.AddOne((PCK) 0x67);
            YLog.Log(new object[] { "-------------2------------------" });
            DragonBall.Instance.CallDragon();
            DragonBall.Instance.AddOne(PCK.GetGameSvrCfgListReqId);
            YLog.Log(new object[] { "-------------3------------------" });
            DragonBall.Instance.CallDragon();
        }

        public delegate void DragonBallTask();
    }
}
