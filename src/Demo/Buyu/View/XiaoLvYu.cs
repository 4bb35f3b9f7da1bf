/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 60 and 30.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class XiaoLvYu:FishBase
	{
		public XiaoLvYu()
		{
		}

		protected override void _init()
		{
			fishWidth = 60;
			fishHeight = 30;
		}
	}
}
