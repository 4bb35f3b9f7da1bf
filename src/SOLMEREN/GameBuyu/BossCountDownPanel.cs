/*
 * Shows a countdown to the boss leaving, using a tick deadline compared with DateTime.Now on each
 * frame. When the time runs out, it hides itself. If a JuLong game has a boss, it also makes the
 * boss disappear and clears the boss and BossId in BuyuSceneModel. Awake stores the object in
 * static fields for GetOne and Instance, and subscribes to AllFishDead. When one of the listed
 * fish types dies, the countdown stops early. OnDestroy removes that subscription.
 */
using System;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class BossCountDownPanel : MonoBehaviour
    {
        public static BossCountDownPanel Instance;
        /// <summary>
        /// Holds the most recently awakened panel object. GetOne reads its component from here.
        /// </summary>
        private static GameObject currObject;

        //结束倒计时时间标、
        public long endTimeTick;
        public UILabel labelRemainTime;
        public UILabel bossName;

        private float timeInterval;

        private void Awake()
        {
            currObject = gameObject;
            InitExtendEventListener();

            // Instance is this same component, fetched through the stored object.
            Instance = currObject.GetComponent<BossCountDownPanel>();
        }

        private void OnEnable()
        {
            timeInterval = 0;
        }


        public static BossCountDownPanel GetOne()
        {
            return currObject.GetComponent<BossCountDownPanel>();
        }

        public void SetEndTime(int lastTimeSec)
        {
            // A value of zero clears the deadline and hides the panel, so Update stops counting.
            if (lastTimeSec == 0)
            {
                endTimeTick = 0;
                gameObject.SetActive(false);
                return;
            }

            // The argument is treated as milliseconds because of the division by 1000. For
            // example, 90000 gives 900,000,000 ticks, which is 90 seconds. The multiplication is
            // done in long, so large values don't overflow int.
            endTimeTick = DateTime.Now.Ticks + lastTimeSec * TimeSpan.TicksPerSecond / 1000;
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (endTimeTick != 0)
            {
                // Integer division truncates toward zero. With 0.9 seconds left the value is
                // already 0, so the panel hides once less than a whole second remains.
                var remainSec = (int)((endTimeTick - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                GalveDor.TextAddFunc.SetText(labelRemainTime, TimeUtil.seconds2FormatStr(remainSec));
                if (remainSec <= 0)
                {
                    endTimeTick = 0;
                    gameObject.SetActive(false);

                    if (Game.GetOne().isPlayingJuLong() && Singleton<BuyuSceneModel>.Instance.Boss != null)
                    {
                        Singleton<BuyuSceneModel>.Instance.Boss.BossDisappear();
                        Singleton<BuyuSceneModel>.Instance.Boss = null;
                        Singleton<BuyuSceneModel>.Instance.BossId = 0;
                    }
                }
            }


            if (timeInterval >= 5.0f)
            {
                timeInterval = 0.0f;
            }
            else
            {
                timeInterval += Time.deltaTime;
            }
        }

        public void SetBossName(string name)
        {
            GalveDor.TextAddFunc.SetText(bossName, name);
        }

        /// <summary>
        /// Removes the listener that Awake added, so a destroyed panel stops getting fish death
        /// events.
        /// </summary>
        private void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.AllFishDead, FishDeadEvent);
        }

        private void InitExtendEventListener()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.AllFishDead, FishDeadEvent);
        }

        private void FishDeadEvent(object o)
        {
            // The dead fish is looked up again by the id from the FishModel payload. Its type is
            // compared against eight boss types, and any match ends the countdown at once.
            if (FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 404 || FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 502 ||
                FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 503 || FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 407 || FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 408 ||
                FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 403|| FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 411|| FishManager.Instance.GetFish(((FishModel)o).id).Data.type == 412)
            {
                if (gameObject != null)
                {
                    SetEndTime(0);
                }
            }
        }
    }
}
