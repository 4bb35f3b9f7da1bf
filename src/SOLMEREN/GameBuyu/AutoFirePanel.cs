/*
 * Drives an auto-fire toggle button: a click flips the shared MousePos.autoFire flag when the
 * player holds an unexpired month or week card, and otherwise records a tracking point and opens
 * the card offer. Update polls that static flag every frame and swaps the button sprite only when
 * it differs from the cached isAuto, so changes made elsewhere also show.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;
using SOLMEREN.Newbie;

namespace SOLMEREN.GameBuyu
{
    public class AutoFirePanel : MonoBehaviour {
        /// <summary>
        /// Last state drawn on the sprite; Update compares it with MousePos.autoFire so the sprite
        /// is only reassigned on a change.
        /// </summary>
        public bool isAuto = false;

        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = ToggleAutoFire;
            // Each load starts with auto-fire off, in both the field and the setter.
            MousePos.autoFire = false;
            MousePos.SetAutoFire(false);
        }

        //根据情况自动切换按钮显示.
        public static void ToggleAutoFire(GameObject go)
        {
            // While the newbie guide is active the click is only recorded with code "1" and
            // nothing toggles.
            if (NewbieGuide.newbieTips())
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Pao_ZiDong, "1");
                return;
            }

            // Either card being active is enough; the else branch runs only when both are overdue.
            if (!Singleton<MonthCardModel>.Instance.IsOverDue() || !Singleton<WeekCardModel>.Instance.IsOverDue())
            {
                MousePos.SetAutoFire(!MousePos.autoFire);

                if (MousePos.autoFire)
                {
                    //我自己先在本地表现设置成开启状态.
                    MousePos.isPosFire = true;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.IsFire, "0_" + Singleton<UserInfoModel>.Instance.Id);
                }
                else
                {
                    //关自动发射.
                    BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Pao_ZiDong, "3");
                }
            }
            else
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Pao_ZiDong, "2");
                Singleton<WeekCardController>.Instance.ShowMonthCard();
            }
        }

        void Update()
        {
            if (isAuto != MousePos.autoFire)
            {
                isAuto = MousePos.autoFire;
                if (isAuto)
                {
                    GetComponent<UISprite>().spriteName = "anniu-shoudong";
                }
                else
                {
                    GetComponent<UISprite>().spriteName = "anniu-zidong";
                }
            }
        }

    }
}
