/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 150 and 120.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ZiJinHuLu:FishBase
	{
		public ZiJinHuLu()
		{
		}

		protected override void _init()
		{
			fishWidth = 150;
			fishHeight = 120;
		}
	}
}
