/*
 * Lets a click toggle the auto-fire flag shared through MousePos, while Update copies that flag
 * onto the button sprite, so changes made elsewhere also show. Start forces the flag off.
 */
using SOLMEREN.MonthCard;
using UnityEngine;

namespace SOLMEREN.PaTa
{
public class AutoFirePanel : MonoBehaviour
{
	public bool isAuto = false;

	void Start ()
    {
		UIEventListener.Get(gameObject).onClick = ToggleAutoFire;
        MousePos.autoFire = false;
        MousePos.SetAutoFire(false);
    }

	public static void ToggleAutoFire(GameObject go)
    {
	    if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
	    {
	        return;
	    }

        bool tempBool = MonthCardModel.Instance.IsOverDue();
        bool tempBoolTwo = WeekCardModel.Instance.IsOverDue();

        // Toggling needs at least one of the month or week cards still valid; with both overdue,
        // the card view is shown instead.
        if (!tempBool || !tempBoolTwo)
        {
            MousePos.SetAutoFire(!MousePos.autoFire);
        }
		else
        {
            WeekCardController.Instance.ShowMonthCard();
        }
	}

	void Update ()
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
