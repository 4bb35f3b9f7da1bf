/*
 * Fish type sized 240 by 90 that hides its Light object before running the base dying animation.
 */
using UnityEngine;

namespace Demo.Buyu.View
{
	public class Denglongyu : FishBase
	{
		public GameObject Light;

		private ParticleSystem lightParticle;

		protected override void _init()
		{
			fishWidth = 240;
			fishHeight = 90;
			// The particle system is looked up from Light, so Light must be assigned before init
			// runs.
			lightParticle = Light.GetComponent<ParticleSystem>();
		}

		public override void animateDying()
		{
			Light.SetActive(false);
			base.animateDying();
		}
	}
}
