/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 75 and 45.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Xiaohongyu:FishBase
	{
		public Xiaohongyu()
		{
		}

		protected override void _init()
		{
			fishWidth = 75;
			fishHeight = 45;
		}
	}
}
