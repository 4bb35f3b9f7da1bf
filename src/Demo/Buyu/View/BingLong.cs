/*
 * Fish type sized 600 by 300; onTweenFinished destroys the TweenScale component on this object.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class BingLong : FishBase
	{
		protected override void _init()
		{
			fishWidth = 600;
			fishHeight = 300;
		}

		private void onTweenFinished()
		{
			Object.Destroy(base.gameObject.GetComponent<TweenScale>());
		}
	}
}
