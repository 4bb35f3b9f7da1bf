/*
 * A fish that rolls 0–99 on every 1000th update and plays its cute animation on 81 or higher. Its
 * _init adds nothing to the base setup.
 */
namespace SOLMEREN.GameBuyu
{
    using System;
    using UnityEngine;

    public class HaiGui : FishBase
    {
        private int subClassFrame;

        protected override void _init()
        {
            base._init();
        }

        protected override void SubClassUpdate()
        {
            this.subClassFrame++;
            if ((this.subClassFrame % 1000) == 0)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num > 80)
                {
                    base.animateCute();
                }
            }
        }
    }
}
