/*
 * Plays an occasional cute animation on the mermaid, checked against an update counter.
 */
using SOLMEREN.Lib;
using System;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 美人鱼
    /// </summary>
    public class MeiRenYu : FishBase
    {

        int subClassFrame = 1;
        protected override void _init()
        {
            base._init();

        }

        protected override void SubClassUpdate()
        {
            subClassFrame++;

            // Every 180th update there is a 35 in 100 chance: Range(0, 100) returns 0 to 99, and
            // only 0 to 34 pass.
            if (subClassFrame % 180 == 0)
            {
                int value = UnityEngine.Random.Range(0, 100);
                if (value < 35)
                {

                    animateCute();

                }
            }
        }

        public override void animateCute()
        {
            // Resetting the counter to 1 delays the next check by 179 updates, whether the
            // animation came from the roll or from an outside call.
            subClassFrame = 1;

            animate("cute");

            StartCoroutine(lateAnimateNormal(6f));

        }
    }
}
