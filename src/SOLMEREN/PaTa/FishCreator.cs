/*
 * Spawns fish for the current PaTa level on a repeating timer. StartSendFish picks the interval
 * from the level. sendFish takes a fish type from the level's config or from a fixed fallback
 * list, picks one of that type's paths and hands a NewFishInfo to FishManager. EndSendFish stops
 * the timer and calls FishManager.Kuaidianpao.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.GameBuyu;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.Common;

namespace SOLMEREN.PaTa
{
    public class FishCreator : MonoBehaviour
    {
        public static FishCreator Instance = null;
        /// <summary>
        /// Increments on every spawn and is not reset between levels.
        /// </summary>
        private int fishId = 0;
        private List<int> pathIdList = new List<int>();

        /// <summary>
        /// Fallback types, chosen at random when the config returns -1 for the level.
        /// </summary>
        private List<int> randFishTypeList = new List<int>{
            100, 113, 114,
            101, 102, 115,
            103, 112, 107,
            208, 201, 106,
            200, 202, 203,
            204, 209, 104,
            105, 300, 301,
            302, 310, 311,
            308, 205, 304,
            305, 306, 303,
            207, 212, 307,
            309, 206, 500,
        };
		// Use this for initialization
		void Start()
        {
            Instance = gameObject.GetComponent<FishCreator>();
        
			// Tilts the parent of the PaTa root 75 degrees around x.
			GameObject.Find("UI Root/Resolution/PaTa").transform.parent.localEulerAngles = new Vector3(75f, 0, 0);
			FishPath.LoadPathData();
		}

        public void StartSendFish()
        {
            // Levels 15 to 20 spawn at long intervals (36, 36, 35, 180, 300 and 180 seconds) and
            // all others every 2 seconds; the delay of 0 spawns the first fish at once.
            if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 15) {
                // 第一个boss
                InvokeRepeating("sendFish", 0, 36);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 16) {
                InvokeRepeating("sendFish", 0, 36);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 17) {
                InvokeRepeating("sendFish", 0, 35);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 18) {
                InvokeRepeating("sendFish", 0, 180);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 19) {
                InvokeRepeating("sendFish", 0, 300);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 20) {
                InvokeRepeating("sendFish", 0, 180);
            }
            else {
                InvokeRepeating("sendFish", 0, 2);
            }
        }
        public void EndSendFish()
        {
            CancelInvoke("sendFish");
            // Any exception from Kuaidianpao is swallowed, so stopping the game carries on.
            try
            {   // BugTags: 1559  crash log 由这里造成  call stack:  SINGLETON INSTANCE CREATE
                Singleton<FishManager>.Instance.Kuaidianpao();
            }
            catch (System.Exception)
            {
                
            }
        }
        void sendFish()
        {
            int fishType = Singleton<PaTaConfigModel>.Instance.GetTaskFishId(Singleton<PaTaGameModel>.Instance.GetCurrLevel());
            if (fishType == -1)
            {
                var r = Random.Range(0, randFishTypeList.Count);
                fishType = randFishTypeList[r];
            }
            var confFish = Singleton<CfgModel>.Instance.GetCfgFish(fishType);
            // FishPath holds path ids separated by '|', e.g. "3|7|12" gives a random pick of 3, 7
            // or 12; int.Parse throws on a non-numeric part.
            var _patharr = confFish.FishPath.Split('|');
            pathIdList.Clear();
            foreach (var item in _patharr)
            {
                pathIdList.Add(int.Parse(item));
            }
            int randIndex = Random.Range(0, pathIdList.Count);
            int curPathId = pathIdList[randIndex];
            NewFishInfo newFish = new NewFishInfo() { FishId = this.fishId, FishType = fishType, RunTime = 0, PathId= curPathId};

            Singleton<FishManager>.Instance.CreateOne(newFish, "UI Root/Resolution/PaTa");

            this.fishId++;
        }
	}
}
