/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 255 and 255.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class SanDaiYi2:FishBase
	{
		public SanDaiYi2()
		{
		}

		protected override void _init()
		{
			fishWidth = 255;
			fishHeight = 255;
		}
	}
}
