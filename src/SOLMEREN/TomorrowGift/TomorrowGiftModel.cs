/*
 * Holds the latest gift-package reply, turns it into a status code for the red dot, and runs the
 * remaining-time countdown as a linear tween over the times field. Each tween update pushes the
 * time to the controller. When the tween finishes, a new request is sent and a panel refresh is
 * tied to the reply. SetData must set times before calling SetTime, since the tween's length is
 * read from that field.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using DG.Tweening;
namespace SOLMEREN.TomorrowGift
{

    public class TomorrowGiftModel : Singleton<TomorrowGiftModel>
    {
        public Msg.TomorrowPackageRep Tomorrowdata;
        public Cfg_TomorrowPackage cfg;
        /// <summary>
        /// Holds 0, 1 or 2 as chosen in SetData, and is posted with the red-dot event.
        /// </summary>
        public int status = 0;
        public long times = 0;
        private Tweener dt;
        public void SetData(Msg.TomorrowPackageRep data)
        {

            times = data.RemainingSecond;
            SetTime();
            Tomorrowdata = data;
            int daysAny = 0;
            // Receive 0 or 2 looks up the next day's entry, and any other value looks up the
            // current day's. Example: Days 3 with Receive 0 gives daysAny 4, and if the config
            // holds day 4 the status becomes 2; with Receive 1 the lookup is day 3 and the status
            // is 1. Status 0 means the returned entry's Days did not match.
            if (Tomorrowdata.Receive == 0 || Tomorrowdata.Receive == 2)
            {
                daysAny = Tomorrowdata.Days + 1;
            }
            else
            {
                daysAny = Tomorrowdata.Days;
            }
            cfg = CfgModel.Instance.GetCfgTomorrowPackage(daysAny);
            if (cfg.Days == daysAny)
            {
                if (daysAny == Tomorrowdata.Days)
                {
                    status = 1;
                }
                else
                {
                    status = 2;
                }
            }
            else
            {
                status = 0;
            }
            MessageCenter.Instance.PostEvent(eGameLogicEventType.TomorrowRedDotStatusChange, status);
        }
        /// <summary>
        /// Restarts the countdown on every call. Any previous tween is killed first, and the
        /// new tween's getter and setter share the times field.
        /// </summary>
        public void SetTime()
        {
            // The tween duration in seconds equals the starting value, and with a linear ease
            // times falls by one per second: starting at 90 it reaches 45 after 45 seconds and 0
            // at 90.
            long a = times;
            if (dt != null && dt.IsActive())
            {
                dt.Kill();
            }
            dt = null;
            if (dt == null)
            {

                dt = DOTween.To(getter: () => { return times; }, setter: (long x) => { times = x; }, endValue: 0, duration: a).SetEase(Ease.Linear);
                dt.OnUpdate(() =>
                {
                    // The long is cast to int before it reaches the controller.
                    UpdateTimer((int)times);
                });
                // Assigning onComplete replaces any earlier completion callback on this tween.
                dt.onComplete = Refresh;
            }
        }
        public void UpdateTimer(int times)
        {
            TomorrowGiftController.Instance.UpdataTimes(times);
        }
        void Refresh()
        {
            TomorrowGiftNet.Instance.SendTomorrow();
            List<Msg.PCK> netPathList = new List<Msg.PCK>() { Msg.PCK.TomorrowPackageRepId };
            Lib.DragonBall.Instance.AddConfig("tomorrowRefresh", netPathList, () =>
            {
                TomorrowGiftController.Instance.RefreshUI();
            });
        }
    }
}
