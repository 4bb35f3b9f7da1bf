/*
 * A fish that sets its child "Fish" to yaw -110 when local x fell since the previous update, and
 * to 110 otherwise. An unchanged x counts as rightward.
 */
namespace SOLMEREN.GameBuyu
{
    using UnityEngine;

    public class JinZhu : FishBase
    {
        private float lastX;

        protected override void SubClassUpdate()
        {
            if (this.lastX > base.transform.localPosition.x)
            {
                this.lastX = base.transform.localPosition.x;
                base.transform.Find("Fish").localEulerAngles = new Vector3(0f, -110f, 0f);
            }
            else
            {
                this.lastX = base.transform.localPosition.x;
                base.transform.Find("Fish").localEulerAngles = new Vector3(0f, 110f, 0f);
            }
        }
    }
}
