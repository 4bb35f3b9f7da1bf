/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 102 and 145.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JiangQuan4:FishBase
	{
		public JiangQuan4()
		{
		}

		protected override void _init()
		{
			fishWidth = 102;
			fishHeight = 145;
		}
	}
}
