/*
 * A FishBase subtype; _init sets fishWidth and fishHeight to 390 and 210.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class QianTing:FishBase
	{
		public QianTing()
		{
		}

		protected override void _init()
		{
			fishWidth = 390;
			fishHeight = 210;
		}
	}
}
