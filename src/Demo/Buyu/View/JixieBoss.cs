/*
 * A boss FishBase sized 600 by 300 that hands its transform to BossSpeech.SetBoss during _init.
 * When called, onTweenFinished removes its TweenScale component.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.Buyu.View
{
	public class JixieBoss : FishBase
	{
		public JixieBoss ()
		{
		}
		
		protected override void _init ()
		{
			fishWidth = 600;
			fishHeight = 300;

			BossSpeech.SetBoss (transform);
		}

		private void onTweenFinished ()
		{
			Object.Destroy (gameObject.GetComponent<TweenScale> ());
		}
		
	}
}
