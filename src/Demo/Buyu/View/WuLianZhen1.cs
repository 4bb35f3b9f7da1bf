/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 300 and 150.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class WuLianZhen1:FishBase
	{
		public WuLianZhen1()
		{
		}

		protected override void _init()
		{
			fishWidth = 300;
			fishHeight = 150;
		}
	}
}
