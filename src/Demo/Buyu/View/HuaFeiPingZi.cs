/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 225 and 150.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class HuaFeiPingZi:FishBase
	{
		public HuaFeiPingZi()
		{
		}

		protected override void _init()
		{
			fishWidth = 225;
			fishHeight = 150;
		}
	}
}
