/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 255 and 84.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JianYu:FishBase
	{
		public JianYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 255;
			fishHeight = 84;
		}
	}
}
