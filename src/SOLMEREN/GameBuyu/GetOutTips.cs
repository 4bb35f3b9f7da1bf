/*
 * Counts down an idle timer and shows a warning panel before the player is forced out of the
 * fishing scene for not firing. Update recomputes the time left every tenth frame from lastTick.
 * MarkLastFire resets lastTick each time MousePos sends a shot.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu {
    public class GetOutTips : MonoBehaviour {

        public GameObject tipPanel;
        public UILabel labelContent;
        private string tipsContent = "你长时间未发炮，将要被强制离开捕鱼场景，剩余";

        private long lastTick;
        /// <summary>
        /// Both limits use 10,000,000 ticks per second, the same divisor the label uses for
        /// display: 600 seconds to removal, with the warning shown during the last 30.
        /// </summary>
        private long getOutTime = 600 * 10000000L;
        private long warningTime = 30 * 10000000L;

        private int iframe;
        private bool lastShow;
        void Start() {
            lastTick = ServerTime.GetOne().GetLocalTimeTick();
        }

        void Update() {
            if (iframe++ % 10 == 0) {
                long work = getOutTime - (ServerTime.GetOne().GetLocalTimeTick() - lastTick);
                work = work > 0 ? work : 0;//设置为非负
                bool isShow=false;
                if (work < warningTime) {
                    // Example: 12 seconds left gives work 120,000,000, which is below the
                    // 300,000,000 warning threshold, so the label ends in 12.
                    labelContent.text = YLanguage.Translate(tipsContent) + work / 10000000L;
                    isShow = true;
                } else {
                    isShow = false;
                }
                // The panel is toggled only when the state changes, so SetActive is not called
                // again while the state stays the same.
                if (lastShow != isShow) {
                    lastShow = isShow;
                    tipPanel.SetActive(isShow);
                }
                
            }
        }

        public static GetOutTips GetOne() {
            GameObject work = GameObject.Find("GetOutTips");
            if (work != null) {
                return work.GetComponent<GetOutTips>();
            }
            return null;
        }

        public void MarkLastFire() {
            lastTick = ServerTime.GetOne().GetLocalTimeTick();
        }
    }
}
