/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 102 and 145.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JiangQuan2:FishBase
	{
		public JiangQuan2()
		{
		}

		protected override void _init()
		{
			fishWidth = 102;
			fishHeight = 145;
		}
	}
}
