/*
 * Counts down whole seconds to an end time on a panel. Start keeps the panel in a static field and
 * hides it, and GetOne reads it back. SetEndTime turns seconds left into an end tick and shows or
 * hides the panel, and Update redraws the label each frame until the time runs out.
 */
using UnityEngine;
using System;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Buyu.view
{
	// boss倒计时面板
	public class BossCountDownPanel : MonoBehaviour
	{
		public UILabel labelRemainTime;
		public UILabel bossName;
		public long endTimeTick;

		private static GameObject currObject;

		void Start()
		{
			currObject = base.gameObject;
			currObject.SetActive(false);
			if (Game.GetOne().isPlayingBingJing())
			{
				bossName.text = "寒冰焰龙";
			}
		}

		public static BossCountDownPanel GetOne()
		{
			// Start must have run first, because currObject is null before then.
			return currObject.GetComponent<BossCountDownPanel>();
		}

		public void SetEndTime(float lastTimeSec)
		{
			if (lastTimeSec == 0f)
			{
				endTimeTick = 0;
				currObject.gameObject.SetActive(false);
			}
			else
			{
				// Seconds become ticks at 10,000,000 per second, so 90.5 s adds 905,000,000 ticks
				// to now.
				endTimeTick = DateTime.Now.Ticks + (long)(lastTimeSec * 10000000f);
				currObject.gameObject.SetActive(true);
			}
		}

		void Update()
		{
			if (endTimeTick != 0)
			{
				// Remaining time truncates to whole seconds and is clamped at 0, so 1.9 s left
				// shows 1. At 0 the panel hides, but endTimeTick stays set.
				int remainSec = (int)((endTimeTick - DateTime.Now.Ticks) / 10000000L);
				remainSec = Math.Max(remainSec, 0);
				labelRemainTime.text = TimeUtil.seconds2FormatStr(remainSec);
				if (remainSec <= 0)
				{
					base.gameObject.SetActive(false);
				}
			}
		}
	}
}
