/*
 * Builds a modal message box from a prefab and handles closing it. Show instantiates the box under
 * the UI root and fills in its title, content, note and button labels. It stores the callbacks and
 * parameters, arranges the buttons by a type code, and can start a countdown that closes the box.
 * The stored callbacks are hooked to the buttons only in Start, which Unity defers until after
 * Show returns. Closing by button, backdrop or countdown goes through OnCancel, which clears the
 * static instance and destroys the box. ShowResultReasonCode turns server reason codes into titled
 * boxes.
 */
using UnityEngine;

using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View{
    public partial class MessageBox : MonoBehaviour
    {
        /// <summary>
        /// Holds the most recently shown box. Each Show overwrites it, and OnCancel sets it to
        /// null.
        /// </summary>
        public static GameObject instance = null;
        public GameObject back;
        public GameObject zhezhao;                      // 遮罩
        public GameObject labelTitle;                   // 标题
        public GameObject labelContent;                 // 内容
        public GameObject labelContentPs;                 // 内容
        public GameObject buttonBack;                   // 返回按钮
        public GameObject buttonConfirm;                // 确定按钮

        public object paramBack;                        // 返回的数据
        public object paramConfirm;                     // 确定的数据

        private UIEventListener.VoidDelegate delegateOnBack;       // 返回的回调
        private UIEventListener.VoidDelegate delegateOnConfirm;    // 确定的回调

        void Start()
        {
            // OnCancel is added before the caller's delegate, so Destroy is already requested when
            // the callback runs. Both the backdrop and the back button act as back.
            UIEventListener.Get(back).onClick        += OnCancel;
            UIEventListener.Get(buttonBack).onClick  += OnCancel;
            UIEventListener.Get(back).onClick        += this.delegateOnBack;
            UIEventListener.Get(buttonBack).onClick  += this.delegateOnBack;
            // The back parameter is stored on the back button through GameObjectData. A click on
            // the backdrop passes the backdrop, not that button, to the callback.
            GameObjectData.Get(this.buttonBack).Data  = paramBack;
            
            UIEventListener.Get(buttonConfirm).onClick += OnCancel;
            UIEventListener.Get(buttonConfirm).onClick += this.delegateOnConfirm;
            GameObjectData.Get(this.buttonConfirm).Data = paramConfirm;
        }
        
        void OnCancel(GameObject button)
        {
            MessageBox.instance = null;
            Destroy(gameObject);
        }
        
        void SetTitle(string title)
        {
            labelTitle.GetComponent<UILabel>().text = title;
        }

        void SetContent(string content)
        {
            labelContent.GetComponent<UILabel>().text = content;
        }

        void SetContentPs(string content)
        {
            labelContentPs.GetComponent<UILabel>().text = content;
        }

        public void SetBackText(string text)
        {
            // Expects a child named Label under the button.
            buttonBack.transform.Find("Label").GetComponent<UILabel>().text = text;
        }

        public void SetConfirmText(string text)
        {
            buttonConfirm.transform.Find("Label").GetComponent<UILabel>().text = text;
        }

        public void SetBackDelegate(UIEventListener.VoidDelegate onBack)
        {
            this.delegateOnBack = onBack;
        }
        
        public void SetConfirmDelegate(UIEventListener.VoidDelegate onConfirm)
        {
            this.delegateOnConfirm = onConfirm;
        }
        


        public static void Show(string title, string content, int ButtonType = 1, string btnStrCancel = "返 回", 
                                UIEventListener.VoidDelegate onBack = null, object paramBack = null , 
                                string btnStrConfirm = "确 认", UIEventListener.VoidDelegate onConfirm = null, object paramConfirm = null,
                                string ps = "" , int autoCloseTime = 0 ,int pifuType = 0 )
        {
            // Empty or whitespace-only content shows nothing and leaves instance unchanged. A null
            // content throws here.
            if (content.Trim().Length <= 0) return;

            // 显示
            ResKey _msgboxStr = ResKey.Common_Widget_MessageBox;
            // pifuType 1 picks the alternate prefab. Every other value uses the default one.
            if(pifuType == 1){
                _msgboxStr = ResKey.Common_Widget_MessageBoxA;
            }
            GameObject prefab = ResManager.getOne().Load(_msgboxStr, string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            
            MessageBox box = instance.GetComponent<MessageBox>();
            box.SetTitle(title);
            box.SetContent(content);
            box.SetContentPs(ps);
            box.SetBackText(btnStrCancel);
            box.SetConfirmText(btnStrConfirm);
            box.SetBackDelegate(onBack);
            box.SetConfirmDelegate(onConfirm);
            box.paramBack = paramBack;
            box.paramConfirm = paramConfirm;

            //Depth阴影专用
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            // Depth is 50 above PanelDepth's value, with sorting order 400. Toasts use the same
            // depth offset with order 600.
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            // The prefab positions are captured before any swap, so the single-button layouts can
            // center on their midpoint.
            Vector3 backPos = box.buttonBack.transform.localPosition;
            Vector3 confirmPos = box.buttonConfirm.transform.localPosition;



            //常规显示方式
            //1为单一返回
            //2为单一确认
            //3为双项
            //4为反双项
            if(ButtonType == 4){
                // Type 4 trades the two positions, so back sits where confirm was laid out.
                box.buttonBack.transform.localPosition = confirmPos;
                box.buttonConfirm.transform.localPosition = backPos;
                box.buttonBack.SetActive(true);
                box.buttonConfirm.SetActive(true);
            }else if(ButtonType == 3){
                box.buttonBack.SetActive(true);
                box.buttonConfirm.SetActive(true);
            }else if(ButtonType == 2){
                box.buttonConfirm.SetActive(true);
                box.buttonBack.SetActive(false);
                box.buttonConfirm.transform.localPosition = (backPos + confirmPos) /2;
            }else if(ButtonType == 0){
                // Type 0 hides both buttons, so the box closes only through the backdrop or a
                // countdown.
                box.buttonConfirm.SetActive(false);
                box.buttonBack.SetActive(false);
            }else{
                // Any value outside 0 to 4, not just 1, falls into the back-only layout. The lone
                // button is centered at the midpoint; for example, (-150,-100) and (150,-100) give
                // (0,-100).
                box.buttonConfirm.SetActive(false);
                box.buttonBack.SetActive(true);
                box.buttonBack.transform.localPosition = (backPos + confirmPos) /2;
            }

            //倒计时结束关闭
            if(autoCloseTime >0){
                // LeanTween feeds a value running from autoCloseTime down to 0 over autoCloseTime
                // seconds into setTimerLabel on each update.
                LeanTween.value(instance ,instance.GetComponent<MessageBox> ().setTimerLabel ,autoCloseTime ,0, autoCloseTime);
            }

        }

        /// <summary>
        /// 倒计时关闭MessageBox
        /// </summary>
        /// <param name="val">Value.</param>
        void setTimerLabel(float val){
            // The cast truncates, so 2.7 seconds left shows as 2. The countdown text replaces any
            // ps note passed to Show.
            labelContentPs.GetComponent<UILabel>().text = "（"+ (int)val + "秒后自动关闭）";
            if(val == 0){
                TimerEnd();
            }
        }

        /// <summary>
        /// 倒计时结束的回调
        /// </summary>
        void TimerEnd(){
            // Passes the backdrop as the clicked object. Only OnCancel runs, not the caller's back
            // delegate.
            OnCancel(back);
        }
        


        /// <summary>
        /// 显示服务器返回的提示信息
        /// </summary>
        /// <param name="result">Result.</param>
        public static void ShowResultReasonCode(ResultResponse result, string title = "")
        {
            // Known reason codes get fixed titles, and the passed title is used only in the final
            // fallback. Not-enough-gold uses the swapped two-button layout, with a confirm button
            // that opens the mall through recharge.
            if (result.reasonCode == (int)ReasonType.NotEnoughGold)   // 您的金币不够
            {
                MessageBox.Show("金币不足",result.reason, 4, "返回", null, null , "去充值",recharge);
            }
            else if (result.reasonCode == (int)ReasonType.NotEnoughCannonMultiple)     // 您的炮倍不够
            {
                MessageBox.Show("炮倍不足", result.reason,1,"返回");
            }
            else if (result.reasonCode == (int)ReasonType.RoomFull)     // 房间已满
            {
                MessageBox.Show("房间已满", result.reason,1,"返回");
            }
            else if (result.reasonCode == (int)ReasonType.GoldOutDif)     // 太多金币了
            {
                MessageBox.Show("金币太多了", result.reason,1,"返回");
            }
            else if (result.reasonCode == (int)ReasonType.CanootBuyShouQiPs)
            {
                MessageBox.Show("炮倍数太高了", result.reason, 1, "返回");
            }
            else
            {
                MessageBox.Show(title,result.reason,1,"返回");
            }
        }
        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="go">Go.</param>
        public static void recharge(GameObject go){
            Window_Mall.show (12);
        }
    }
}
