/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 105 and 105.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Hetunyu:FishBase
	{
		public Hetunyu()
		{
		}

		protected override void _init()
		{
			fishWidth = 105;
			fishHeight = 105;
		}
	}
}
