/*
 * A FishBase subclass whose _init override sets fishWidth to 255 and fishHeight to 90.
 */
using UnityEngine;
using DG.Tweening;


namespace Demo.Buyu.View {
    public class Dianman: FishBase
    {
        public Dianman() : base()
        {
        }

        protected override void _init()
        {
            fishWidth = 255;
            fishHeight = 90;
        }



    }
}
