/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 330 and 150.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class ShayuHuang:FishBase
	{
		public ShayuHuang()
		{
		}

		protected override void _init()
		{
			fishWidth = 330;
			fishHeight = 150;
		}
	}
}
