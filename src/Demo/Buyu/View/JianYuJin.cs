/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 250 and 125.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JianYuJin:FishBase
	{
		public JianYuJin()
		{
		}

		protected override void _init()
		{
			fishWidth = 250;
			fishHeight = 125;
		}
	}
}
