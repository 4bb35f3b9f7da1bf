/*
 * Animates one spinning slot cell as two strips that scroll downward and leapfrog each other, then
 * settles on the result sprite with a short bounce. BeginRunning places the strips and sets
 * isRunning, and FixedUpdate moves them while it is set. EndRunning clears it, hides the strips
 * and shows runningEnd. SetShowData, SetDark and SetNormal choose which result sprite is visible.
 */
using Demo.ShuiHuZhuan.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    public class RunningPanel : MonoBehaviour
    {
        public GameObject runningEnd;
        public GameObject resultDark;
        public GameObject running1;
        public GameObject running2;

        private bool isRunning = false;

        /// <summary>
        /// Local y positions for the stop bounce: down from 17 to -13 and back to 17.
        /// </summary>
        private static List<Vector3> path = new List<Vector3>()
        {
            new Vector3(0, 17, 0),
            new Vector3(0, -13, 0),
            new Vector3(0, 17, 0)
        };

        private float constEnd = -680;
        private float constStart1 = 566;
        private float constStart2 = 1809;
        private float constSpeed = 200;
        private int speed = 2600;

        public void BeginRunning()
        {
            runningEnd.SetActive(false);
            resultDark.SetActive(false);
            running1.SetActive(true);
            running2.SetActive(true);

            // The start is drawn between -350 and 566, so the cells do not spin in step; the
            // second strip sits 1246 above the first.
            constStart1 = Random.Range(566, 566 - 916);
            constStart2 = constStart1 + 1243 + 3;
            running1.transform.localPosition = new Vector3(0, constStart1);
            running2.transform.localPosition = new Vector3(0, constStart2);

            isRunning = true;

        }

        public void EndRunning()
        {
            isRunning = false;

            running1.SetActive(false);
            running2.SetActive(false);
            runningEnd.SetActive(true);

            runningEnd.transform.localPosition = new Vector3(0, 17, 0);

            // After a 0.02 s delay the end sprite follows the path above over 0.3 s at a constant
            // speed.
            Hashtable h = new Hashtable();
            h.Add("path", path.ToArray());
            h.Add("time", 0.3f);
            h.Add("delay", 0.02f);
            h.Add("isLocal", true);
            h.Add("movetopath", false);
            h.Add("easeType", iTween.EaseType.linear);

            iTween.MoveTo(runningEnd, h);
        }

        public void SetShowData(int spriteIndex)
        {
            // Picks the _move and _grey variants of the same result index for the normal and dark
            // views.
            runningEnd.GetComponent<UISprite>().spriteName = "result_" + spriteIndex + "_move";
            resultDark.GetComponent<UISprite>().spriteName = "result_" + spriteIndex + "_grey";
        }

        public void SetDark()
        {
            runningEnd.SetActive(false);
            resultDark.SetActive(true);
        }

        public void SetNormal()
        {

            runningEnd.SetActive(true);
            resultDark.SetActive(false);
        }

        void FixedUpdate()
        {
            if (isRunning == true)
            {
                var y1 = running1.transform.localPosition.y;
                // Moves 2600 units per second; with a 0.02 s step that is 52 units.
                y1 -= Time.deltaTime * speed;

                var y2 = running2.transform.localPosition.y;
                y2 -= Time.deltaTime * speed;

                // A strip at or below -680 is placed 1243 above the other, so the two stay
                // stacked; y2 is tested after y1 may already have moved.
                y1 = y1 <= constEnd ? y2 + 1246 - 3 : y1;
                y2 = y2 <= constEnd ? y1 + 1246 - 3 : y2;
                
                running1.transform.localPosition = new Vector3(0, y1);
                running2.transform.localPosition = new Vector3(0, y2);
            }
        }
    }


}
