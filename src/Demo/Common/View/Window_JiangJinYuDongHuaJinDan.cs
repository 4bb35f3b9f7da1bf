/*
 * Runs a timed pick-one-egg reward sequence. Show creates a single window under the UI root and
 * queues six sounds. Start hides every part, then plays a 3.5 s drop animation before it enables
 * the clickable eggs with a 10 s countdown. A click, or the countdown ending (which picks egg 0),
 * records the chosen index once and passes it to Window_JiangJinYuPanel.SetUserSelected.
 * setFrontplateData later fills the reward slots and breaks the chosen egg, and a second 10 s
 * countdown or the button then leads to showDriftDown, which fades the items and closes through
 * OnClose.
 */
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.Network;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;
namespace Demo.Common.View
{





    public class Window_JiangJinYuDongHuaJinDan : MonoBehaviour
    {
        public GameObject LabelTimer;
        public GameObject Tips;
        /// <summary>
        /// Root of the live window; while it is non-null Show creates nothing, and OnClose sets it
        /// back to null.
        /// </summary>
        public static GameObject instance = null;
        public GameObject ButtonStart;
        public GameObject[] Items;
        public GameObject dongHuaDiaoLuo;
        /// <summary>
        /// Index into Items of the picked egg, read from the GameObjectData value stored on the
        /// clicked "full" child; stays 0 until a pick.
        /// </summary>
        private int SelectedItemIndex = 0;
        private bool NeverShowBackplate = true;
        /// <summary>
        /// True until the first pick. onChouJiang and setTimerLabel2 both check it, so a second
        /// click, or the auto-pick after a manual one, does nothing, and the first countdown label
        /// freezes.
        /// </summary>
        private bool NeverClickChouJiang = true;
        /// <summary>
        /// Cleared in showDriftDown; this stops the second countdown label and turns
        /// AutoClickButtonStart2 into a no-op, so the button and the timeout cannot both run the
        /// drift-down.
        /// </summary>
        private bool NeverLingJiang = true;
        // Use this for initialization
        void Start()
        {
            dongHuaDiaoLuo.SetActive(false);
            Tips.SetActive(false);
            LabelTimer.SetActive(false);
            ButtonStart.SetActive(false);
            // The button goes through the same guarded path as the second countdown's timeout.
            UIEventListener.Get(ButtonStart).onClick = onButtonStart;
            for (int i = 0; i < Items.Length; i++)
            {
                // The egg animation and reward sub-panels each get a depth from PanelDepth and the
                // same sortingOrder 400 as the window root, so they draw together with it.
                Items[i].transform.Find("zajindandonghua/zajindan").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                Items[i].transform.Find("zajindandonghua/zajindan").GetComponent<UIPanel>().sortingOrder = 400;
                Items[i].transform.Find("broken/reward").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                Items[i].transform.Find("broken/reward").GetComponent<UIPanel>().sortingOrder = 400;
                // Stores the loop index on the "full" child so the shared click handler knows
                // which egg was hit; the third egg stores 2.
                GameObjectData.Get(Items[i].transform.Find("full").gameObject).SetValue(i);
                UIEventListener.Get(Items[i].transform.Find("full").gameObject).onClick = onChouJiang;
                UIEventListener.Get(Items[i].transform.Find("full").gameObject).onHover = onHoverEgg;
                // Every egg child starts hidden; lateShowShuffle reveals only "full".
                Items[i].transform.Find("full").gameObject.SetActive(false);
                Items[i].transform.Find("broken").gameObject.SetActive(false);
                Items[i].transform.Find("deng").gameObject.SetActive(false);
                Items[i].transform.Find("zajindandonghua").gameObject.SetActive(false);
            }

            StartCoroutine(lateShowShuffle());
        }

        public static void Show(List<CaijinDetail> chouJiangConfig)
        {
            if (instance == null)
            {
                // The prefab copy is parented to "UI Root/Resolution" and its local transform is
                // reset, so it sits at the parent's origin with unit scale and no rotation.
                GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_JiangJinYuDongHuaJinDan, string.Empty) as GameObject;
                instance = Instantiate(obj) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;

                // GetOne already works here because instance was just assigned.
                GetOne().dongHuaDiaoLuo.transform.Find("diaoluo").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                GetOne().dongHuaDiaoLuo.transform.Find("diaoluo").GetComponent<UIPanel>().sortingOrder = 400;
                // Queues six sounds 0.4 s apart, at delays of 0, 0.4, 0.8, 1.2, 1.6 and 2.0 s.
                for (int i = 0; i < 6; i++)
                {
                    GlobalTaskQueue.AddTask(SoundCommon.PlayDanLuo, 0.4f * i);
                }
            }
        }

