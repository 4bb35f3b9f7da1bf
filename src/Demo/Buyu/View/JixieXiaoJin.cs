/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 180 and 90.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JixieXiaoJin:FishBase
	{
		public JixieXiaoJin()
		{
		}

		protected override void _init()
		{
			fishWidth = 180;
			fishHeight = 90;
		}
	}
}
