/*
 * Builds a modal prompt panel from a prefab or a scene template, places it on the UI canvas above
 * the current top panel, and fills in its title, text, visible buttons and button handlers.
 * Callers use the static Show overloads, which all lead into the longest one. That overload stores
 * the custom delegates and parameters on the clone's MessageBox. Start wires them to the buttons
 * when Unity starts the component, which happens after Show has returned. Every button first
 * closes the panel and then runs its custom handler. A non-negative auto-close time starts a
 * per-second countdown that closes the panel when it reaches zero.
 */
using System.Collections;
using UnityEngine;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.Common.View
{
    public class MessageBox : BasePanel
    {
        /// <summary>
        /// The three button objects. Which of them are active, and where Back and Confirm sit, is
        /// decided per call in Show.
        /// </summary>
        public GameObject BtnClose;
        public GameObject BtnBack;
        public GameObject BtnConfirm;

        public GameObject labelTitle;
        public GameObject labelContent;
        public GameObject labelContentPs;
        public GameObject TitleNormal;
        public GameObject TitleSurrenal;

        /// <summary>
        /// Extra labels for the card-exchange layout. Show hides their title, and
        /// UpJDCardMessageBox fills them in.
        /// </summary>
        public UILabel JDCardTitle;
        public UILabel JDCardName;
        public UILabel JDCardPhone;
        public UILabel JDCardDownMsg;

        /// <summary>
        /// Show sets these parameters on each new clone. Start then attaches each one to its
        /// matching button through GameObjectData.
        /// </summary>
        private object paramClose;
        private object paramBack;
        private object paramConfirm;

        /// <summary>
        /// Show sets these custom click handlers only when the caller passes one. Start subscribes
        /// them after OnCancel.
        /// </summary>
        UIEventListener.VoidDelegate delegateOnClose;
        UIEventListener.VoidDelegate delegateOnBack;
        UIEventListener.VoidDelegate delegateOnConfirm;

        /// <summary>
        /// Start runs after the synchronous Show call has finished, so the delegate and parameter
        /// fields are already set by then. Each button's click list has OnCancel first and the
        /// custom delegate second. Delegates run in subscription order, and Unity defers Destroy
        /// until after the current frame, so the custom handler still runs after OnCancel has
        /// scheduled the panel's removal. A null delegate field adds nothing.
        /// </summary>
        void Start()
        {
            // 关闭
            UIEventListener.Get(BtnClose).onClick += OnCancel;

            // 关闭
            UIEventListener.Get(BtnBack).onClick += OnCancel;

            // 关闭
            UIEventListener.Get(BtnConfirm).onClick += OnCancel;

            // 定制关闭事件
            UIEventListener.Get(BtnClose).onClick += delegateOnClose;

            // 定制关闭参数
            GameObjectData.Get(BtnClose).Data = paramClose;

            // 定制取消事件
            UIEventListener.Get(BtnBack).onClick += delegateOnBack;

            // 定制取消参数
            GameObjectData.Get(BtnBack).Data = paramBack;

            // 定制确定事件
            UIEventListener.Get(BtnConfirm).onClick += delegateOnConfirm;

            // 定制确定参数
            GameObjectData.Get(BtnConfirm).Data = paramConfirm;
        }
        /// <summary>
        /// 取消显示面板
        /// </summary>
        /// <param name="button"></param>
        private void OnCancel(GameObject button)
        {
            // This destroys the whole cloned panel object, not just the button. Unity performs the
            // destruction at the end of the frame.
            Destroy(gameObject);
        }

        /// <summary>
        /// 修改标题为指定文字
        /// </summary>
        /// <param name="title"></param>
        private void SetTitle(string title)
        {
            // The title label object is expected to carry a UILabel component.
            labelTitle.GetComponent<UILabel>().SetText(title);
        }
        /// <summary>
        /// 修改提示内容
        /// </summary>
        /// <param name="content"></param>
        private void SetContent(string content)
        {
            // The label is reset to centred first, because the alignment from an earlier call
            // would otherwise remain.
            labelContent.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
            // Text longer than 19 characters is switched to left alignment and indented with seven
            // leading spaces. For example, a 25-character message is shown left-aligned as 32
            // characters, while a 10-character one stays centred and unchanged.
            if(content.Length > 19)
            {
                labelContent.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
                content = "       " + content;
            }
            // The text is wrapped in an NGUI colour tag, and [-] closes the tag.
            labelContent.GetComponent<UILabel>().SetText("[3486B2FF]" + content + "[-]");
        }
        /// <summary>
        /// 修改提示内容
        /// </summary>
        /// <param name="content"></param>
        private void SetContentPs(string content)
        {
            // This follows the same 19-character rule as SetContent, but adds no colour tag. The
            // shorter Show overloads pass an empty string, which stays centred and blank.
            labelContentPs.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
            if (content.Length > 19)
            {
                labelContentPs.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
                content = "       " + content;
            }
            labelContentPs.GetComponent<UILabel>().SetText(content);
        }

        public void SetBackText(string text)
        {
            // The button text is on a child object named "Label" under the button.
            BtnBack.transform.Find("Label").GetComponent<UILabel>().SetText(text);
        }

        public void SetConfirmText(string text)
        {
            BtnConfirm.transform.Find("Label").GetComponent<UILabel>().SetText(text);
        }

        /// <summary>
        /// The handler is only stored here. It takes effect once Start subscribes it, so calling
        /// this after Start has run changes nothing on the button.
        /// </summary>
        public void SetCloseDelegate(UIEventListener.VoidDelegate onClose)
        {
            delegateOnClose = onClose;
        }

        public void SetBackDelegate(UIEventListener.VoidDelegate onBack)
        {
            delegateOnBack = onBack;
        }

        public void SetConfirmDelegate(UIEventListener.VoidDelegate onConfirm)
        {
            delegateOnConfirm = onConfirm;
        }

        /// <summary>
        /// 关闭计时器（通用<带确认关闭按钮>的文本提示窗口）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        IEnumerator lateCancel(int time)
        {
            // This counts down from time to 0 inclusive and waits one second between steps, but
            // not after the last step. With time 3, the label shows 3, 2, 1 and 0 over three
            // seconds, and showing 0 closes the panel. With time 0, the panel closes inside
            // StartCoroutine's first step.
            for (int i = time; i >= 0; i--)
            {
                setTimerLabel(i);
                if (i > 0)
                {
                    yield return new WaitForSeconds(1.0f);
                }
            }
        }
        /// <summary>
        /// 显示计时
        /// </summary>
        /// <param name="val"></param>
        private void setTimerLabel(int val)
        {
            // The countdown overwrites whatever SetContentPs put in the secondary label. It writes
            // a full-width opening parenthesis, the number, then the configured message with id
            // 10000020.
            labelContentPs.GetComponent<UILabel>().SetText("（" + val + Singleton<CfgModel>.Instance.GetErrMsg(10000020));
            if (val == 0)
            {
                // Reaching zero is what ends the countdown. Any value above zero only updates the
                // label.
                TimerEnd();
            }
        }
        /// <summary>
        /// 计时器回调，调用默认取消事件
        /// </summary>
        private void TimerEnd()
        {
            // This closes the panel by calling OnCancel directly, not through a click. The custom
            // close delegate and its parameter are therefore not invoked on auto close.
            OnCancel(BtnClose);
        }

        /// <summary>
        /// 弹出信息窗口
        /// </summary>
        static public void Show(string content)
        {
            // The title comes from the configured message with id 10000022.
            Show(Singleton<CfgModel>.Instance.GetErrMsg(10000022), content);
        }

        /// <summary>
        /// 弹出信息窗口
        /// </summary>
        static public void Show(string title, string content)
        {
            // This uses a single Close button, the Normal skin and the default button texts.
            Show(title, content, ButtonType.Close, Skin.Normal, "关闭", null, null, "取消", null, null, "确定", null, null);
        }

        /// <summary>
        /// 弹出信息窗口
        /// </summary>
        static public GameObject Show(string content, ButtonType buttonType, Skin skin, string btnStrClose = "关闭", UIEventListener.VoidDelegate onClose = null, object paramClose = null, string btnStrCancel = "取消", UIEventListener.VoidDelegate onBack = null, object paramBack = null, string btnStrConfirm = "确定", UIEventListener.VoidDelegate onConfirm = null, object paramConfirm = null)
        {
            // This uses a fixed title string and otherwise passes everything through unchanged.
            return Show("提示", content, buttonType, skin, btnStrClose, onClose, paramClose, btnStrCancel, onBack, paramBack, btnStrConfirm, onConfirm, paramConfirm);
        }

        /// <summary>
        /// 弹出信息窗口
        /// </summary>
        static public GameObject Show(string title, string content, ButtonType buttonType, Skin skin, string btnStrClose = "关闭", UIEventListener.VoidDelegate onClose = null, object paramClose = null, string btnStrCancel = "取消", UIEventListener.VoidDelegate onBack = null, object paramBack = null, string btnStrConfirm = "确定", UIEventListener.VoidDelegate onConfirm = null, object paramConfirm = null)
        {
            // The secondary text is left empty, the Surrenal title style is used, and auto close
            // is disabled with -1.
            return Show(title, content, string.Empty, buttonType, TitleType.Surrenal, skin, -1, btnStrClose, onClose, paramClose, btnStrCancel, onBack, paramBack, btnStrConfirm, onConfirm, paramConfirm);
        }

        /// <summary>
        /// 通用<带确认关闭按钮>的文本提示窗口
        /// <content="提示内容" autoCloseTime="自动关闭的时间>0则有效,显示数字”（3秒自动关闭）“"/>
        /// </summary>
        static public GameObject Show(string title, string content, string contentPs, ButtonType buttonType = ButtonType.Close, TitleType titleType = TitleType.Surrenal, Skin skin = Skin.Normal, int autoCloseTime = -1, string btnStrClose = "关闭", UIEventListener.VoidDelegate onClose = null, object paramClose = null, string btnStrCancel = "取消", UIEventListener.VoidDelegate onBack = null, object paramBack = null, string btnStrConfirm = "确定", UIEventListener.VoidDelegate onConfirm = null, object paramConfirm = null)
        {
            // 面板类型
            GameObject messageBoxPanel = null;
            // Normal loads the panel prefab from Resources by the path UIManager gives for the
            // panel type. PaTa instead clones a "PaTaMessageBox" child found under the tower
            // controller's panel.
            switch (skin)
            {
                case Skin.Normal:
                    {
                        UIPanelTypeEnum resName = UIPanelTypeEnum.MessageBox;
                        messageBoxPanel = Resources.Load(UIManager.GetInstance.GetPanelPath(resName)) as GameObject;
                    }
                    break;
                case Skin.PaTa:
                    messageBoxPanel = Global.FindChild(Singleton<NewPaTa.NewPaTaController>.Instance.mNewPaTaPanel.transform, "PaTaMessageBox");
                    break;
                default:
                    break;
            }

            // 克隆面板到当前主界面下
            GameObject box = Instantiate(messageBoxPanel) as GameObject;
            // The clone is parented to the UI canvas, and its local transform is reset so it sits
            // centred and unrotated at scale 1.
            box.transform.parent = UIManager.GetInstance.CanvasTransform;
            box.transform.localPosition = Vector3.zero;
            box.transform.localEulerAngles = Vector3.zero;
            box.transform.localScale = Vector3.one;
            
            // Adding 50 to the highest current panel depth places the box above every open panel.
            // The sorting order is set to the same depth, so sorting agrees with depth.
            box.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 50;
            box.GetComponent<UIPanel>().sortingOrder = box.GetComponent<UIPanel>().depth;
            MessageBox mb = box.GetComponent<MessageBox>();

            // 显示面板
            box.SetActive(true);

            // Both title styles are hidden first, so at most one of them ends up visible.
            mb.TitleNormal.SetActive(false);
            mb.TitleSurrenal.SetActive(false);

            // 修正标题
            switch (titleType)
            {
                case TitleType.Normal:
                    mb.TitleNormal.SetActive(true);
                    break;
                case TitleType.Surrenal:
                    mb.TitleSurrenal.SetActive(true);
                    break;
                default:
                    break;
            }

            // 修正按钮
            Vector3 posLeftBtn = mb.BtnBack.transform.localPosition;
            Vector3 posRightBtn = mb.BtnConfirm.transform.localPosition;
            // A lone Back or Confirm button is moved to the midpoint of the two slots. For
            // example, slots at (-150, y) and (150, y) give (0, y). Back_Confirm and
            // Back_Confirm_Close swap the two buttons, putting Confirm on the left. Confirm_Back
            // and Confirm_Back_Close keep the prefab layout. The Close button is only shown or
            // hidden, never moved.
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
                    mb.BtnBack.transform.localPosition = (posLeftBtn + posRightBtn) / 2;
                    break;
                case ButtonType.Confirm:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(false);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnConfirm.transform.localPosition = (posLeftBtn + posRightBtn) / 2;
                    break;
                case ButtonType.Back_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(false);
                    mb.BtnBack.transform.localPosition = (posLeftBtn + posRightBtn) / 2;
                    break;
                case ButtonType.Confirm_Close:
                    mb.BtnClose.SetActive(true);
                    mb.BtnBack.SetActive(false);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnConfirm.transform.localPosition = (posLeftBtn + posRightBtn) / 2;
                    break;
                case ButtonType.Back_Confirm:
                    mb.BtnClose.SetActive(false);
                    mb.BtnBack.SetActive(true);
                    mb.BtnConfirm.SetActive(true);
                    mb.BtnBack.transform.localPosition = posRightBtn;
                    mb.BtnConfirm.transform.localPosition = posLeftBtn;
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
                    mb.BtnBack.transform.localPosition = posRightBtn;
                    mb.BtnConfirm.transform.localPosition = posLeftBtn;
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
            // A null text leaves the button's existing label from the prefab in place.
            if (btnStrCancel != null)
                mb.SetBackText(btnStrCancel);
            if (btnStrConfirm != null)
                mb.SetConfirmText(btnStrConfirm);
            // A null delegate leaves the field unset, so that button only closes the panel.
            if (onClose != null)
                mb.SetCloseDelegate(onClose);
            if (onBack != null)
                mb.SetBackDelegate(onBack);
            if (onConfirm != null)
                mb.SetConfirmDelegate(onConfirm);
            // The parameters are copied even when null, and Start later attaches them to the
            // buttons.
            mb.paramClose = paramClose;
            mb.paramBack = paramBack;
            mb.paramConfirm = paramConfirm;

            // The card-exchange title starts hidden. UpJDCardMessageBox shows it again.
            mb.JDCardTitle.gameObject.SetActive(false);

            // Any value of 0 or more starts the countdown, and the default of -1 disables it.
            if (autoCloseTime >= 0)
            {
                mb.StartCoroutine(mb.lateCancel(autoCloseTime));
            }

            return box;
        }

        public void UpJDCardMessageBox(string itemName, string cName, string cPhone)
        {
            // Both standard content labels are blanked, so only the card-exchange labels show
            // text. The card title is the only one of those labels that this method switches on;
            // the name, phone and footer labels are just given text.
            labelContent.GetComponent<UILabel>().SetText(string.Empty);
            labelContentPs.GetComponent<UILabel>().SetText(string.Empty);

            JDCardTitle.gameObject.SetActive(true);
            JDCardTitle.SetText("请确认使用以下信息兑换" + itemName);
            JDCardName.SetText("姓名：" + cName);
            JDCardPhone.SetText("电话号码：" + cPhone);
            JDCardDownMsg.SetText("提交申请后，可在兑换记录里查看兑换进度~\n兑换成功后将通过短信方式在3-5工作日陆续发放至您预留手机号~");
        }

        #region 常数
        /// <summary>
        /// 按钮类型
        /// </summary>
        public enum ButtonType
        {
            /// <summary>
            /// 只有关闭按钮
            /// </summary>
            Close,
            /// <summary>
            /// 只有左按钮
            /// </summary>
            Back,
            /// <summary>
            /// 只有右按钮
            /// </summary>
            Confirm,
            /// <summary>
            /// 只有左右按钮
            /// </summary>
            Back_Close,
            /// <summary>
            /// 只有左右按钮
            /// </summary>
            Confirm_Close,
            /// <summary>
            /// 只有左右按钮
            /// </summary>
            Back_Confirm,
            /// <summary>
            /// 只有左右按钮
            /// </summary>
            Confirm_Back,
            /// <summary>
            /// 有左中右三按钮
            /// </summary>
            Back_Confirm_Close,
            /// <summary>
            /// 有左中右三按钮
            /// </summary>
            Confirm_Back_Close
        }

        /// <summary>
        /// 皮肤
        /// </summary>
        public enum Skin
        {
            /// <summary>
            /// 普通的
            /// </summary>
            Normal,
            /// <summary>
            /// 怕塔的
            /// </summary>
            PaTa,
        }

        /// <summary>
        /// 标题
        /// </summary>
        public enum TitleType
        {
            /// <summary>
            /// 普通标题
            /// </summary>
            Normal,
            /// <summary>
            /// 手稚标题
            /// </summary>
            Surrenal,
        }
        #endregion
    }
}
