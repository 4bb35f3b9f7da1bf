/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 270 and 225.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class SiDaiYi1:FishBase
	{
		public SiDaiYi1()
		{
		}

		protected override void _init()
		{
			fishWidth = 270;
			fishHeight = 225;
		}
	}
}