        public static Window_JiangJinYuDongHuaJinDan GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_JiangJinYuDongHuaJinDan>();
        }

        /// <summary>
        /// Slot i takes config entry i; when the list is shorter than Items, the extra slots keep
        /// their previous content. The type is written as Demo.Common.Model.Items because the field
        /// Items hides it, and the name is set to empty when the itemId is not in itemDict.
        /// </summary>
        private void setRewards(List<CaijinDetail> chouJiangConfig)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                if (chouJiangConfig.Count > i)
                {
                    var thisSprite = Items[i].transform.Find("broken/reward/img").GetComponent<UISprite>();
                    var cur = chouJiangConfig[i];
                    thisSprite.spriteName = cur.iconId.ToString();
                    Items[i].transform.Find("broken/reward/num").GetComponent<UILabel>().text = FormatOutput.GetItemShow(chouJiangConfig[i].itemId, chouJiangConfig[i].itemNum);
                    if (Demo.Common.Model.Items.itemDict.ContainsKey(chouJiangConfig[i].itemId))
                    {
                        ItemInfo item = Demo.Common.Model.Items.getItemById(chouJiangConfig[i].itemId);
                        Items[i].transform.Find("broken/reward/name").GetComponent<UILabel>().text = item.Name;
                    }
                    else
                    {
                        Items[i].transform.Find("broken/reward/name").GetComponent<UILabel>().text = "";
                    }
                }
            }

        }

        #region 倒计时
        /// <summary>
        /// iTween counts a value from second down to 0 over second seconds. It calls the onupdate
        /// method by name on this object with each value, then the oncomplete method, so both
        /// strings must match method names in this class.
        /// </summary>
        public void beginColck(int second, string onupdate, string oncomplete)
        {
            iTween.ValueTo(this.gameObject,
                           iTween.Hash("from", second,
                                       "to", 0,
                                       "time", second,
                                       "onupdate", onupdate,
                                       "onupdatetarget", this.gameObject,
                                       "oncomplete", oncomplete,
                                       "oncompletetarget", this.gameObject));
        }

        /// <summary>
        /// The float is truncated for display, so 9.7 shows as "9"; a 10 s count shows 10 down to
        /// 0.
        /// </summary>
        private void setTimerLabel2(float val)
        {
            if (NeverClickChouJiang)
            {
                LabelTimer.GetComponent<UILabel>().text = ((int)val).ToString();

            }
        }
        private void setTimerLabel3(float val)
        {
            if (NeverLingJiang)
            {
                LabelTimer.GetComponent<UILabel>().text = ((int)val).ToString();
            }
        }
        #endregion

        /// <summary>
        /// After the 3.5 s drop animation, the eggs are shown with their colliders on and the first
        /// countdown starts; if nothing is clicked within 10 s, AutoClickChouJiang fires.
        /// </summary>
        private IEnumerator lateShowShuffle()
        {
            dongHuaDiaoLuo.SetActive(true);
            yield return new WaitForSeconds(3.5f);
            dongHuaDiaoLuo.SetActive(false);
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].transform.Find("full").gameObject.SetActive(true);
                Items[i].transform.Find("full").GetComponent<BoxCollider>().enabled = true;
            }
            LabelTimer.SetActive(true);
            Tips.SetActive(true);
            beginColck(10, "setTimerLabel2", "AutoClickChouJiang");
        }

        /// <summary>
        /// Static entry; it does nothing when no window exists. Rewards are filled before the
        /// coroutine runs, so the broken egg shows them.
        /// </summary>
        public static void setFrontplateData(List<CaijinDetail> chouJiangConfig)
        {
            if (GetOne() != null)
            {
                GetOne().setRewards(chouJiangConfig);
                GetOne().StartCoroutine(GetOne().showFrontplateCtrl());
            }
        }

        /// <summary>
        /// Hides the whole egg, plays the break animation for 3 s, then shows the broken state with
        /// its reward and moves to the claim stage.
        /// </summary>
        IEnumerator showFrontplateCtrl()
        {
          
            Items[SelectedItemIndex].transform.Find("full").gameObject.SetActive(false);
            Items[SelectedItemIndex].transform.Find("zajindandonghua").gameObject.SetActive(true);
            yield return new WaitForSeconds(3.0f);
            Items[SelectedItemIndex].transform.Find("broken").gameObject.SetActive(true);
            showFrontplateEnd();
          
            
        }

        /// <summary>
        /// Relabels the start button for claiming, shows it, and starts the second 10 s countdown,
        /// which ends in AutoClickButtonStart2.
        /// </summary>
        private void showFrontplateEnd()
        {
            LabelTimer.SetActive(true);
            ButtonStart.transform.Find("Label").GetComponent<UILabel>().text = "领取奖励";
            ButtonStart.SetActive(true);
            beginColck(10, "setTimerLabel3", "AutoClickButtonStart2");
        }

        /// <summary>
        /// NeverLingJiang is cleared first, so later calls through the button or the timeout are
        /// ignored. The chosen reward is sent toward (472, -470), every item fades, and the window
        /// closes when the fade on Items[5] finishes, which needs at least six items.
        /// </summary>
        private void showDriftDown()
        {
            LabelTimer.SetActive(false);
            ButtonStart.SetActive(false);
            NeverLingJiang = false;
         
            RewardMove.Show(Items[SelectedItemIndex].transform.Find("broken/reward").gameObject,
                              new Vector3(472, -470),
                               1,
                               1);
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].GetComponent<TweenAlpha>().enabled = true;
            }
            EventDelegate.Add(Items[5].GetComponent<TweenAlpha>().onFinished, () =>
            {
                OnClose(null);
            });

        }

        private void AutoClickButtonStart2()
        {
            if (NeverLingJiang)
            {
                showDriftDown();
            }
        }

        private void onButtonStart(GameObject button)
        {
            AutoClickButtonStart2();
        }

        /// <summary>
        /// The timeout always picks egg 0.
        /// </summary>
        private void AutoClickChouJiang()
        {
            onChouJiang(Items[0].transform.Find("full").gameObject);
        }
        private void onChouJiang(GameObject button)
        {
            if (NeverClickChouJiang)
            {
                GlobalTaskQueue.AddTask(SoundCommon.PlayDanZa, 0.65f);
                GlobalTaskQueue.AddTask(SoundCommon.PlayDanLie, 2.3f);
                NeverClickChouJiang = false;
                LabelTimer.SetActive(false);
                Tips.SetActive(false);
                ButtonStart.SetActive(false);
                // The index comes from the GameObjectData stored in Start; all colliders are then
                // turned off so no other egg can be clicked.
                SelectedItemIndex = (int)GameObjectData.Get(button).GetValue();
                foreach (var item in Items)
                {
                    item.transform.Find("full").GetComponent<BoxCollider>().enabled = false;
                }

                // The panel stores the index and toggles its launcher button.
                Window_JiangJinYuPanel.SetUserSelected(SelectedItemIndex);
            }
        }

        /// <summary>
        /// Shows the "deng" sibling of the hovered egg while the pointer is over it and hides it on
        /// exit.
        /// </summary>
        private void onHoverEgg(GameObject go, bool state)
        {
            if (state)
            {
                go.transform.parent.Find("deng").gameObject.SetActive(true);
            }
            else
            {
                go.transform.parent.Find("deng").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// instance is cleared before Destroy so a later Show can build a new window. The panel
        /// callback runs at most once because it is nulled after the call, and the task update runs
        /// on every close.
        /// </summary>
        public void OnClose(GameObject button)
        {
            instance = null;
            Destroy(gameObject);
            if (Window_JiangJinYuPanel.callbackFunc != null)
            {
                Window_JiangJinYuPanel.callbackFunc(null);
                Window_JiangJinYuPanel.callbackFunc = null;
            }
            Window_BeginnersXuanShang.UpdateTask(Window_BeginnersXuanShang.taskType.caiJinChouJiang);

        }
    }
}
