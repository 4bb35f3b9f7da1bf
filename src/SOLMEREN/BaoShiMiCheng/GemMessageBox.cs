/*
 * Builds a modal message box from a prefab with up to three buttons: close, back and confirm.
 * Every Show overload funnels into the fullest one. That overload clones the prefab and stacks it
 * above the current top panel. It then chooses which buttons are visible and where they sit, fills
 * their texts, stores the caller's callbacks and parameters on the instance, and can start an
 * auto-close countdown. Start then wires each button: a click plays the button sound and destroys
 * the box, then runs the caller's delegate for that button, whose parameter is attached to the
 * button object.
 */
using UnityEngine;
using System.Collections;

namespace SOLMEREN.BaoShiMiCheng
{
    //簡單提示訊息面板
    public class GemMessageBox : BasePanel
    {
        //關閉按鈕
        public GameObject BtnClose;
        //返回按鈕
        public GameObject BtnBack;
        //確定按鈕
        public GameObject BtnConfirm;

        /// <summary>
        /// Per-button payloads. Show writes them after the clone exists, and Start copies each onto
        /// its button's GameObjectData so a delegate can read it from the clicked GameObject.
        /// </summary>
        private object paramClose;
        private object paramBack;
        private object paramConfirm;

        /// <summary>
        /// 按鈕類型
        /// </summary>
        public enum ButtonType
        {
            Close = 0,//關閉按鈕
            Back = 1,//返回取消按鈕
            Confirm = 2,//確定按鈕
            Back_Close = 3,//返回取消關閉按鈕
            Confirm_Close = 4,//確定關閉按鈕
            Back_Confirm = 5,//返回取消確定按鈕 （返回取消確定按鈕，如果只有兩個按鈕會很自然地排在左右兩邊）
            Confirm_Back = 6,//確定返回取消按鈕
            Back_Confirm_Close = 7,//返回取消確定關閉按鈕
            Confirm_Back_Close = 8,//確定返回取消關閉按鈕
        }

        public enum TitleType
        {
            Normal,//普通面板
            Surrenal,//勝利失敗面板
        }

        /// <summary>
        /// 皮肤类型
        /// </summary>
        public enum Skin
        {
            Normal, //普通面板
            PaTa,//爬塔面板
        }

        /// <summary>
        /// Caller callbacks. They stay null unless Show receives a non-null one, and adding a null
        /// delegate to onClick leaves the handler unchanged.
        /// </summary>
        private UIEventListener.VoidDelegate delegateOnClose;
        private UIEventListener.VoidDelegate delegateOnBack;
        private UIEventListener.VoidDelegate delegateOnConfirm;

        void Start()
        {
            // OnCancel is attached before the caller's delegates, so a click schedules the box for
            // destruction before the caller's code runs. Destroy is deferred to the end of the
            // frame, so that code still runs while the box exists.
            UIEventListener.Get(BtnClose).onClick += OnCancel;
            UIEventListener.Get(BtnBack).onClick += OnCancel;
            UIEventListener.Get(BtnConfirm).onClick += OnCancel;

            // These lines read the fields Show set. Start runs on the first frame after
            // activation, which is after Show has returned, so the callbacks and parameters are in
            // place by then.
            UIEventListener.Get(BtnClose).onClick += delegateOnClose;
            SOLMEREN.Lib.GameObjectData.Get(BtnClose).Data = paramClose;
            UIEventListener.Get(BtnBack).onClick += delegateOnBack;
            SOLMEREN.Lib.GameObjectData.Get(BtnBack).Data = paramBack;
            UIEventListener.Get(BtnConfirm).onClick += delegateOnConfirm;
            SOLMEREN.Lib.GameObjectData.Get(BtnConfirm).Data = paramConfirm;
        }

        void OnCancel(GameObject button)
        {
            BaoShiMiCheng_SoundList.PlayBtu();
            // Every button ends here, so no click leaves the box open.
            Destroy(this.gameObject);
        }

        void SetTitle(string title)
        {
        }

        void SetContent(string content)
        {
        }

        void SetContentPs(string content)
        {
        }

        /// <summary>
        /// 設置左邊按鈕文字
        /// </summary>
        /// <param name="text">文字内容</param>
        public void SetBackText(string text)
        {
            // Writes into the back button's child named Label. If that child is missing, Find
            // returns null and the call throws.
            GalveDor.TextAddFunc.SetText(BtnBack.transform.Find("Label").GetComponent<UILabel>(), text);
        }

