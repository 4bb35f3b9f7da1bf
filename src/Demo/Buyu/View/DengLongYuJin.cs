/*
 * A FishBase subclass whose _init override sets fishWidth to 180 and fishHeight to 120.
 */
using UnityEngine;
using DG.Tweening;


namespace Demo.Buyu.View {
    public class DengLongYuJin: FishBase
    {
        public DengLongYuJin() : base()
        {
        }

        protected override void _init()
        {
            fishWidth = 180;
            fishHeight = 120;
        }



    }
}
