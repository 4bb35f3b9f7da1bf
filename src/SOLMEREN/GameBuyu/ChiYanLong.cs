/*
 * A fish that sets its facing once at setup from the x of its first two path offsets. A leftward
 * path gets yaw -105 and any other gets 105, so at least two offsets are needed.
 */
namespace SOLMEREN.GameBuyu
{
    using UnityEngine;

    public class ChiYanLong : FishBase
    {
        protected override void _init()
        {
            base._init();
            if (this.Data.pathPos_offset[0].x > this.Data.pathPos_offset[1].x)
            {
                base.transform.Find("Fish").localEulerAngles = new Vector3(5f, -105f, 8f);
            }
            else
            {
                base.transform.Find("Fish").localEulerAngles = new Vector3(5f, 105f, -8f);
            }
        }

        protected override void SubClassUpdate()
        {
        }
    }
}
