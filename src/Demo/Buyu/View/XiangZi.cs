/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 165 and 165.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class XiangZi:FishBase
	{
		public XiangZi()
		{
		}

		protected override void _init()
		{
			fishWidth = 165;
			fishHeight = 165;
		}
	}
}
