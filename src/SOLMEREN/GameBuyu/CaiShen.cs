/*
 * A fish that rolls 0–99 on every 200th update and plays its cute animation on 81 or higher, a 19
 * in 100 chance.
 */
namespace SOLMEREN.GameBuyu
{
    using System;
    using UnityEngine;

    public class CaiShen : FishBase
    {
        private int subClassFrame;

        protected override void SubClassUpdate()
        {
            this.subClassFrame++;
            if ((this.subClassFrame % 200) == 0)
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
