/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 165 and 75.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class HuJing:FishBase
	{
		public HuJing()
		{
		}

		protected override void _init()
		{
			fishWidth = 165;
			fishHeight = 75;
		}
	}
}