        /// <summary>
        /// 設置右邊按鈕
        /// </summary>
        /// <param name="text">文字内容</param>
        public void SetConfirmText(string text)
        {
            GalveDor.TextAddFunc.SetText(BtnConfirm.transform.Find("Label").GetComponent<UILabel>(), text);
        }


        /// <summary>
        /// 设置关闭按钮回调
        /// </summary>
        /// <param name="onClose">On close.</param>
        public void SetCloseDelegate(UIEventListener.VoidDelegate onClose)
        {
            delegateOnClose = onClose;
        }
        /// <summary>
        /// 设置返回按鈕回调
        /// </summary>
        /// <param name="onBack"></param>
        public void SetBackDelegate(UIEventListener.VoidDelegate onBack)
        {
            delegateOnBack = onBack;
        }
        /// <summary>
        /// 設置確定按鈕回撥  
        /// </summary>
        /// <param name="onConfirm"></param>
        public void SetConfirmDelegate(UIEventListener.VoidDelegate onConfirm)
        {
            delegateOnConfirm = onConfirm;
        }
        /// <summary>
        /// Counts down from time to 0 with one second between steps, then closes through the close
        /// button path. For example, time 3 closes after about 3 seconds and time 0 closes at once.
        /// The caller's close delegate is not invoked here, because OnCancel is called directly
        /// rather than through a click.
        /// </summary>
        IEnumerator lateCancel(int time)
        {
            for (int i = time; i >= 0; i--)
            {
                setTimerLabel(i);

                if (i > 0)
                    yield return new WaitForSeconds(1);
            }
        }
        /// <summary>
        /// Only the final zero step does anything.
        /// </summary>
        void setTimerLabel(int val)
        {
            if (val == 0)
            {
                TimerEnd();
            }
        }
        void TimerEnd()
        {
            OnCancel(BtnClose);
        }
        /// <summary>
        /// 显示消息面板
        /// </summary>
        /// <param name="content"></param>
        public static void Show(string content)
        {
            // Takes its title from the config model's error message table and uses the single
            // close button.
            Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(10000022), content);
        }
        /// <summary>
        /// 显示消息面板
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        public static void Show(string title, string content)
        {
            // Defaults to one close button with no callbacks, no parameters and no auto-close.
            Show(title, content,
              ButtonType.Close, "关闭", null, null,
              "取消", null, null,
              "确定", null, null);
        }

        public static GameObject Show(string content,
          ButtonType buttonType,
          string btnStrClose = "关闭",
          UIEventListener.VoidDelegate onClose = null,
          object paramClose = null,
          string btnStrCancel = "取消",
          UIEventListener.VoidDelegate onBack = null,
          object paramBack = null,
          string btnStrConfirm = "确定",
          UIEventListener.VoidDelegate onConfirm = null,
          object paramConfirm = null
        )
        {
            // Supplies a fixed title string and forwards everything else unchanged.
            return Show("提示", content, buttonType,
              btnStrClose, onClose, paramClose,
              btnStrCancel, onBack, paramBack,
              btnStrConfirm, onConfirm, paramConfirm
            );
        }

        /// <summary>
        /// 显示消息面板
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="buttonType"></param>
        public static GameObject Show(string title, string content,
          ButtonType buttonType,
          string btnStrClose = "关闭",
          UIEventListener.VoidDelegate onClose = null,
          object paramClose = null,
          string btnStrCancel = "取消",
          UIEventListener.VoidDelegate onBack = null,
          object paramBack = null,
          string btnStrConfirm = "确定",
          UIEventListener.VoidDelegate onConfirm = null,
          object paramConfirm = null
        )
        {
            // Passes no extra content line, the default title type and skin, and -1 so that no
            // auto-close timer starts.
            return Show(title, content, string.Empty, buttonType, TitleType.Surrenal, Skin.Normal, -1,
              btnStrClose, onClose, paramClose,
              btnStrCancel, onBack, paramBack,
              btnStrConfirm, onConfirm, paramConfirm
            );
        }

