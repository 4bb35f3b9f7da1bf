/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 120 and 120.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class PangXie:FishBase
	{
		public PangXie()
		{
		}

		protected override void _init()
		{
			fishWidth = 120;
			fishHeight = 120;
		}
	}
}
