/*
 * Handles the three function buttons of the PaTa view: opening the mall, confirming exit from the
 * challenge, and locking the cannon onto a fish. suodingFish and CancelSuoDing are public, so
 * other code such as MousePos can set or clear the lock.
 */
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.View;
using Demo.Lib;
using Demo.PaTa.Model;
using Demo.PaTa.View;
using UnityEngine;

namespace Demo.PaTa.View
{
    public class FunctionPanel : MonoBehaviour
    {
        public FunctionPanel()
        {
        }

        private void Start()
        {
            FunctionPanel.Instance = base.gameObject.GetComponent<FunctionPanel>();
            // UIEventListener.Get attaches a listener if the object has none, and assigning
            // onClick replaces any earlier handler rather than adding one.
            UIEventListener.Get(this.ButtonMall).onClick = new UIEventListener.VoidDelegate(this.onMall);
            UIEventListener.Get(this.ButtonGetOut).onClick = new UIEventListener.VoidDelegate(this.onGetOut);
            UIEventListener.Get(this.ButtonSuoDing).onClick = new UIEventListener.VoidDelegate(this.onSuoDing);
        }

        private void onMall(GameObject go)
        {
            Window_Mall.AutoShow(12, false);
        }

        private void onGetOut(GameObject go)
        {
            MessageBox.Show(string.Empty, "确定要退出挑战吗?", MessageBox.SHOW_MODE.CLOSE_BTN_SHOW, "取消", null, null, "退出", delegate (GameObject aaa)
            {
                Director.Instance.StopGame(false);
                Director.Instance.showStart();
            }, null, string.Empty, 0, 1);
        }

        /// <summary>
        /// Turns lock mode on. If the fish locked last time is still in FishBase.fishMap, it is
        /// locked again at once. Otherwise lock mode stays on with no target, the aim hidden and
        /// both auto-fire flags off, so MousePos waits for the player to click a fish.
        /// </summary>
        private void onSuoDing(GameObject go)
        {
            User.Role.IsLocked = true;
            User.Role.lockFishId = -1;
            MousePos.SetLockAutoFire(false);
            if (FishBase.fishMap.ContainsKey(User.Role.cacheLockFishId))
            {
                this.suodingFish(User.Role.cacheLockFishId);
            }
            else
            {
                Aim.HideAim(false);
                User.Role.lockFishId = -1;
                MousePos.SetLockAutoFire(false);
                MousePos.SetAutoFire(false);
            }
        }

        /// <summary>
        /// Shows the aim on the fish and stores its id both as the live target and as the cache
        /// that onSuoDing restores; enabling lock auto-fire lets MousePos keep shooting at it.
        /// </summary>
        public void suodingFish(int fishId)
        {
            Aim.Show(fishId);
            User.Role.lockFishId = fishId;
            User.Role.cacheLockFishId = fishId;
            MousePos.SetLockAutoFire(true);
        }

        /// <summary>
        /// Clears lock mode and the live target but keeps cacheLockFishId, so the next onSuoDing
        /// can return to the same fish.
        /// </summary>
        public void CancelSuoDing()
        {
            User.Role.IsLocked = false;
            User.Role.lockFishId = -1;
            Aim.HideAim(false);
            MousePos.SetLockAutoFire(false);
        }

        public GameObject ButtonMall;

        public GameObject ButtonGetOut;

        public GameObject ButtonSuoDing;

        public static FunctionPanel Instance;
    }
}
