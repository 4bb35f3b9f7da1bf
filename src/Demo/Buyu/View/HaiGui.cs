/*
 * A FishBase subtype sized 150 by 150. On every 1000th frame it rolls Random.Range(0, 100) and
 * logs the roll. When the roll exceeds 80 it plays the cute animation, a 19 in 100 chance.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class HaiGui:FishBase
	{
		private int subClassFrame;

		public HaiGui()
		{
		}

		protected override void _init()
		{
			fishWidth = 150;
			fishHeight = 150;
		}

		protected override void SubClassUpdate()
		{
			subClassFrame++;

			if (subClassFrame % 1000 == 0) {
				int times = Random.Range (0, 100);
				DebugLog.Info ("=====卖萌卖萌=========  " + times);
				if (times > 80) {
					animateCute ();
				}
			}
		}
	}
}
