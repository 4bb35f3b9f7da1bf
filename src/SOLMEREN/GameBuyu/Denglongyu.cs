/*
 * A fish with an optional light effect. Setup caches the light's ParticleSystem when Light is set,
 * and dying hides the light before the base dying animation runs.
 */
namespace SOLMEREN.GameBuyu
{
    using UnityEngine;

    public class Denglongyu : FishBase
    {
        public GameObject Light;
        private ParticleSystem lightParticle;

        protected override void _init()
        {
            base._init();
            if (this.Light)
            {
                this.lightParticle = this.Light.GetComponent<ParticleSystem>();
            }
        }

        public override void animateDying()
        {
            if (this.Light)
            {
                this.Light.SetActive(false);
            }
            base.animateDying();
        }
    }
}
