/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 300 and 90.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class WuLianZhen2:FishBase
	{
		public WuLianZhen2()
		{
		}

		protected override void _init()
		{
			fishWidth = 300;
			fishHeight = 90;
		}
	}
}
