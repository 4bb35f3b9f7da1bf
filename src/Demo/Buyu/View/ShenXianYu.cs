/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 150 and 75.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ShenXianYu:FishBase
	{
		public ShenXianYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 150;
			fishHeight = 75;
		}
	}
}
