/*
 * A FishBase subtype sized 252 by 150. On every 180th frame it plays cute when the roll is below
 * 35. Its own animateCute resets the counter to 1 and queues lateAnimateNormal(6).
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class MeiRenYu:FishBase
	{
		private int subClassFrame = 1;

		public MeiRenYu()
		{

		}

		protected override void _init()
		{
			fishWidth = 252;
			fishHeight = 150;
		}

		protected override void SubClassUpdate()
		{
			subClassFrame++;

			if (subClassFrame % 180 == 0) {
				int times = Random.Range (0, 100);
				if (times < 35) {
					animateCute ();
				}
			}
		}

		public override void animateCute()
		{
			subClassFrame = 1;
			this.animate ("cute");
			StartCoroutine(lateAnimateNormal (6));
		}
	}
}