        public static GameObject Show(string title, string content, string contentPs,
          ButtonType buttonType = ButtonType.Close,
          TitleType titleType = TitleType.Surrenal,
          Skin skin = Skin.Normal,
          int autoCloseTime = -1,
          string btnStrClose = "关闭",
          UIEventListener.VoidDelegate onClose = null,
          object paramClose = null,
          string btnStrCancel = "取消",
          UIEventListener.VoidDelegate onBack = null,
          object paramBack = null,
          string btnStrConfirm = "确定",
          UIEventListener.VoidDelegate onConfirm = null,
          object paramConfirm = null
        )
        {
            UIPanelTypeEnum type = UIPanelTypeEnum.GemMessageBox;
            GameObject prefab = GameObject.Instantiate
                (Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mGemMessageBox);

            // Parented to the UI manager's canvas with an identity transform, so the box appears
            // centered at the prefab's scale.
            prefab.transform.parent = UIManager.GetInstance.CanvasTransform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localEulerAngles = Vector3.zero;
            prefab.transform.localScale = Vector3.one;
            // Depth is set 50 above the current highest panel and sortingOrder mirrors it, so the
            // box draws over whatever is already open.
            prefab.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 50;
            prefab.GetComponent<UIPanel>().sortingOrder = prefab.GetComponent<UIPanel>().depth;
            prefab.SetActive(true);
            GemMessageBox mb = prefab.GetComponent<GemMessageBox>();

            switch (titleType)
            {
                case TitleType.Normal:
                    break;
                case TitleType.Surrenal:
                    break;
                default:
                    break;
            }

            // Captured before any repositioning. position1 is the back button's starting slot and
            // position2 is confirm's, and every layout below is built from these two points.
            Vector3 position1 = mb.BtnBack.transform.localPosition;
            Vector3 position2 = mb.BtnConfirm.transform.localPosition;

            switch (buttonType)
            {
                case ButtonType.Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(false);
                    mb.BtnConfirm.SetActive(false);
                    break;
                case ButtonType.Back:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(false);
                    // A lone back or confirm button moves to the midpoint of the two slots, so
                    // slots at x -100 and 100 put it at x 0.
                    mb.BtnBack.transform.localPosition = (position1 + position2) / 2f;
                    break;
                case ButtonType.Confirm:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(false);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnConfirm.transform.localPosition = (position1 + position2) / 2f;
                    break;
                case ButtonType.Back_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(false);
                    mb.BtnBack.transform.localPosition = (position1 + position2) / 2f;
                    break;
                case ButtonType.Confirm_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(false);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnConfirm.transform.localPosition = (position1 + position2) / 2f;
                    break;
                case ButtonType.Back_Confirm:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(true);
                    // Back_Confirm swaps the two buttons, putting back in confirm's slot and
                    // confirm in back's. The Confirm_ layouts keep the prefab positions.
                    mb.BtnBack.transform.localPosition = position2;
                    mb.BtnConfirm.transform.localPosition = position1;
                    break;
                case ButtonType.Confirm_Back:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(true);
                    break;
                case ButtonType.Back_Confirm_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnBack.transform.localPosition = position2;
                    mb.BtnConfirm.transform.localPosition = position1;
                    break;
                case ButtonType.Confirm_Back_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(true);
                    break;
                default:
                    break;
            }

            mb.SetTitle(title);
            mb.SetContent(content);
            mb.SetContentPs(contentPs);

            // A null label leaves the prefab's text in place.
            if (btnStrCancel != null)
            {
                mb.SetBackText(btnStrCancel);
            }

            if (btnStrConfirm != null)
            {
                mb.SetConfirmText(btnStrConfirm);
            }

            // Null callbacks are skipped, so the box keeps whatever delegate it already holds.
            if (onClose != null)
            {
                mb.SetCloseDelegate(onClose);
            }

            if (onBack != null)
            {
                mb.SetBackDelegate(onBack);
            }

            if (onConfirm != null)
            {
                mb.SetConfirmDelegate(onConfirm);
            }

            // Set after the clone is active but before Start runs, because Start copies them onto
            // the buttons.
            mb.paramClose = paramClose;
            mb.paramBack = paramBack;
            mb.paramConfirm = paramConfirm;

            // Any value of 0 or more starts the countdown. A negative value leaves the box open
            // until a button is clicked.
            if (autoCloseTime >= 0)
            {
                mb.StartCoroutine(mb.lateCancel(autoCloseTime));
            }

            // Returns the clone's GameObject, not its GemMessageBox component.
            return prefab;
        }
    }
}
