/*
 * A fish that sets its child "Fish" to yaw -110 when local x dropped since the last update, and to
 * 110 otherwise, so it faces the way it moves.
 */
namespace SOLMEREN.GameBuyu
{
    using System;
    using UnityEngine;

    public class BingLong : FishBase
    {
        private float lastX;

        /// <summary>
        /// Removes the TweenScale component from this object.
        /// </summary>
        private void onTweenFinished()
        {
            UnityEngine.Object.Destroy(base.gameObject.GetComponent<TweenScale>());
        }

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
