/*
 * Shows one reusable tooltip with an arrow pointing at a given position. Show creates the widget
 * once under the UI canvas and sizes the text to the requested width and its preferred height. The
 * background gets 20 units of padding on each side. The arrow is then placed and rotated on the
 * side set by tipArrow, and the whole tip is shifted next to the position. A positive speed starts
 * a coroutine that destroys the widget after that many milliseconds, and the close button does the
 * same.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SOLMEREN.Lib;

namespace SOLMEREN.Tip
{
    public class TipsWidget : MonoBehaviour
    {
        static TipsWidget _instance;
        public Image bgImg;
        public Image Jiantou;
        public Text txtContent;
        public Button btnClose;

        public enum TipSkin
        {
            Normal,
        }

        public enum TipSpeed
        {
            verySlow = 5000,
            slow = 3000,
            normal = 1000,
            fast = 500,
        }

        void Start()
        {
            if (btnClose != null)
                UIEventListener.Get(btnClose.gameObject).onClick = OnCancel;
        }

        //显示普通提示面板
        public static TipsWidget Show(Vector3 position, string content, int txtWidth = 100, TipArrow tipArrow = TipArrow.UP)
        {
            return Show(position, content, txtWidth, tipArrow, TipSpeed.slow);
        }

        //创建提示文字
        public static TipsWidget Show(Vector3 position, string content, int textWidth, TipArrow tipArrow, TipSpeed speedTmp, TipSkin skin = TipSkin.Normal)
        {
            UIPanelTypeEnum tipsWidget = UIPanelTypeEnum.TipsWidget;

            // Normal is the only skin, so this always selects the TipsWidget panel type.
            switch (skin)
            {
                case TipSkin.Normal:
                    tipsWidget = UIPanelTypeEnum.TipsWidget;
                    break;
                default:
                    break;
            }
            if (_instance == null)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(tipsWidget)));
                obj.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                _instance = obj.GetComponent<TipsWidget>();
            }

            Image bgImg = _instance.bgImg.GetComponent<Image>();
            Text txtContent = _instance.txtContent.GetComponent<Text>();
            Image jiantou = _instance.Jiantou.GetComponent<Image>();

            RectTransform rectBg = bgImg.GetComponent<RectTransform>();
            RectTransform txtCotent2 = txtContent.GetComponent<RectTransform>();
            RectTransform rectJiantou = jiantou.GetComponent<RectTransform>();

            txtCotent2.sizeDelta = new Vector2(textWidth, 0);
            txtContent.text = content;
            // Width is set first so that preferredHeight is measured with wrapping at that width;
            // the height is then set to the measured value.
            txtCotent2.sizeDelta = new Vector2(txtCotent2.sizeDelta[0], txtContent.preferredHeight);
            // Example: a text width of 100 and a text height of 30 give a 140 by 70 background.
            rectBg.sizeDelta = new Vector2(textWidth + 40, txtContent.preferredHeight + 40);
            int wdithBg = (int)rectBg.sizeDelta[0];
            int heightBg = (int)rectBg.sizeDelta[1];
            int wdithJian = (int)rectJiantou.sizeDelta[0];
            int heightJian = (int)rectJiantou.sizeDelta[1];
            int adjustX = 0;
            int adjustY = 0;

            int jiantouX = 0;
            int jiantouY = 0;

            switch (tipArrow)
            {
                case TipArrow.UP:
                    // For UP the arrow sits 2 units past the background's lower edge, so a 70-high
                    // background gives y = -37.
                    jiantouY = -(heightBg >> 1) - 2;
                    adjustY = 10;
                    _instance.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, -90);
                    break;

                case TipArrow.DOWN:
                    jiantouY = (heightBg >> 1) + 2;
                    adjustY = -10;
                    _instance.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    break;

                case TipArrow.RIGHT:
                    // For RIGHT the arrow sits 8 units past the background's left edge, so a
                    // 140-wide background gives x = -78.
                    jiantouX = -(wdithBg >> 1) - 8;
                    adjustX = 15;
                    _instance.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    break;

                case TipArrow.LEFT:
                    jiantouX = (wdithBg >> 1) + 8;
                    adjustX = -15;
                    _instance.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    break;

                default:
                    break;
            }

            _instance.Jiantou.transform.localPosition = new Vector3(jiantouX, jiantouY);
            // The arrow offset is reversed and a small nudge added; for UP, -(-37) + 10 moves the
            // tip 47 up from position.
            _instance.transform.position = position + new Vector3(adjustX - jiantouX, adjustY - jiantouY);

            // TipSpeed values are milliseconds; slow, the default, closes after 3 seconds.
            if (speedTmp > 0)
            {
                // Each call starts another timer on the shared widget, so an earlier timer can
                // close a tip that was shown later.
                _instance.StartCoroutine(_instance.AutoCancel((int)speedTmp * 0.001f));
            }
            return _instance;
        }

        IEnumerator AutoCancel(float time = 0)
        {
            yield return new WaitForSeconds(time);
            OnCancel(null);
        }

        public void OnCancel(GameObject go)
        {
            Destroy(this.gameObject);
        }
    }
}
