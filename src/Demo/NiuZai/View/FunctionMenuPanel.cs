/*
 * Top menu with mall, more, sound, PaiXing and exit buttons. The more button toggles a collapsible
 * group holding sound, PaiXing and exit, and rotates its arrow 180 degrees when open; mall stays
 * visible. The sound button switches music and sound effects together and swaps its icon. Exit
 * shows the loading window and asks the server to leave the table.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.NiuZai.Network;

namespace Demo.NiuZai.View
{
    public class FunctionMenuPanel :MonoBehaviour
    {
        public GameObject buttonMall;
        public GameObject buttonMore;
        public GameObject buttonSound;
        public GameObject buttonPaiXing;
        public GameObject buttonExit;

        private bool isOpen = false;
        private bool isSoundOn = true;

        // Use this for initialization
        void Start()
        {
            setMenuState(false);
            UIEventListener.Get(buttonMall).onClick = onMall;
            UIEventListener.Get(buttonMore).onClick = onMore;
            UIEventListener.Get(buttonSound).onClick = onSound;
            UIEventListener.Get(buttonPaiXing).onClick = onPaiXing;
            UIEventListener.Get(buttonExit).onClick = onExit;

            // The initial icon comes from the music switch alone; after the first click, both
            // switches are set to the same value.
            isSoundOn = Window_Setting.GetMusicSwith();
            if (isSoundOn)
            {
                buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
            else {
                buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }

        }

        void onMore(GameObject go)
        {
            isOpen = !isOpen;
            setMenuState(isOpen);
        }
        void onMall(GameObject go)
        {
            Window_Mall.show(10);
        }
        void onSound(GameObject go)
        {
            isSoundOn = !isSoundOn;
            Window_Setting.SetMusicSwith(isSoundOn);
            Window_Setting.SetSoundSwith(isSoundOn);

            if (isSoundOn)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
            else {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }
            
        }
        void onPaiXing(GameObject go)
        {
            NiuZaiController.GetOne().showPaiXingPanel();
        }
        void onExit(GameObject go)
        {
            // The loading window is shown before the request is sent, and this panel does not
            // close it.
            Window_Loading.show(0f,string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
        }

        private void setMenuState(bool isOpen)
        {
            buttonMore.transform.Find("Sprite").localEulerAngles = new Vector3(0,0,isOpen?180:0);
            buttonSound.SetActive(isOpen);
            buttonPaiXing.SetActive(isOpen);
            buttonExit.SetActive(isOpen);
        }
    }
}
