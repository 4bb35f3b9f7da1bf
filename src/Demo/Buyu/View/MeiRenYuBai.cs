/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 252 and 150.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class MeiRenYuBai:FishBase
	{
		public MeiRenYuBai()
		{
		}

		protected override void _init()
		{
			fishWidth = 252;
			fishHeight = 150;
		}
	}
}
