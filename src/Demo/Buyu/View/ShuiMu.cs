/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 135 and 135.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ShuiMu:FishBase
	{
		public ShuiMu()
		{
		}

		protected override void _init()
		{
			fishWidth = 135;
			fishHeight = 135;
		}
	}
}
