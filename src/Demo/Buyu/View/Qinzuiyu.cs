/*
 * A FishBase subtype sized 75 by 40, with public si and huo GameObject fields.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Qinzuiyu:FishBase
	{
		public GameObject si;
		public GameObject huo;
		public Qinzuiyu()
		{
		}

		protected override void _init()
		{
			fishWidth = 75;
			fishHeight = 40;
		}
	}
}
