/*
 * Keeps a background image and its edge sprites in line with the current game mode. Start
 * subscribes OnChangeBG to MessageCenter's ChangeBG event, and OnDestroy removes it. Start also
 * hides the sibling "Background_LongJing" in ShenMi mode. Outside JuLong mode, each ChangeBG event
 * takes the background name from WaterWave and puts it on this object's UITexture or UISprite.
 * OnUserEnter and ChangeEdg make the same kind of choice for the user-enter background and the
 * side edges.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;

namespace SOLMEREN.Common.View
{
    public class Common_Background : MonoBehaviour
    {
        public UnityEngine.GameObject EdgeTop;
        public UnityEngine.GameObject EdgeBottom;
        public UnityEngine.GameObject EdgeLeft;
        public UnityEngine.GameObject EdgeRight;

        void Start()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ChangeBG, OnChangeBG);
            if (Game.instance.isPlayingShenMi())
            {
                // The search starts at the parent, so the LongJing background is expected to be a
                // sibling of this object.
                Global.FindChild(transform.parent.transform, "Background_LongJing").SetActive(false);
            }

        }

        void OnUserEnter(object go)
        {
            // In JuLong mode the sibling is shown and this object is hidden, and no texture is
            // set.
            if (Game.instance.isPlayingJuLong())
            {
                Global.FindChild(transform.parent.transform, "Background_LongJing").SetActive(true);
                gameObject.SetActive(false);
                return;
            }
            // A UITexture gets a Texture2D loaded from Resources under Textures/Background, while
            // a UISprite gets the same name as an atlas sprite. Each background name must
            // therefore exist in whichever form this object uses.
            if (GetComponent<UITexture>() != null)
            {
                GetComponent<UITexture>().mainTexture = Resources.Load("Textures/Background/bg_0") as Texture2D;
            }
            else
            {
                GetComponent<UISprite>().spriteName = "bg_0";
            }
        }

        void OnChangeBG(object go)
        {
            // In JuLong mode the event is ignored, and the current background stays.
            if (!Game.instance.isPlayingJuLong())
            {
                if (GetComponent<UITexture>() != null)
                {
                    GetComponent<UITexture>().mainTexture = Resources.Load("Textures/Background/" + WaterWave.GetCurrBgName()) as Texture2D;
                }
                else
                {
                    GetComponent<UISprite>().spriteName = WaterWave.GetCurrBgName();
                }
            }
        }

        /// <summary>
        /// Only the left and right edges change; EdgeTop and EdgeBottom are not touched here.
        /// </summary>
        public void ChangeEdg(bool isHideStory)
        {
            if (isHideStory)
            {
                EdgeLeft.GetComponent<UISprite>().spriteName = "huanjing_left";
                EdgeRight.GetComponent<UISprite>().spriteName = "huanjing_right";
            }
            else
            {
                EdgeLeft.GetComponent<UISprite>().spriteName = "longjing_left";
                EdgeRight.GetComponent<UISprite>().spriteName = "longjing_right";
            }
        }

        public void OnDestroy()
        {
            // Removes the listener, so MessageCenter no longer calls OnChangeBG on a destroyed
            // object.
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ChangeBG, OnChangeBG);
        }
    }


}
