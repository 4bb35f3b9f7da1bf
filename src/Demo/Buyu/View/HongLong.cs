/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 600 and 240.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class HongLong:FishBase
	{
		public HongLong()
		{
		}

		protected override void _init()
		{
			fishWidth = 600;
			fishHeight = 240;
		}
	}
}
