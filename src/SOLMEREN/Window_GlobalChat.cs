/*
 * Shows global chat reports as a banner queue. AddNotice creates one panel instance when none
 * exists, inserts each report by VIP level, and starts playback when it has just built the panel.
 * Each Window_GlobalChatText label calls AnimationEnd when its display time is over. AnimationEnd
 * drops the head of the queue and starts the next report on the other of two labels, so one slides
 * out while the next slides in. When the queue empties, lateClose waits half a second and destroys
 * the panel unless new reports have arrived. Reports are ignored in the two BaoShiMiCheng game
 * types and when the message contains "{face".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN
{
    public class Window_GlobalChat : MonoBehaviour
    {
        public GameObject TextLabel;
        public GameObject TextLabelReady;
        /// <summary>
        /// Index 0 is the report on screen; it stays in the list until its label finishes.
        /// </summary>
        public List<ReportGroupMsg> notices = new List<ReportGroupMsg>();

        private void Start()
        {
        }

        /// <summary>
        /// The single live panel; null means the next AddNotice builds a new one.
        /// </summary>
        private static GameObject instance = null;

        public static void AddNotice(ReportGroupMsg notice)
        {
            if (Game.GetOne().GetGameType() == GameType.BaoShiMiCheng || Game.GetOne().GetGameType() == GameType.BaoShiMiCheng_BingJing) {
                return;
            }
            
            if (notice.ChatMsg.IndexOf("{face") >= 0) {
                return;
            }
            
            bool isnew = false;
            if (instance == null) {
                isnew = true;

                var go = ResManager.Load(ResPrefabEnum.GlobalChatPanel);
                instance = Instantiate(go);
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
                instance.transform.localScale = Vector3.one;
                instance.transform.localPosition = new Vector3(0f, 350, 0);
                // Panel depth and sorting order are set above the current top UI depth, and the
                // inner "Panel" depth one higher.
                instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 1;
                instance.GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
                
                instance.transform.Find("Panel").GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 2;
                instance.transform.Find("Panel").GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
            }
            // A new report goes after index 0 and after every queued report whose StartVipLevel is
            // equal or higher; with queued levels [shown, 5, 3], a new level 4 gets fPostion 2.
            // With one or no entry it is appended.
            if (instance.GetComponent<Window_GlobalChat>().notices.Count > 1) {
                int fPostion = 1;
                for (int i = 1; i < instance.GetComponent<Window_GlobalChat>().notices.Count; ++i) {
                    if (instance.GetComponent<Window_GlobalChat>().notices[i].StartVipLevel < notice.StartVipLevel) {
                        break;
                    } else {
                        fPostion = i + 1;
                    }
                }
            
                instance.GetComponent<Window_GlobalChat>().notices.Insert(fPostion, notice);
            } else {
                instance.GetComponent<Window_GlobalChat>().notices.Add(notice);
            }
            // Only a newly built panel starts playback here; an existing panel reaches new entries
            // when its current label ends.
            if (isnew) {
                if (instance.GetComponent<Window_GlobalChat>().notices.Count > 0) {
                    string str = instance.GetComponent<Window_GlobalChat>().notices[0].StartNick + "：" + instance.GetComponent<Window_GlobalChat>().notices[0].ChatMsg;
                    instance.GetComponent<Window_GlobalChat>().StartNotice(str);
                }
            }
        }

        void AnimationEnd(GameObject go)
        {
            SOLMEREN.Lib.DebugLog.Info("数目:" + this.notices.Count);
            SOLMEREN.Lib.DebugLog.Info("移动完一次了:");
            notices.RemoveAt(0);
            SOLMEREN.Lib.DebugLog.Info("数目:" + this.notices.Count);
            if (notices.Count > 0) {

                // Alternating labels lets the finished one leave while the next one enters.
                if (go == TextLabel) {
                    go = TextLabelReady;
                } else {
                    go = TextLabel;
                }
                string str = notices[0].StartNick + "：" + notices[0].ChatMsg;
                StartNotice(str, go);
            } else {
                // Closes once the queue is empty. A notice added during the 0.5 s wait joins this
                // window's queue and is shown on the other label instead of closing.
                closingLabel = go == TextLabel ? TextLabelReady : TextLabel;
                StartCoroutine(lateClose());
            }
        }
        /// <summary>
        /// Label that lateClose uses if reports arrive during its wait.
        /// </summary>
        private GameObject closingLabel = null;

        void StartNotice(string notice, GameObject go = null)
        {
            if (go == null) {
                go = TextLabel;
            }
            StartCoroutine(go.GetComponent<Window_GlobalChatText>().StartNotice(notice, AnimationEnd));
        }

        public IEnumerator lateClose()
        {
            yield return new WaitForSeconds(0.5f);
            if (notices.Count > 0) {
                StartNotice(notices[0].StartNick + "：" + notices[0].ChatMsg, closingLabel);
                yield break;
            }
            instance = null;
            Destroy(this.gameObject);
        }

        public static void Test()
        {
            AddNotice(new ReportGroupMsg()
            {
                ChatMsg = "测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试"
            });
        }
    }
}
