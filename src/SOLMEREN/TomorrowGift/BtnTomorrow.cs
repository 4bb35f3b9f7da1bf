/*
 * Drives the tomorrow-gift entry button. On Start it decides visibility from the newbie-guide
 * state and TomorrowGiftModel.status, wires its click to open the gift panel, and subscribes to
 * three MessageCenter events. Those events re-run the visibility check or toggle the Tips marker
 * until OnDestroy removes the same three handlers. The static Instance is assigned in Start, so it
 * is null until the first Start has run.
 */
using UnityEngine;
using SOLMEREN.TomorrowGift;
using SOLMEREN.Newbie;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.TomorrowGift
{
    public class BtnTomorrow : MonoBehaviour
    {
        public static BtnTomorrow Instance;
        public UILabel Times;
        public GameObject Tips;

        void Start()
        {
            Instance = this;
			// Newbie state is checked before status. Status 0 hides the button, 1 shows it with
			// Tips, and any other value shows it without Tips.
			if (NewbieGuide.GetNewbieState())
			{
				gameObject.SetActive(false);
			}
            else if (Singleton<TomorrowGiftModel>.Instance.status == 0)
            {
                gameObject.SetActive(false);
            }
            else if (Singleton<TomorrowGiftModel>.Instance.status == 1)
            {
				gameObject.SetActive(true);
                Tips.SetActive(true);
            }
            else
            {
				gameObject.SetActive(true);
                Tips.SetActive(false);
            }

            UIEventListener.Get(gameObject).onClick = OnTomorrow;
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TomorrowIcon, TomorrowIconStatus);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewbieGuideFinish, TomorrowIconStatus);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TomorrowRedDotStatusChange, TomorrowchangRedStatus);
		}

        void OnTomorrow(GameObject go)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Click_TomorrowBtn, string.Empty);
            Singleton<TomorrowGiftController>.Instance.ShowPanel();
        }

        /// <summary>
        /// Re-evaluates visibility without touching Tips. It is bound to both TomorrowIcon and
        /// NewbieGuideFinish.
        /// </summary>
        void TomorrowIconStatus(object _data)
        {
            if (NewbieGuide.GetNewbieState())
            {
                gameObject.SetActive(false);
            }
            else if (Singleton<TomorrowGiftModel>.Instance.status == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
            // After the visibility check this always records the click event and opens the gift
            // panel, whatever visibility was just chosen. OnTomorrow never reads its null
            // argument.
            OnTomorrow(null);
        }

        void TomorrowchangRedStatus(object _data)
        {
			// The payload must be a boxed int, or the cast throws. Only the value 1 shows Tips.
			YLog.Log((int)_data);
			if ((int)_data == 1)
			{
				Tips.SetActive(true);
			}
			else
			{
				Tips.SetActive(false);
			}
        }

        public void SetTomorrowTimes()
        {
            // The countdown text is written only when status is 2. Other statuses leave the label
            // as it was.
            if (Singleton<TomorrowGiftModel>.Instance.status == 2)
            {
                TextAddFunc.SetText(Times.GetComponent<UILabel>(), TimeUtil.seconds2FormatStr2(Singleton<TomorrowGiftModel>.Instance.times));
            }
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.TomorrowRedDotStatusChange, TomorrowchangRedStatus);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.TomorrowIcon, TomorrowIconStatus);
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.NewbieGuideFinish, TomorrowIconStatus);
		}
    }
}
