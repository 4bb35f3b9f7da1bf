/*
 * Holds the slot state shared by LaBaController, Reel and SymbolHolder, along with timing and
 * layout constants. Those classes write the same values as literals, so changing a constant here
 * alone changes none of their timing.
 */
namespace SOLMEREN.LaBa
{
    using SOLMEREN.Lib;
    using DG.Tweening;
    using Lib;
    using System.Collections.Generic;
    using UnityEngine;

    public class LaBaModel : Singleton<LaBaModel>
    {
        public EventDelegate.Callback StopDelegate;
        public const float reelMaxSpeed = 3000f;
        public const float autoStopTime_slow = 0.7f;
        public const float autoStopTime_quick = 0.4f;
        public const float spinStartDelay = 0f;
        public const float spinStopDelay = 0.3f;
        public const float reelAccelerateTime_slow = 0.2f;
        public const float reelAccelerateTime_quick = 0.1f;
        public const float reelLastStopTime = 0.2f;
        public const Ease reelAccelerateEase = Ease.InSine;
        public const Ease decelerateEase = Ease.Linear;
        public const Ease lastStopEase = Ease.OutBack;
        public const float magrinBottomRow = 60f;
        public int reelsCount;
        /// <summary>
        /// Default row height; StartPlay overwrites it with the UIGrid cell height.
        /// </summary>
        public float YSpacing = 200f;
        /// <summary>
        /// Three slots, indexed by Reel.curIndex through SetWinTfs; an id of 3 or more throws.
        /// </summary>
        public Transform[] WinTfs = new Transform[3];
        public GameObject[] CloneFxs = new GameObject[3];
        public const float AutoIntervalTime = 0.3f;
        public const float AutoIntervalTimeWhenWin = 1.8f;
        public bool IsNeedWait;

        public State state { get; set; }

        public bool IsRounding { get; set; }

        public bool IsAuto { get; set; }

        public List<int> LaBaBetRep { get; set; }

        /// <summary>
        /// Stores the holder that landed on the result row for a reel, then posts an event with the
        /// reel index as payload.
        /// </summary>
        public void SetWinTfs(int id, Transform trans)
        {
            this.WinTfs[id] = trans;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SetLaBaJiWinTfs, id);
        }
    }
}
