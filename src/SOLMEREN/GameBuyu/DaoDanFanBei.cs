/*
 * Pops up a reward banner that counts a gold amount up to its final value and shows a multiplier.
 * The banner is tweened toward a given position while shrinking, then removes itself after 6.3
 * seconds. Show fills in the fields and starts the tweens; Update animates the number each frame.
 */
using System;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class DaoDanFanBei : MonoBehaviour
	{
		private void Start()
		{
			DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(this.lateDead), 6.3f);
		}

		private void lateDead()
		{
			// Clearing the static reference makes isShowing return false once the banner is gone.
			DaoDanFanBei.instance = null;
			UnityEngine.Object.Destroy(base.gameObject);
		}

		private void Update()
		{
			if (this.currentNum <= this.num)
			{
				// Each frame adds a random step between a tenth and a third of the remaining gap,
				// so counting from 0 toward 1000 the first step is 100 to 333. Near the end the
				// step truncates to 0 and 3 is used instead, so the counter keeps rising until it
				// passes num; from then on num itself is shown.
				long num = (long)UnityEngine.Random.Range((float)((this.num - this.currentNum) / 10L), (float)((this.num - this.currentNum) / 3L));
				this.currentNum += ((num != 0L) ? num : 3L);
				GalveDor.TextAddFunc.SetText(this.labelGoldNum, this.currentNum.ToString());
			}
			else
			{
				GalveDor.TextAddFunc.SetText(this.labelGoldNum, this.num.ToString());
			}
			// lastMulti starts at 0, so the multiplier label is written on the first frame and
			// afterwards only when multi changes.
			if (this.lastMulti != this.multi)
			{
				GalveDor.TextAddFunc.SetText(this.labelMulti, this.multi.ToString());
				this.lastMulti = this.multi;
			}
		}

		public static void Show(int multi, long num, Vector3 endPos)
		{
			// Nothing is shown when multi is 1 or less or num is not positive.
			if (multi <= 1 || num <= 0L)
			{
				return;
			}
			GameObject gameObject = ResManager.Load(ResPrefabEnum.Buyu_FX_DaoDanFanBei);
			DaoDanFanBei.instance = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			DaoDanFanBei.instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
			DaoDanFanBei.instance.transform.localPosition = Vector3.zero;
			DaoDanFanBei.instance.transform.localScale = Vector3.one;
			DaoDanFanBei.instance.transform.localEulerAngles = Vector3.zero;
			DaoDanFanBei.instance.GetComponent<DaoDanFanBei>().num = num;
			DaoDanFanBei.instance.GetComponent<DaoDanFanBei>().multi = multi;
			DaoDanFanBei.instance.GetComponent<DaoDanFanBei>().endPos = endPos;
			TweenUtil.TweenMove(DaoDanFanBei.instance, Vector3.zero, endPos, 0.5f, 5f, UITweener.Style.Once, UITweener.Method.Linear, null);
			TweenUtil.TweenScale(DaoDanFanBei.instance, Vector3.one, Vector3.one * 0.3f, 0.5f, 5f, UITweener.Style.Once, UITweener.Method.Linear);
		}

		public static bool isShowing()
		{
			return DaoDanFanBei.instance != null;
		}

		public UILabel labelGoldNum;

		public UILabel labelMulti;

		private static GameObject instance = null;

		private long currentNum;

		private long num;

		private int lastMulti = 0;

		private int multi = 1;

		private Vector3 endPos = Vector3.zero;
	}
}
