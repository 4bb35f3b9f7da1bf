/*
 * Shows the help center as one lazily created window tracked in the static instance field, and
 * lets the player send feedback. show either opens an external support page for one CPS id, or
 * builds the prefab under the UI root and sets its panel depth. OnClose clears the static field
 * before destroying the window, so the next show builds a new one. Update keeps a live count of
 * the characters left.
 */
using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// 帮助中心界面
    /// </summary>
    public class Window_Help : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject ButtonClose;

        public GameObject Buttonzhezhao;

        public GameObject ButtonFeedback;

        public GameObject ValueFeedback;

        public GameObject Tips;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(this.ButtonClose).onClick = this.OnClose;
            UIEventListener.Get(this.ButtonFeedback).onClick = this.onFeedback;

        }

        /// <summary>
        /// 获取窗口实例
        /// </summary>
        /// <returns>窗口实例</returns>
        public static Window_Help GetOne()
        {
            // Reads the component from the static instance, which is set only between show and
            // OnClose.
            return instance.GetComponent<Window_Help>();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public static void show(int showContent = 1)
        {
            // For CPS id 86 the window is never created; an external support page opens instead.
            if (SdkConnect.SdkOthers.getCpsID() == 86)
            {
                UnityEngine.Application.OpenURL("http://support.example/s/home/online-service.html?product=RRBY&source=YY");
                return;
            }

            // The prefab is built and parented only when no instance exists. Later calls reuse it
            // and only refresh the depth and sorting order below.
            if (Window_Help.instance == null)
            {
                GameObject res = Demo.Lib.ResManager.getOne().Load(Demo.Lib.ResKey.Common_Window_HelpPanel_Window, string.Empty) as GameObject;
                Window_Help.instance = UnityEngine.Object.Instantiate<GameObject>(res);
                Window_Help.instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                Window_Help.instance.transform.localPosition = Vector3.zero;
                Window_Help.instance.transform.localScale = Vector3.one;
                Window_Help.instance.transform.localEulerAngles = Vector3.zero;
            }
            Window_Help.instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            Window_Help.instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        private void OnClose(GameObject button)
        {
            // Cleared first so the next show creates a fresh window instead of reaching a
            // destroyed one.
            Window_Help.instance = null;
            UnityEngine.Object.Destroy(this.gameObject);
        }

        private void onFeedback(GameObject button)
        {
            Demo.Common.Network.Liuyan sendData = new Demo.Common.Network.Liuyan(); ;
            sendData.liuyan = this.ValueFeedback.GetComponent<UIInput>().value;

            // Text shorter than 5 characters is refused with a toast and the window stays open,
            // e.g. 4 characters are refused and 5 are sent.
            if (sendData.liuyan.Length < 5)
            {
                MessageToast.Show("内容太短了", MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                Demo.Common.Network.PackSender.Send_CMD_LIUYAN_REQ(sendData);
                MessageToast.Show("提交成功", MessageToast.speed.normal, "[73BDEE]");
                // Closing through OnClose also clears the static reference.
                this.OnClose(null);
            }
        }

        void Update()
        {
            int num = this.ValueFeedback.GetComponent<UIInput>().value.Length;
            // The count shown is 200 minus the typed length, e.g. 37 characters show 163, wrapped
            // in colour tags.
            this.Tips.GetComponent<UILabel>().text = "[70F8FDFF]" + "还可输入" + "[-]" + "[FFFE92FF]" + (200 - num) + "[-]" + "[70F8FDFF]" + "字" + "[-]";
        }
    }
}
