/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 375 and 375.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ZhangYu:FishBase
	{
		public ZhangYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 375;
			fishHeight = 375;
		}
	}
}
