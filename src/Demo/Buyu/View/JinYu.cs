/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 75 and 120.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JinYu:FishBase
	{
		public JinYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 75;
			fishHeight = 120;
		}
	}
}
