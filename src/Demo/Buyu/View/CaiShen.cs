/*
 * Fish type sized 225 by 225 that, every 200 frames, has a 19 in 100 chance of playing its cute
 * animation.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class CaiShen : FishBase
	{
		private int subClassFrame;

		protected override void _init()
		{
			fishWidth = 225;
			fishHeight = 225;
		}

		protected override void SubClassUpdate()
		{
			subClassFrame++;
			if (subClassFrame % 200 == 0)
			{
				int rand = Random.Range(0, 100);
				if (rand > 80)
				{
					animateCute();
				}
			}
		}
	}
}
