/*
 * A FishBase subtype sized 120 by 60, with deadAnimateTime set to 20/30, about 0.67.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Qinzuiyu2:FishBase
	{
		public Qinzuiyu2()
		{
		}

		protected override void _init()
		{
			fishWidth = 120;
			fishHeight = 60;
			deadAnimateTime = 20.0f/30.0f;
		}
	}
}
