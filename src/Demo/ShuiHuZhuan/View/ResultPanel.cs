/*
 * Shows one slot cell's result either as a still sprite with a light sweep or as a one-shot frame
 * animation. SetShowData picks the sprites by index, Show and PlayAnimate pick one of the two
 * looks, and EndAnimate undoes PlayAnimate.
 */
using System.Collections;
using UnityEngine;
using Demo.Common.View;

namespace Demo.ShuiHuZhuan.View
{
    public class ResultPanel : MonoBehaviour
    {
        public UISprite resultAnimate;

        public GameObject result;
        public GameObject border;
        public GameObject guang;

        public int showData;

        public void SetShowData(int spriteIndex)
        {
            result.GetComponent<UISprite>().spriteName = "result_" + spriteIndex;
            this.showData = spriteIndex;
        }

        public void Show(bool isMali = false)
        {
            this.gameObject.SetActive(true);
            border.SetActive(!isMali);
            result.SetActive(true);
            resultAnimate.gameObject.SetActive(false);
            showGuang();
        }
    
        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    
        void showGuang()
        {
            // Slides guang in local space from x -180 to x 180 over 0.3 s at a constant speed.
            guang.transform.localPosition = new Vector3(-180, 0, 0);
            Hashtable h = new Hashtable();
            h.Add("isLocal", true);
            h.Add("x", 180);
            h.Add("time", 0.3f);
            h.Add("easetype", iTween.EaseType.linear);
            iTween.MoveTo(guang, h);
        }
    
        public void PlayAnimate(bool isMali = false)
        {
            // Indices 3, 4 and 5 are drawn turned by -90 degrees, so width and height swap to 130
            // by 176; EndAnimate restores 176 by 130.
            if(showData == 3 || showData == 4 || showData == 5)
            {
                resultAnimate.width = 130;
                resultAnimate.height = 176;
                resultAnimate.transform.localEulerAngles = new Vector3(0, 0, -90);

            }
            this.gameObject.SetActive(true);
            result.SetActive(false);
            border.SetActive(!isMali);
            resultAnimate.gameObject.SetActive(true);
            // Each call adds a new player component, so each PlayAnimate needs one EndAnimate,
            // which destroys the component that GetComponent finds.
            var playSprite = resultAnimate.gameObject.AddComponent<PlaySequenceFrameOld>();
            playSprite.spritePao = resultAnimate;
            // A maxFrame of 19 at 6 per second comes to about 3.2 s, within the 3.5 s the
            // controller waits before EndAnimate; frame names build on a prefix such as result_3_.
            playSprite.maxFrame = 19;
            playSprite.framePerSec = 6;
            playSprite.playType = Demo.Common.View.PlayType.Once;
            playSprite.spriteNamePrefix = "result_" + showData + "_";
            playSprite.Play();
        }
    
        public void EndAnimate()
        {
            if (showData == 3 || showData == 4 || showData == 5)
            {
                resultAnimate.width = 176;
                resultAnimate.height = 130;
                resultAnimate.transform.localEulerAngles = Vector3.zero;
            }
            // The panel itself stays active; only its children are hidden.
            result.SetActive(false);
            border.SetActive(false);
            resultAnimate.gameObject.SetActive(false);
            var playSprite = resultAnimate.gameObject.GetComponent<PlaySequenceFrameOld>();
            Destroy(playSprite);
        }
    }
}
