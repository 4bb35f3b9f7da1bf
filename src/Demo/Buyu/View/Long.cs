/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 750 and 405.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Long:FishBase
	{
		public Long()
		{
		}

		protected override void _init()
		{
			fishWidth = 750;
			fishHeight = 405;
		}
	}
}
