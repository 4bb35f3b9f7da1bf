/*
 * A countdown label driven by a repeating Invoke. It shows mm:ss, counts down once per second, and
 * stops itself at zero.
 */
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    /// <summary>Stage countdown in StoryModeInGame: shows the seconds left as mm:ss.</summary>
    public class TimerPanel : MonoBehaviour
    {
        public UILabel TimeLabel;
        private int time;

        public void SetTime(int seconds)
        {
            // Negative input is clamped to 0; SetTime(75) shows "01:15".
            time = Mathf.Max(seconds, 0);
            Refresh();
        }

        public void StartCountDown()
        {
            CancelInvoke("Tick");
            // Cancelling first keeps two repeating ticks from running at once; the first tick
            // comes after one second.
            InvokeRepeating("Tick", 1f, 1f);
        }

        public void EndCountDown()
        {
            CancelInvoke("Tick");
        }

        private void Tick()
        {
            if (time > 0)
            {
                time--;
            }
            Refresh();
            // When the time reaches 0, the repeat is stopped and "00:00" stays on the label.
            if (time <= 0)
            {
                EndCountDown();
            }
        }

        private void Refresh()
        {
            TimeLabel.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }
    }
}
