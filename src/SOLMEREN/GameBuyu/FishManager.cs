/*
 * FishManager is the singleton registry of live fish. fishMap gives lookup by id, while
 * fishMapList keeps ids in creation order for freezing and for hit-testing positions. Each of
 * FishBase.g_fishQuYuMap's per-region dictionaries is cleared or pruned together with that list.
 * CreateOne adds a fish to both fishMap and fishMapList. RemoveFish and RemoveMapList each clear
 * only one side, so a removal calls both, as HideAllFish does. Screen queries test fish positions
 * against a fixed 1920×1080 rectangle, and collision requests are kept by bullet id.
 */
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using Msg;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class FishManager : Singleton<FishManager>
    {
        public Dictionary<int, FishBase> fishMap = new Dictionary<int, FishBase>();
        /// <summary>
        /// FreezeAllFishes and GetFishByPos index fishMap with these ids, so every id listed here
        /// must also be a key in fishMap or the indexer throws KeyNotFoundException.
        /// </summary>
        public List<int> fishMapList = new List<int>();//按顺序id记录
        public Dictionary<int, List<FishBase>> fishPool = new Dictionary<int, List<FishBase>>();

        public GameObject JiJiaShouFishPrefab;
        public GameObject JuLongChaoXueFishPrefab;

        private int i;

        public Dictionary<long, CollisionFishReq> CollisionFishDir = new Dictionary<long, CollisionFishReq>();


        /// <summary>
        /// 按子弹id记录碰撞请求
        /// </summary>
        /// <param name="fish"></param>
        public void AddCollisionFish(CollisionFishReq fish)
        {
            // Dictionary.Add throws if a request with the same bullet id is already stored;
            // ClearCollisionFishDir empties the store.
            CollisionFishDir.Add(fish.BulletId, fish);
        }

        public void ClearCollisionFishDir()
        {
            CollisionFishDir.Clear();
        }

        /// <summary>
        /// 添加鱼
        /// </summary>
        /// <param name="data">鱼数据</param>
        public void AddFish(FishBase data)
        {
            // Replaces any fish already stored under the id and leaves fishMapList untouched.
            fishMap[data.Data.id] = data;
        }

        /// <summary>
        /// 移除鱼
        /// </summary>
        /// <param name="id">鱼id</param>
        public void RemoveFish(int id)
        {
            // An unknown id is ignored; fishMapList and the region dictionaries are left as they
            // are.
            if (!fishMap.ContainsKey(id)) return;
            fishMap.Remove(id);
        }

        /// <summary>
        /// 鱼潮：屏幕内的鱼加速，屏幕外的鱼消失
        /// </summary>
        public void Kuaidianpao()
        {
            Rect camRect = new Rect(0, 0, 1920, 1080);
            List<FishBase> killList = new List<FishBase>();
            // Only fish whose IsRefreshByTide is 1 are affected. Those inside the screen rectangle
            // speed up, and the rest are collected to disappear.
            foreach (FishBase fish in fishMap.Values)
            {
                if (fish.Data.config.IsRefreshByTide == 1)
                {
                    if (fish != null && camRect.Contains(fish.GetFishPos()))
                    {
                        fish.MoreSpeed();
                    }
                    else
                    {
                        killList.Add(fish);
                    }
                }
            }

            // Disapear runs after the loop, so nothing it does happens while fishMap is being
            // enumerated.
            foreach (var fish in killList)
            {
                fish.Disapear();
            }
        }

        public List<int> getScreenFishs(int fishSkillId = 0)
        {
            Rect camRect = new Rect(0, 0, 1920, 1080);

            List<int> fishList = new List<int>();

            foreach (FishBase fish in fishMap.Values)
            {
                // A skill id of 0 selects every fish; any other id selects only fish whose
                // listSkill contains it.
                if (fishSkillId == 0 || (fish != null && fish.Data.listSkill.IndexOf(fishSkillId) >= 0))
                {
                    if (camRect.Contains(fish.GetFishPos()))
                    {
                        fishList.Add(fish.Data.id);
                    }
                }
            }

            return fishList;
        }

        public int GetSceneMaxFish()
        {
            int maxFishId = 0;
            int maxFishMultiple = 0;
            foreach (FishBase fish in fishMap.Values)
            {
                // The strict comparison keeps the first fish found when multiples tie. The result
                // is 0 if no fish on screen has a multiple above 0.
                if (fish != null && PositionUtil.InRange(fish.GetFishPos(),
                    new Rect(0,0,1920,1080)) && maxFishMultiple < fish.Data.fishMultiple)
                {
                    maxFishId = fish.Data.id;
                    maxFishMultiple = fish.Data.fishMultiple;
                }
            }
            return maxFishId;
        }

        public int GetSceneCanBombFish()
        {
            int canBombFishId = 0;

            List<FishBase> canbombFishArr = new List<FishBase>();
            
            foreach (FishBase fish in fishMap.Values)
                if (PositionUtil.InRange(fish.GetFishPos(), new Rect(0, 0, 1920, 1080))
                    && fish.Data.config.LockSign2 == 1)
                    canbombFishArr.Add(fish);

            if (canbombFishArr.Count > 0)
            {
                // The upper bound of the integer Random.Range is exclusive, so any index from 0 to
                // Count-1 can be picked. The method returns 0 when no on-screen fish has LockSign2
                // equal to 1.
                canBombFishId = canbombFishArr[UnityEngine.Random.Range(0, canbombFishArr.Count)].Data.id;
            }

            return canBombFishId;
        }

        public bool checkFishInScreen(int fishId)
        {
            bool isInside = false;
            // Ids of 0 or below, ids not in fishMap, and fish outside the screen all give false.
            if (fishId > 0 && fishMap.ContainsKey(fishId) && GetFish(fishId) != null && PositionUtil.InRange(GetFish(fishId).GetFishPos(),
                    new Rect(0, 0, 1920, 1080)))
            {
                isInside = true;
            }

            return isInside;
        }

        /// <summary>
        /// 冰冻/解冻
        /// </summary>
        /// <param name="isFreeze">是否冰冻</param>
        public void FreezeAllFishes(bool isFreeze)
        {
            // str only collects the affected ids for the log line.
            string str = string.Empty;
            if (isFreeze)
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]];
                    if (fish != null)
                    {
                        str += fish.Data.id + "; ";
                        fish.FreezeSelf();
                    }
                }
                YLog.Log("冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼 " + str);
            }
            else
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]];
                    if (fish != null)
                    {
                        fish.UnfreezeSelf();
                        str += fish.Data.id + "; ";
                    }
                }
                DebugLog.Info("解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼 " + str);
            }
        }

        /// <summary>
        /// 获取鱼通过点位置
        /// </summary>
        /// <param name="pos">点位置</param>
        /// <returns>鱼数据</returns>
        public FishBase GetFishByPos(Vector3 pos)
        {
            //检查点与包围盒
            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]];
                FishBase data = fish;
                if (data != null && CalcUtil.ComputeCollision(data.getFishPosX(), data.getFishPosY(), data.getFishWidth(),
                    data.getFishHeight(), data.getFishRotation(), pos.x, pos.y, 10))
                {
                    return data;
                }
            }
            float minDis = 80 * 80;
            FishBase returnFishData = null;
            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]];
                FishBase data = fish;
                if (data == null) continue;
                float distance = (data.GetFishPos().x - pos.x) * (data.GetFishPos().x - pos.x) + (data.GetFishPos().y - pos.y) * (data.GetFishPos().y - pos.y);
                if (distance < minDis)
                {
                    minDis = distance;
                    returnFishData = data;
                }
            }
            if (returnFishData != null)
            {
                return returnFishData;
            }
            return null;
        }

        /// <summary>
        /// 通过id获取鱼
        /// </summary>
        /// <param name="id">鱼id</param>
        /// <returns>鱼</returns>
        public FishBase GetFish(int id)
        {
            // The id -1 is never looked up and always gives null.
            if (id != -1 && fishMap.ContainsKey(id))
            {
                return fishMap[id];
            }
            return null;
        }

        public void ClearFishMapList()
        {

            // fishMap itself is not touched here; ClearAll clears it separately.
            fishMapList.Clear();

            for (int i = 0; i < FishBase.g_fishQuYuMap.Length; i++)
            {
                FishBase.g_fishQuYuMap[i].Clear();
            }
        }

        public void AddFishMapList(int id)
        {
            // Duplicate ids are not checked for here; CreateOne prevents them by testing fishMap
            // first.
            fishMapList.Add(id);
        }

        /// <summary>
        /// MapList中存在指定的ID
        /// </summary>
        /// <param name="id">鱼id</param>
        public bool ExistIDFishMapList(int id)
        {
            bool flag = false;
            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        /// <summary>
        /// 从MapList中移除指定的ID
        /// </summary>
        /// <param name="id">鱼id</param>
        public void RemoveMapList(int id)
        {
            // Only the first matching occurrence is removed.
            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    fishMapList.RemoveAt(i);
                    break;
                }

            }
            // The id is also dropped from every region dictionary in FishBase.g_fishQuYuMap.
            for (int i = 0; i < FishBase.g_fishQuYuMap.Length; i++)
            {
                if (FishBase.g_fishQuYuMap[i].ContainsKey(id))
                    FishBase.g_fishQuYuMap[i].Remove(id);
            }
        }

        /// <summary>
        /// 清除全部（包括死的）
        /// </summary>
        public void ClearAll()
        {
            // Reading each fish's gameObject is wrapped so that an error is logged instead of
            // stopping the sweep. The gathered objects are then destroyed, and the pool, the map,
            // the order list and the region dictionaries are all emptied.
            List<GameObject> obj = new List<GameObject>();
            foreach (FishBase fish in fishMap.Values)
            {
                try
                {
                    if (fish != null)
                    {
                        obj.Add(fish.gameObject);
                    }
                }
                catch (Exception e)
                {
                    YLog.Error("  e " + e.Message);
                }
            }
            for (int i = 0; i < obj.Count; i++)
            {
                if (obj[i] != null)
                {
                    UnityEngine.Object.Destroy(obj[i].gameObject);
                }
            }

            obj.Clear();
            fishPool.Clear();
            fishMap.Clear();

            ClearFishMapList();
        }

        /// <summary>
        /// 隐藏所有鱼
        /// </summary>
        public void HideAllFish()
        {
            List<FishBase> aliveFishObj = new List<FishBase>();
            foreach (FishBase fish in fishMap.Values)
            {
                if (fish != null)
                {
                    aliveFishObj.Add(fish);
                }
            }
            for (int i = 0; i < aliveFishObj.Count; i++)
            {
                // Fish marked as leaving are unregistered from both the map and the list. Their
                // LeanTween is cancelled and they are returned to the pool, while every other fish
                // runs its Disapear animation.
                if (aliveFishObj[i].Data.isLeave)
                {
                    RemoveFish(aliveFishObj[i].Data.id);
                    RemoveMapList(aliveFishObj[i].Data.id);
                    if (aliveFishObj[i].leanTweenDescr != null)
                    {
                        LeanTween.cancel(aliveFishObj[i].gameObject);
                        aliveFishObj[i].leanTweenDescr = null;
                    }
                    aliveFishObj[i].GoToPool();
                }
                else
                {
                    aliveFishObj[i].Disapear();
                }
            }
        }

        /// <summary>
        /// 是否包含某种类型鱼
        /// </summary>
        /// <param name="type">鱼类型</param>
        /// <returns>是否包含</returns>
        public bool ContainsFishType(FishType type)
        {
            foreach (FishBase fish in fishMap.Values)
            {
                if (fish != null && fish.Data.type == (int)type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 创建一条鱼
        /// </summary>
        public void CreateOne(NewFishInfo fishInfo, string root = "UI Root/Resolution")
        {
            // Spawn data with id -1 or an id already in fishMap is ignored, so a repeated spawn
            // message creates no second fish.
            if (fishInfo.FishId != -1 && !fishMap.ContainsKey(fishInfo.FishId))
            {
                FishBase newFish = FishBase.Create(fishInfo, root);
                SingletonMonoBehaviour<SOLMEREN.NewPaTa.SkillController>.Instance.RemoveFishSkillFX(newFish);
                // This is Unity's bool check, which is false when FishBase.Create gave no usable
                // object.
                if (newFish)
                {
                    fishMap[fishInfo.FishId] = newFish;
                    AddFishMapList(fishInfo.FishId);
                    if (GetFish(fishInfo.FishId) != null && GetFish(fishInfo.FishId).Data.config.IsBoss == 1)
                    {
                        // In the NewPaTa mode with a shield value, the boss shows its shield
                        // effect and hides the burst effect. A shield HP bar is then registered
                        // under the fish id. Dictionary.Add throws if that id already has a bar.
                        if (Game.GetOne().IsPlayNewPaTa() && fishInfo.NewPataBossShiled > 0)
                        {
                            newFish.IsBossHD = true;
                            if (newFish.BossHD)
                            {
                                newFish.BossHD.transform.Find("hudun_effect_r").gameObject.SetActive(true);
                                newFish.BossHD.transform.Find("baozha").gameObject.SetActive(false);
                                NewPaTa.BossHD_Hp.BossHdDic.Add(fishInfo.FishId, NewPaTa.BossHD_Hp.Show(fishInfo.FishId, fishInfo.NewPataBossShiled));
                            }
                        }

                        // The boss arrival banner is shown for every boss, with or without a
                        // shield.
                        BossLaiXi.Show((FishType)fishInfo.FishType, false);
                    }

                    // 金猪 生成了
                    if (newFish.Data.type == 336)
                    {
                        SOLMEREN.Activity.JinZhuJiangFuModel model = SOLMEREN.Activity.JinZhuJiangFuModel.GetOne(SOLMEREN.Activity.JinZhuJiangFuModel.ID);
                        if (model != null)
                        {
                            model.Send(true);
                        }
                        else
                        {
                            Debug.LogError("-------------------没有找到金猪Model----------------");
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 客户端死亡鱼
        /// </summary>
        /// <param name="rcf"></param>
        public void clientDead(ReportCatchFish rcf)
        {
            FishBase fish = Singleton<FishManager>.Instance.GetFish(rcf.FishId);
            if (fish != null)
            {
                // The report is marked as a real death before it is handed to FishDead; an id with
                // no fish does nothing.
                rcf.RealDie = 1;
                fish.FishDead(rcf);
            }           
        }
    }
}
