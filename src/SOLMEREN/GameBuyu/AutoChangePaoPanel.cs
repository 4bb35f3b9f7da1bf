/*
 * Countdown popup that switches the player's cannon multiple when it runs out. Show instantiates
 * the tip prefab under the Resolution root if none is alive. Start then calls onChangeTime once
 * per second. When the count drops below zero, the panel picks a multiple, applies it to the
 * player's cannon and destroys itself.
 */
using UnityEngine;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Newbie;

namespace SOLMEREN.GameBuyu
{
    public class AutoChangePaoPanel : MonoBehaviour
    {
        public UILabel labelTime;
        static GameObject instance;

        /// <summary>
        /// With a start of 1, the first tick (run at once) shows 0. The second tick, one second
        /// later, reaches -1 and triggers the switch.
        /// </summary>
        int totalTimes = 1;

        void Start()
        {
            InvokeRepeating("onChangeTime", 0, 1);
        }

        void onChangeTime()
        {
            totalTimes--;
            if (totalTimes < 0)
            {
				long gunfenmin = Game.GetOne().GetGameMinCannonMult ();
				// The multiple is chosen from the smaller of Money1 and the game's minimum cannon
				// multiple. For example, Money1 of 50 against a minimum of 100 passes 50 to
				// GetBestMul.
				User.Role.CurrCannonMul = CannonModel.Instance.GetBestMul(System.Math.Min(User.Role.Money1, gunfenmin));
                Cannon.GetRolePao().UpdateBulletTypeScore(User.Role.CurrCannonMul);
                Destroy(gameObject);
            }
            labelTime.text = totalTimes.ToString();
        }
        /// <summary>
        /// 显示自动换炮提示
        /// </summary>
        public static void Show()
        {
            // instance is not cleared when the panel destroys itself. Unity's overloaded null
            // comparison treats a destroyed object as null, so Show builds a fresh panel once the
            // old one is gone.
            if (!(instance != null))
            {
                GameObject prefab = ResManager.Load(ResPrefabEnum.Common_Widget_AutoChangePaoTipsPanel);
                Transform windowRoot = GameObject.Find("UI Root/Resolution").transform;

                instance = GameObject.Instantiate(prefab);
                instance.transform.parent = windowRoot;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }
        }
    }
}
