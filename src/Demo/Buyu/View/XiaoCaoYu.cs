/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 90 and 45.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class XiaoCaoYu:FishBase
	{
		public XiaoCaoYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 90;
			fishHeight = 45;
		}
	}
}
