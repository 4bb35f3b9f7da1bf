/*
 * Pops up a text bubble with an arrow pointing at a given UI position, placing the bubble on
 * whichever side has room. Show builds the widget, sizes the background and its close hit area
 * around the label, chooses a placement, and can start a timed close. A static table of
 * TipsPosition entries is replayed by checkTipsPositions. It shows the entries that match the
 * current scene and drops the timed ones.
 */
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
    public class TipsWidget : MonoBehaviour
    {
        /// <summary>
        /// Auto-close delays in milliseconds; the enum overload of Show passes them on as an int.
        /// </summary>
        public enum speed
        {
            verySlow = 5000,
            slow=3000,
            normal = 1000,
            fast = 500            
        }

        public GameObject Bg;//背景
        public GameObject Jiantou;//箭头
        public GameObject labelContent;//文本内容
        public GameObject close;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(close).onClick = OnCancel;
        }

        public static TipsWidget Show(Vector3 position, string content, TipsWidget.speed speedTmp = TipsWidget.speed.verySlow,bool isShowArrow=true)
        {
            return Show(position, content, (int)speedTmp, isShowArrow);
        }

        /// <param name="position">需要指引的坐标</param>
        /// <param name="content">需要显示的文本内容</param>
        /// <param name="speedTmp">tips自动关闭时间</param>
        /// <param name="isShowArrow">是否需要显示箭头默认显示</param>
        public static TipsWidget Show(Vector3 position, string content, int speedTmp, bool isShowArrow=true)
        {
            int bgPositionX = (int)position.x;
            int jiantouPositionX = (int)position.x;
            int bgPositionY = (int)position.y;
            int jiantouPositionY = (int)position.y;

            GameObject loadGO = (GameObject)ResManager.getOne().Load(ResKey.Common_Widget_TipsWidget);
            GameObject go = (GameObject)GameObject.Instantiate(loadGO);
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<UIPanel>().depth = 30;
            TipsWidget script = go.GetComponent<TipsWidget>();

            script.labelContent.GetComponent<UILabel>().text = content;
            // The background is the label plus 40 by 20, and the close area is the label plus 60
            // by 40, so the bubble and a margin around it take the close click.
            script.Bg.GetComponent<UISprite>().width = script.labelContent.GetComponent<UILabel>().width + 40;
            script.Bg.GetComponent<UISprite>().height = script.labelContent.GetComponent<UILabel>().height + 20;
            script.close.GetComponent<UISprite>().width = script.labelContent.GetComponent<UILabel>().width + 60;
            script.close.GetComponent<UISprite>().height = script.labelContent.GetComponent<UILabel>().height + 40; 

         
            // First choice: if half the background fits beside the point horizontally, the bubble
            // goes below a point in the upper half (arrow at 90) or above one in the lower half
            // (arrow at -90). It is offset by 40 plus half its height.
            if (960 - System.Math.Abs(position.x) > script.Bg.GetComponent<UISprite>().width/2)
            {
                if (position.y > 0)
                {
                    bgPositionX = (int)position.x;
                    jiantouPositionX = (int)position.x;
                    bgPositionY = (int)position.y - script.Bg.GetComponent<UISprite>().height / 2 - 40;//40 箭头的长度
                    jiantouPositionY = (int)position.y - 18;//18 偏移量
                    script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 90);

                }
                else
                {
                    bgPositionX = (int)position.x;
                    jiantouPositionX = (int)position.x;
                    bgPositionY = (int)position.y + script.Bg.GetComponent<UISprite>().height / 2 + 40;//40 箭头的长度
                    jiantouPositionY = (int)position.y + 18;//18 偏移量
                    script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, -90);

                }
            }

            else if (540 - Math.Abs(position.y) > script.Bg.GetComponent<UISprite>().height / 2)
            {
                // Otherwise, if there is vertical room, the bubble sits beside the point: to its
                // left when x > 0 (arrow at 0), to its right otherwise (arrow at 180). For
                // example, point (900, 200) with a 300-wide bubble fails the first test (60 < 150)
                // and lands at x = 900 - 150 - 40 = 710, with the arrow at 882.
                if (position.x > 0)
                {
                    bgPositionX = (int)position.x - script.Bg.GetComponent<UISprite>().width / 2 - 40;//40 箭头的长度
                    jiantouPositionX = (int)position.x - 18;//18 偏移量
                    bgPositionY = (int)position.y;
                    jiantouPositionY = (int)position.y;
                    script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 0);

                }
                else
                {
                    bgPositionX = (int)position.x + script.Bg.GetComponent<UISprite>().width / 2 + 40;//40 箭头的长度
                    jiantouPositionX = (int)position.x + 18;//18 偏移量
                    bgPositionY = (int)position.y;
                    jiantouPositionY = (int)position.y;
                    script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 180);

                }
            }
            else if (position.x > 0 && position.y > 0)
            {
                // With room on neither axis, the bubble goes diagonally toward the origin
                // according to the point's quadrant, with the arrow at 45, -45, -135 or 135
                // degrees.
                bgPositionX = (int)position.x - script.Bg.GetComponent<UISprite>().width / 2 - 40;//40 箭头的长度
                jiantouPositionX = (int)position.x - 18;//18 偏移量
                bgPositionY = (int)position.y - script.Bg.GetComponent<UISprite>().height / 2 - 40;//40 箭头的长度
                jiantouPositionY = (int)position.y - 18;//18 偏移量
                script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 45);

            }
            else if (position.x > 0 && position.y < 0)
            {
                bgPositionX = (int)position.x - script.Bg.GetComponent<UISprite>().width / 2 - 40;//40 箭头的长度
                jiantouPositionX = (int)position.x - 18;//18 偏移量
                bgPositionY = (int)position.y + script.Bg.GetComponent<UISprite>().height / 2 + 40;//40 箭头的长度
                jiantouPositionY = (int)position.y + 18;//18 偏移量
                script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, -45);

            }
            else if (position.x < 0 && position.y < 0)
            {
                bgPositionX = (int)position.x + script.Bg.GetComponent<UISprite>().width / 2 + 40;//40 箭头的长度
                jiantouPositionX = (int)position.x + 18;//18 偏移量
                bgPositionY = (int)position.y + script.Bg.GetComponent<UISprite>().height / 2 + 40;//40 箭头的长度
                jiantouPositionY = (int)position.y + 18;//18 偏移量
                script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, -135);

            }
            else
            {
                // This last branch also takes any point where x or y is exactly 0.
                bgPositionX = (int)position.x + script.Bg.GetComponent<UISprite>().width / 2 + 40;//40 箭头的长度
                jiantouPositionX = (int)position.x + 18;//18 偏移量
                bgPositionY = (int)position.y - script.Bg.GetComponent<UISprite>().height / 2 - 40;//40 箭头的长度
                jiantouPositionY = (int)position.y - 18;//18 偏移量
                script.Jiantou.transform.localRotation = Quaternion.Euler(0, 0, 135);
            }
           

            // The label and close area share the background's centre.
            script.Bg.transform.localPosition = new Vector3(bgPositionX, bgPositionY);
            script.labelContent.transform.localPosition = new Vector3(bgPositionX, bgPositionY);
            script.close.transform.localPosition=new Vector3(bgPositionX, bgPositionY);
            script.Jiantou.transform.localPosition = new Vector3(jiantouPositionX, jiantouPositionY);            
            // A hidden arrow keeps its computed place; only its visibility changes.
            script.Jiantou.SetActive(isShowArrow);


            // A zero or negative value leaves the tip open until the close area is clicked.
            // Otherwise it closes after speedTmp milliseconds; verySlow, for example, waits 5 s.
            if (speedTmp > 0)
            {
                script.StartCoroutine(script.AutoCancel(speedTmp*0.001f));
            }

            return script;
        }

        IEnumerator AutoCancel(float time=0)
        {
            yield return new WaitForSeconds(time);
            OnCancel(null);
        }


        public void OnCancel(GameObject go)
        {
            Destroy(base.gameObject);
        }



        /// <summary>
        /// Pending tips keyed by Id; a new entry with the same Id replaces the old one.
        /// </summary>
        private static Dictionary<int, TipsPosition> TipsPositions = new Dictionary<int, TipsPosition>();



        public static void setTipsPositions(TipsPosition tipsPosition)
        {
            TipsPositions[tipsPosition.Id] = tipsPosition;
            checkTipsPositions();
        }

        /// <summary>
        /// 检查是否有需要弹出的TipsPositions;
        /// 进入某个功能的时候调用;
        /// </summary>
        public static void checkTipsPositions()
        {
            // Tips are replayed only while GameTipsPanel or Window_MainPanel has an instance;
            // otherwise they wait for a later call.
            if (GameTipsPanel.instance != null || Window_MainPanel.instance != null)
            {
                if (TipsPositions.Count > 0)
                {
                    List<int> listIdNeedRemove = new List<int>();
                    foreach (TipsPosition entity in TipsPositions.Values)
                    {
                        // Scene 1 entries show during Buyu gaming and Scene 0 entries outside it;
                        // other Scene values never show.
                        if ((Main.IsBuyuGaming() && entity.Scene == 1) || (!Main.IsBuyuGaming() && entity.Scene == 0))
                        {
                            Show(new Vector3(entity.PositionX, entity.PositionY), entity.Msg,entity.ShowSecond*1000);
                            // Timed entries show once and are dropped. Entries with ShowSecond 0
                            // or less stay, show again on every later check, and never close
                            // themselves.
                            if (entity.ShowSecond > 0)
                            {
                                listIdNeedRemove.Add(entity.Id);
                            }
                        }
                    }
                    // Removal happens after the loop because changing the dictionary while
                    // enumerating its Values would throw.
                    if (listIdNeedRemove.Count > 0)
                    {
                        for (int i = 0; i < listIdNeedRemove.Count; ++i)
                        {
                            TipsPositions.Remove(listIdNeedRemove[i]);
                        }
                    }
                }
            }
        }
    }
}
