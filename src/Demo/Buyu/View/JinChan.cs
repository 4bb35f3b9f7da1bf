/*
 * A FishBase subtype sized 225 by 225. On every 500th frame it plays the cute animation when
 * Random.Range(0, 100) exceeds 30, a 69 in 100 chance.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JinChan:FishBase
	{
		private int subClassFrame;

		public JinChan()
		{
		}

		protected override void _init()
		{
			fishWidth = 225;
			fishHeight = 225;
		}

		protected override void SubClassUpdate()
		{
			subClassFrame++;

			if (subClassFrame % 500 == 0) {
				int times = Random.Range (0, 100);
				if (times > 30) {
					animateCute ();
				}
			}
		}
	}
}
