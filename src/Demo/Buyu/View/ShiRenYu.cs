/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 540 and 540.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ShiRenYu:FishBase
	{
		public ShiRenYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 540;
			fishHeight = 540;
		}
	}
}
