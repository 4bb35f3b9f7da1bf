/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 270 and 240.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class SiDaiYi2:FishBase
	{
		public SiDaiYi2()
		{
		}

		protected override void _init()
		{
			fishWidth = 270;
			fishHeight = 240;
		}
	}
}
