/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 210 and 270.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JinGui:FishBase
	{
		public JinGui()
		{
		}

		protected override void _init()
		{
			fishWidth = 210;
			fishHeight = 270;
		}
	}
}
