/*
 * Queues game notices in one on-screen banner. AddNotice creates the panel on first use, places it
 * according to the current scene, inserts the notice by Level, and starts the first notice. Each
 * Window_NoticeText label reports back through AnimationEnd, which removes the shown notice and
 * switches between the two labels for the next one. An empty queue leads to lateClose, which after
 * half a second either restarts on TextLabel or calls Close to clear the static instance and
 * destroy the panel.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN
{
    public class Window_Notice : MonoBehaviour
    {
        public GameObject TextLabel;
        public GameObject TextLabelReady;
        public List<ReportGameNotice> notices = new List<ReportGameNotice>();

        private void Start()
        {
        }

        /// <summary>
        /// Public, so other code can check whether the panel exists; Close resets it to null.
        /// </summary>
        public static GameObject instance = null;

        public static void AddNotice(ReportGameNotice notice)
        {
            bool isnew = false;
            if (instance == null) {
                isnew = true;
                
                var go = ResManager.Load(ResPrefabEnum.NoticePanel);
                instance = Instantiate(go);
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
                instance.transform.localScale = Vector3.one;
                instance.transform.localPosition = new Vector3(0f, 380, 0);
                instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 1;
                instance.GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;

                instance.transform.Find("Panel").GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 2;
                instance.transform.Find("Panel").GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
            }
            // Position is set on every call, so the banner moves if the scene has changed since it
            // was created.
            if (SOLMEREN.Lib.SceneManager.GetCurrentScene() == "BuyuDaJiang") {
                instance.transform.localPosition = new Vector3(0, 290, 0); 
            } else {
                instance.transform.localPosition = new Vector3(0, 380, 0);
            }
            // A new notice goes after index 0 and after all queued notices whose Level is not
            // below its own; with levels [shown, 2, 2, 1], a new level 2 is inserted at 3.
            if (instance.GetComponent<Window_Notice>().notices.Count > 1) {
                int fPostion = 1;
                for (int i = 1; i < instance.GetComponent<Window_Notice>().notices.Count; ++i) {
                    if (instance.GetComponent<Window_Notice>().notices[i].Level < notice.Level) {
                        break;
                    } else {
                        fPostion = i + 1;
                    }
                }
                
                instance.GetComponent<Window_Notice>().notices.Insert(fPostion, notice);
            } else {
                instance.GetComponent<Window_Notice>().notices.Add(notice);
            }

            // Playback starts only for a new panel; otherwise the running chain reaches the
            // notice.
            if (isnew) {
                if (instance.GetComponent<Window_Notice>().notices.Count > 0) {
                    instance.GetComponent<Window_Notice>().StartNotice(instance.GetComponent<Window_Notice>().notices[0].NoticeMsg);
                }
            }
        }

        void AnimationEnd(GameObject go)
        {
            notices.RemoveAt(0);
            if (notices.Count > 0) {

                // Switching labels lets the finished one slide away while the next one rises.
                if (go == TextLabel) {
                    go = TextLabelReady;
                } else {
                    go = TextLabel;
                }

                StartNotice(notices[0].NoticeMsg, go);
            } else {
                StartCoroutine(lateClose());
            }
        }

        void StartNotice(string notice, GameObject go = null)
        {
            if (go == null) {
                go = TextLabel;
            }

            StartCoroutine(go.GetComponent<Window_NoticeText>().StartNotice(notice, AnimationEnd));
        }

        public IEnumerator lateClose()
        {
            yield return new WaitForSeconds(0.5f);
            if (notices.Count > 0) {
                // With no label given, the restart uses TextLabel.
                StartNotice(notices[0].NoticeMsg);
            } else {
                Close();
            }
        }

        public void Close()
        {
            instance = null;
            Destroy(gameObject);
        }

        public static void Test()
        {
            AddNotice(new ReportGameNotice()
            {
                NoticeMsg = "测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试"
            });
        }
    }
}
