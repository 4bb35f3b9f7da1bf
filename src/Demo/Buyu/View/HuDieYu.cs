/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 60 and 60.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class HuDieYu:FishBase
	{
		public HuDieYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 60;
			fishHeight = 60;
		}
	}
}
