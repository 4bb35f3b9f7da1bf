/*
 * Spawns fish into the PaTa UI root on a timer. StartSendFish schedules sendFish with a repeat
 * interval chosen by the current level, and EndSendFish cancels it. Each sendFish call asks the
 * config model for the level's task fish type and falls back to a random entry of randFishTypeList
 * when that returns -1. It then picks a random path id from fishPathIdMap for that type and hands
 * the resolved path to FishBase.Create. Start publishes the static Instance and loads the path
 * data that FishPath.getPath reads, and fishId is a running counter that rises by one per spawned
 * fish.
 */
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.PaTa.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.PaTa.View
{
    /// <summary>
    /// Holds the spawn lookup tables and a per-component id counter; each Start overwrites the
    /// static Instance, so a second FishCreator would take over Instance while keeping its own
    /// separate counter.
    /// </summary>
    public class FishCreator : MonoBehaviour
    {
        /// <summary>
        /// Builds the lookup tables when the engine constructs the component, so they exist before
        /// Start or any scheduled sendFish call reads them.
        /// </summary>
        public FishCreator()
        {
            // Starts empty; sendFish replaces it with a list taken from fishPathIdMap on every
            // spawn.
            pathIdList = new List<int>();
            // Maps a fish type id to the path ids that type may travel along, and sendFish picks
            // one entry uniformly with Random.Range. Several types share identical lists, for
            // example types 0, 1 and 2 all use 101 to 106. A key missing from this table makes the
            // indexer in sendFish throw KeyNotFoundException, so every id GetTaskFishId returns
            // other than -1 must appear here. Each list must be non-empty, because Random.Range(0,
            // 0) returns 0 and indexing an empty list would throw.
            fishPathIdMap = new Dictionary<int, List<int>>
        {
            {
                0,
                new List<int>
                {
                    101,
                    102,
                    103,
                    104,
                    105,
                    106
                }
            },
            {
                1,
                new List<int>
                {
                    101,
                    102,
                    103,
                    104,
                    105,
                    106
                }
            },
            {
                2,
                new List<int>
                {
                    101,
                    102,
                    103,
                    104,
                    105,
                    106
                }
            },
            {
                3,
                new List<int>
                {
                    121,
                    122,
                    123,
                    124,
                    125,
                    126,
                    127,
                    128
                }
            },
            {
                4,
                new List<int>
                {
                    121,
                    122,
                    123,
                    124,
                    125,
                    126,
                    127,
                    128
                }
            },
            {
                5,
                new List<int>
                {
                    111,
                    112,
                    113,
                    114
                }
            },
            {
                6,
                new List<int>
                {
                    121,
                    122,
                    123,
                    124,
                    125,
                    126,
                    127,
                    128
                }
            },
            {
                7,
                new List<int>
                {
                    111,
                    112,
                    113,
                    114
                }
            },
            {
                8,
                new List<int>
                {
                    111,
                    112,
                    113,
                    114
                }
            },
            {
                100,
                new List<int>
                {
                    221,
                    223,
                    205
                }
            },
            {
                101,
                new List<int>
                {
                    222,
                    224,
                    208
                }
            },
            {
                102,
                new List<int>
                {
                    201,
                    203,
                    206
                }
            },
            {
                103,
                new List<int>
                {
                    231,
                    233,
                    207
                }
            },
            {
                104,
                new List<int>
                {
                    121,
                    122,
                    123,
                    124,
                    125,
                    126,
                    127,
                    128
                }
            },
            {
                105,
                new List<int>
                {
                    111,
                    112,
                    113,
                    114
                }
            },
            {
                106,
                new List<int>
                {
                    212,
                    214,
                    215,
                    216
                }
            },
            {
                107,
                new List<int>
                {
                    211,
                    212,
                    213,
                    214
                }
            },
            {
                108,
                new List<int>
                {
                    211,
                    213,
                    214,
                    216
                }
            },
            {
                109,
                new List<int>
                {
                    213,
                    214,
                    215,
                    216
                }
            },
            {
                200,
                new List<int>
                {
                    311,
                    314,
                    333,
                    334,
                    321,
                    323
                }
            },
            {
                201,
                new List<int>
                {
                    312,
                    313,
                    322,
                    324,
                    326,
                    328,
                    335,
                    336
                }
            },
            {
                202,
                new List<int>
                {
                    311,
                    314,
                    321,
                    323,
                    325,
                    327,
                    335,
                    336
                }
            },
            {
                203,
                new List<int>
                {
                    301,
                    302,
                    303,
                    304,
                    311,
                    314,
                    317,
                    318
                }
            },
            {
                204,
                new List<int>
                {
                    1801,
                    1802,
                    1805,
                    1806
                }
            },
            {
                205,
                new List<int>
                {
                    301,
                    302,
                    303,
                    304,
                    305,
                    307,
                    341,
                    342
                }
            },
            {
                206,
                new List<int>
                {
                    301,
                    302,
                    303,
                    304,
                    305,
                    306,
                    307,
                    308
                }
            },
            {
                207,
                new List<int>
                {
                    1601,
                    1602,
                    1603,
                    1604,
                    1605,
                    1606,
                    1607,
                    1608
                }
            },
            {
                208,
                new List<int>
                {
                    1501,
                    1502,
                    1503,
                    1504,
                    1505,
                    1506,
                    1507,
                    1508
                }
            },
            {
                209,
                new List<int>
                {
                    301,
                    302,
                    303,
                    304,
                    305,
                    306,
                    307,
                    308
                }
            },
            {
                210,
                new List<int>
                {
                    1801,
                    1802,
                    1805,
                    1806
                }
            },
            {
                211,
                new List<int>
                {
                    1801,
                    1802,
                    1805,
                    1806
                }
            },
            {
                212,
                new List<int>
                {
                    1801,
                    1802,
                    1805,
                    1806
                }
            },
            {
                213,
                new List<int>
                {
                    1601,
                    1602,
                    1603,
                    1604,
                    1605,
                    1606,
                    1607,
                    1608
                }
            },
            {
                214,
                new List<int>
                {
                    1501,
                    1502,
                    1503,
                    1504,
                    1505,
                    1506,
                    1507,
                    1508
                }
            },
            {
                215,
                new List<int>
                {
                    1707,
                    1708
                }
            },
            {
                300,
                new List<int>
                {
                    601,
                    602,
                    603,
                    604
                }
            },
            {
                301,
                new List<int>
                {
                    601
                }
            },
            {
                302,
                new List<int>
                {
                    601
                }
            },
            {
                303,
                new List<int>
                {
                    601
                }
            },
            {
                304,
                new List<int>
                {
                    601
                }
            },
            {
                401,
                new List<int>
                {
                    401,
                    402
                }
            },
            {
                402,
                new List<int>
                {
                    1501,
                    1502,
                    1503,
                    1504,
                    1505,
                    1506,
                    1507,
                    1508
                }
            },
            {
                403,
                new List<int>
                {
                    401,
                    402
                }
            },
            {
                404,
                new List<int>
                {
                    404
                }
            },
            {
                405,
                new List<int>
                {
                    405
                }
            },
            {
                450,
                new List<int>
                {
                    450
                }
            },
            {
                451,
                new List<int>
                {
                    451,
                    452,
                    453,
                    454,
                    455,
                    456,
                    457,
                    458,
                    459,
                    460,
                    461,
                    462
                }
            },
            {
                452,
                new List<int>
                {
                    451,
                    452,
                    453,
                    454,
                    455,
                    456,
                    457,
                    458,
                    459,
                    460,
                    461,
                    462
                }
            },
            {
                500,
                new List<int>
                {
                    1707,
                    1708
                }
            },
            {
                600,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                601,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                602,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                603,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                604,
                new List<int>
                {
                    1801,
                    1802,
                    1805,
                    1806
                }
            },
            {
                605,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                606,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                607,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                608,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                609,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                610,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                611,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            },
            {
                612,
                new List<int>
                {
                    701,
                    702,
                    703,
                    704,
                    705,
                    706,
                    707,
                    708
                }
            }
        };
            // Fallback pool used when the level has no task fish. It holds 36 type ids, and each
            // one is a key of fishPathIdMap, so the random choice always resolves to a path list.
            // Types keyed 301 to 304, 401 to 452, 500 and 600 to 612 are reachable only through
            // GetTaskFishId.
            randFishTypeList = new List<int>
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            100,
            101,
            102,
            103,
            104,
            105,
            106,
            107,
            108,
            109,
            200,
            201,
            202,
            203,
            204,
            205,
            206,
            207,
            208,
            209,
            210,
            211,
            212,
            213,
            214,
            215,
            300
        };
        }

        /// <summary>
        /// Runs once before the first frame this component is enabled, and sets up state that the
        /// spawn methods rely on.
        /// </summary>
        private void Start()
        {
            // Publishes this component as the static Instance; until Start runs, Instance stays
            // null.
            Instance = base.gameObject.GetComponent<FishCreator>();
            // Tilts the parent of the PaTa node to 75 degrees around X. GameObject.Find returns
            // null when that path is absent, and the chained transform access would then throw, so
            // the scene must contain UI Root/Resolution/PaTa.
            GameObject.Find("UI Root/Resolution/PaTa").transform.parent.localEulerAngles = new Vector3(75f, 0f, 0f);
            // Loads the path data that FishPath.getPath reads in sendFish, so spawning depends on
            // this call having run.
            FishPath.LoadPathData();
        }

        /// <summary>
        /// Starts repeating sendFish with no initial delay, so one fish appears at once and then
        /// one more per interval. Levels 15 to 20 use 36, 36, 35, 180, 300 and 180 seconds, and
        /// every other level uses 2 seconds; level 18, for example, spawns at 0 s, 180 s and 360 s.
        /// Each call adds another repeating invoke, so calling this twice without EndSendFish runs
        /// two spawn schedules side by side until the cancel.
        /// </summary>
        public void StartSendFish()
        {
            // The level is read only at call time; a later level change leaves the interval as it
            // is until StartSendFish runs again.
            if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 15)
            {
                base.InvokeRepeating("sendFish", 0f, 36f);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 16)
            {
                base.InvokeRepeating("sendFish", 0f, 36f);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 17)
            {
                base.InvokeRepeating("sendFish", 0f, 35f);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 18)
            {
                base.InvokeRepeating("sendFish", 0f, 180f);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 19)
            {
                base.InvokeRepeating("sendFish", 0f, 300f);
            }
            else if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() == 20)
            {
                base.InvokeRepeating("sendFish", 0f, 180f);
            }
            else
            {
                // Covers every level outside 15 to 20, including any level below 15.
                base.InvokeRepeating("sendFish", 0f, 2f);
            }
        }

        /// <summary>
        /// Stops spawning, then calls FishBase.Kuaidianpao.
        /// </summary>
        public void EndSendFish()
        {
            // CancelInvoke by method name removes every pending sendFish invoke on this component,
            // including duplicates stacked by repeated StartSendFish calls.
            base.CancelInvoke("sendFish");
            // Any exception from Kuaidianpao is swallowed, so the cancellation above always stands
            // and callers see no error from this step.
            try
            {
                FishBase.Kuaidianpao();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Spawns exactly one fish. It is reached only through InvokeRepeating by name, so renaming
        /// it means changing the strings in StartSendFish and EndSendFish too.
        /// </summary>
        private void sendFish()
        {
            // A return of -1 means the level defines no task fish; any other value is used
            // directly as a key into fishPathIdMap.
            int taskFishId = Singleton<PaTaConfigModel>.Instance.GetTaskFishId(Singleton<PaTaGameModel>.Instance.GetCurrLevel());
            if (taskFishId == -1)
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to 35 across the 36 entries and never overruns the list.
                int index = UnityEngine.Random.Range(0, this.randFishTypeList.Count);
                taskFishId = this.randFishTypeList[index];
            }
            // num stays 0, so the value passed to Create is just the current tick count.
            long num = 0L;
            // The field now refers to the map's own list object rather than a copy, so any change
            // made through pathIdList would alter the table for later spawns.
            this.pathIdList = this.fishPathIdMap[taskFishId];
            // Example: type 5 maps to {111, 112, 113, 114}; Range(0, 4) yields 0 to 3, so id is
            // one of those four with equal chance.
            int index2 = UnityEngine.Random.Range(0, this.pathIdList.Count);
            int id = this.pathIdList[index2];
            // Resolves the chosen id to its point list, using the data loaded in Start.
            List<FishPathPoint> path = FishPath.getPath(id);
            // Despite its name this vector is (10, 10, 10), and it is passed to Create unchanged
            // on every spawn.
            Vector3 zero = new Vector3(10f, 10f, 10f);
            float shakeTime = 0.5f;
            // Creates the fish under the PaTa UI node, with the current counter as its id and
            // DateTime.Now.Ticks as the third argument. The 0.5 shakeTime and the trailing zeros
            // are the same for every fish.
            FishBase.Create(this.fishId, taskFishId, System.DateTime.Now.Ticks + num, path, zero, shakeTime, 0, 0, 0, "UI Root/Resolution/PaTa");
            // The counter moves on only after Create returns, so if Create throws, the next spawn
            // reuses the same id. It starts at 0 and is never reset, so ids keep rising for the
            // life of the component.
            this.fishId++;
        }

        /// <summary>
        /// Assigned in Start; null before that.
        /// </summary>
        public static FishCreator Instance = null;

        /// <summary>
        /// Holds the path list from the most recent spawn; nothing else reads it between calls.
        /// </summary>
        private List<int> pathIdList;

        /// <summary>
        /// Filled once in the constructor and only read afterwards.
        /// </summary>
        private Dictionary<int, List<int>> fishPathIdMap;

        private List<int> randFishTypeList;

        /// <summary>
        /// Next id passed to FishBase.Create; defaults to 0.
        /// </summary>
        private int fishId;
    }
}
