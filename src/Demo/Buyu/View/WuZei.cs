/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 60 and 120.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class WuZei:FishBase
	{
		public WuZei()
		{
		}

		protected override void _init()
		{
			fishWidth = 60;
			fishHeight = 120;
		}
	}
}
