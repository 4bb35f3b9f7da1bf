/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 300 and 270.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JuBaoPen:FishBase
	{
		public JuBaoPen()
		{
		}

		protected override void _init()
		{
			fishWidth = 300;
			fishHeight = 270;
		}
	}
}
