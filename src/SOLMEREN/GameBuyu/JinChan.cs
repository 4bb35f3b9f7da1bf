/*
 * A fish that rolls 0–99 on every 500th update and plays its cute animation on 31 or higher, a 69
 * in 100 chance. Its _init only runs the base setup.
 */
namespace SOLMEREN.GameBuyu
{
    using System;
    using UnityEngine;

    public class JinChan : FishBase
    {
        private int subClassFrame;

        protected override void _init()
        {
            base._init();
        }

        protected override void SubClassUpdate()
        {
            this.subClassFrame++;
            if ((this.subClassFrame % 500) == 0)
            {
                int num = UnityEngine.Random.Range(0, 100);
                if (num > 30)
                {
                    base.animateCute();
                }
            }
        }
    }
}
