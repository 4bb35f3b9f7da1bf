/*
 * Shows a single anti-addiction popup. show() builds the panel once from a loaded resource under
 * the UI root and writes the message into the Tips2 label; later calls reuse the same panel and
 * only replace that text. The static instance field tracks the open panel and is cleared on close,
 * so the next show() builds a fresh one. The verification button closes the panel and then,
 * depending on the channel ID, either opens an external page or shows the real-name panel.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class Window_FangChenMi : MonoBehaviour
    {

        /// <summary>
        /// Holds the live panel object; null means no panel is open.
        /// </summary>
        public static GameObject instance = null;


        public GameObject ButtonClose;
        public GameObject Buttonzhezhao;
        public GameObject ButtonSubmit;
        public GameObject ButtonGotoYanZhen;


        public GameObject Tips1;
        public GameObject Tips2;



        // Use this for initialization
        void Start()
        {
            // The close and submit buttons both go to OnClose, so submitting only dismisses the
            // panel.
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(ButtonSubmit).onClick = OnClose;
            UIEventListener.Get(ButtonGotoYanZhen).onClick = GotoYanZhen;
            SoundCommon.PlayUiCloseOpen();

        }

        /// <summary>
        /// Precondition: call only after show() has set instance.
        /// </summary>
        public static Window_FangChenMi GetOne()
        {
            return instance.GetComponent<Window_FangChenMi>();
        }
        
        public static void show(int result,string msg)
        {
            if (instance == null)
            {
                GameObject asset = ResManager.getOne().Load(ResKey.Common_Window_FangChenMiPanel_Window) as GameObject;
                instance = GameObject.Instantiate(asset);
               
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
            // Runs on every call, so calling show() while the panel is open only replaces the
            // message text.
            GetOne().Tips2.GetComponent<UILabel>().text = msg;
        }

        void OnClose(GameObject button)
        {
            SoundCommon.PlayUiCloseOpen();

            // Clearing the static field before Destroy makes the next show() build a new panel
            // instead of using the destroyed one.
            instance = null;
            Destroy(gameObject);
        }

        void GotoYanZhen(GameObject button)
        {
            // Closes first, so the panel is gone before the external page or the verification
            // panel appears.
            OnClose(button);

            if (SdkConnect.SdkOthers.getCpsID() ==86)
            {
                Application.OpenURL("http://fcm.partner.example/user/index.do");
            }
            else
            {
                //防沉迷实名认证面板
                RealNameVerify.CompeleteUserInfo.show();
            }


        }
    }
}
