/*
 * Shows per-seat multiplier digits while the Fish_XinJiJiaShou fish type is present. Digits arrive
 * through SetDicData as "position:digit" strings. Other players' digits are merged into a
 * four-character string per user id and written to that user's seat label. The local player's
 * digits are queued and revealed one at a time by a slide tween and a slot-machine spin. Idle
 * marks that a reveal is running, and each reveal's callback chain starts the next queued entry.
 * SetBeiLvStart shows only occupied seats, both on reset and on each UserLeaveTable event.
 */
using System.Collections.Generic;
using SOLMEREN.LaBa;
using System;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    public class JiJiaBeiLv : MonoBehaviour
    {
        /// <summary>
        /// Set in Start.
        /// </summary>
        public static JiJiaBeiLv instance = null;

        /// <summary>
        /// Indexed by seat (User.Pit). Each label's parent is the seat's visible group.
        /// </summary>
        public List<UILabel> BeilvLabels = new List<UILabel>();
        public List<UILabel> MyBeilvLabels = new List<UILabel>();
        public List<LaBaController> MyLaBaController = new List<LaBaController>();

        public TweenTransform Tween;
        public Transform a1, a2;

        /// <summary>
        /// True while a local reveal is animating. SetDicData only queues entries while it is set.
        /// </summary>
        private bool Idle = false;
        /// <summary>
        /// Per other user id, a four-character string where '?' marks digits not yet received.
        /// </summary>
        private Dictionary<int, string> BeiLvDic = new Dictionary<int, string>();

        /// <summary>
        /// Queue of the local player's pending "position:digit" strings. The head is removed when
        /// its reveal starts.
        /// </summary>
        private List<string> numList = new List<string>();

        /// <summary>
        /// Set when a local position-4 digit arrives. Cleared when the reveal queue drains or the
        /// panel is hidden.
        /// </summary>
        public bool isTrue_1 = false;

        private void Start()
        {
            instance = this;
            // The panel is active only when the current fish set contains Fish_XinJiJiaShou.
            gameObject.SetActive(Singleton<FishManager>.Instance.ContainsFishType(FishType.Fish_XinJiJiaShou));
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserLeaveTable, SetBeiLvStart);
        }
        public void SetGameObjectStart(bool isTrue)
        {
            gameObject.SetActive(isTrue);
            if (!isTrue)
            {
                isTrue_1 = false;
            }
            // Hides every seat. Index 0 resets the local player's labels to "?" and hides their
            // slot machines instead of touching BeilvLabels[0]; every other seat label becomes
            // "????".
            for (int i = 0; i < BeilvLabels.Count; i++)
            {
                BeilvLabels[i].transform.parent.gameObject.SetActive(false);
                if (i == 0)
                {
                    for (int j = 0; j < MyBeilvLabels.Count; j++)
                    {
                        MyBeilvLabels[j].text = "?";
                        MyBeilvLabels[j].gameObject.SetActive(true);
                    }
                    for (int j = 0; j < MyLaBaController.Count; j++)
                    {
                        MyLaBaController[j].gameObject.SetActive(false);
                    }
                }
                else
                {
                    BeilvLabels[i].text = "????";
                }
            }
            SetBeiLvStart(null);
        }
        void SetBeiLvStart(object o)
        {
            // Does nothing while inactive. Otherwise it hides every seat group, then shows the
            // group of each user in UserMap.
            if (gameObject.activeSelf)
            {
                foreach (UILabel item in BeilvLabels)
                {
                    item.transform.parent.gameObject.SetActive(false);
                }
                foreach (SOLMEREN.GameBuyu.Model.User item in SOLMEREN.GameBuyu.Model.UserData.UserMap.Values)
                {
                    BeilvLabels[item.Pit].transform.parent.gameObject.SetActive(true);
                }
            }
           
        }

        void SetUserData(int pit, int data)
        {
            Idle = true;
            // The entry being played is the queue head: a reveal starts either from an empty queue
            // in SetDicData or from CallBack's head entry.
            numList.RemoveAt(0);
            Tween.ResetToBeginning();
            Tween.from = a1;
            Tween.to = a2;
            Tween.duration = 1;
            Tween.enabled = true;
            Tween.PlayForward();
            // After the 1 s slide, the "?" label at that position is swapped for its slot machine.
            // The machine spins to the single digit and then calls CallBack.
            DelayedTask.Instance.AddDelayedTask(delegate
            {
                MyBeilvLabels[pit].gameObject.SetActive(false);
                MyLaBaController[pit].gameObject.SetActive(true);
                List<int> numbers = new List<int>();
                numbers.Add(data);
                MyLaBaController[pit].StartPlay(numbers, new EventDelegate.Callback(CallBack));
            }, 1);
        }
        /// <summary>
        /// Plays a 2-to-1 scale pop over 0.3 s. After 0.5 s it slides the group back for 1 s, then
        /// clears Idle and starts the next queued digit. If the queue is empty, isTrue_1 is cleared
        /// instead.
        /// </summary>
        private void CallBack()
        {
            TweenScale scale = Singleton<LaBaModel>.Instance.WinTfs[0].gameObject.AddComponent<TweenScale>();
            scale.from = new Vector3(2, 2, 2);
            scale.to = new Vector3(1, 1, 1);
            scale.duration = 0.3F;
            scale.PlayForward();
            DelayedTask.Instance.AddDelayedTask(delegate
            {

                Tween.ResetToBeginning();
                Tween.from = a2;
                Tween.to = a1;
                Tween.duration = 1;
                Tween.enabled = true;
                Tween.PlayForward();
                DelayedTask.Instance.AddDelayedTask(delegate
                {
                    Idle = false;
                    if (numList.Count > 0)
                    {
                        string[] a = numList[0].Split(':');
                        SetUserData(int.Parse(a[0].ToString()) - 1, int.Parse(a[1].ToString()));
                    }
                    else
                    {
                        isTrue_1 = false;
                    }
                }, 1);
            }, 0.5f);
        }

        public void SetDicData(int id, string beilv)
        {
            // a[0] is the 1-based digit position and a[1] is the digit.
            string[] a = beilv.Split(':');
            string str = string.Empty;
            if (id == Singleton<UserInfo.UserInfoModel>.Instance.Id)
            {
                if (int.Parse(a[0].ToString()) == 4)
                {
                    isTrue_1 = true;
                }
                numList.Add(beilv);
                // While a reveal is running, the entry just waits in numList until CallBack picks
                // it up.
                if (Idle)
                {
                    return;
                }
                SetUserData(int.Parse(a[0].ToString()) - 1, int.Parse(a[1].ToString()));
            }
            else if (!BeiLvDic.ContainsKey(id))
            {
                // A user's first entry puts its digit in front of three '?' whatever its position,
                // so "2:7" gives "7???".
                str = a[1].ToString() + "???";
                BeiLvDic.Add(id, str);
            }
            else
            {
                string oldStr = BeiLvDic[id];
                char[] _oldStr = oldStr.ToCharArray();
                // Later entries replace the character at position - 1 with the digit's first
                // character, so "3:5" turns "7???" into "7?5?".
                _oldStr[int.Parse(a[0].ToString()) - 1] = a[1].ToString().ToCharArray()[0];
                for (int i = 0; i < _oldStr.Length; i++)
                {
                    str += _oldStr[i].ToString();
                }

                BeiLvDic[id] = str;
            }
            SetData();
        }

        /// <summary>
        /// Writes each stored string to its user's seat label. Users no longer found are skipped,
        /// and the local player's id is never written here.
        /// </summary>
        private void SetData()
        {
            foreach (KeyValuePair<int, string> item in BeiLvDic)
            {
                var User = SOLMEREN.GameBuyu.Model.UserData.getUserById((uint)item.Key);
                if (User != null)
                {
                    if (item.Key != Singleton<UserInfo.UserInfoModel>.Instance.Id)
                    {
                        BeilvLabels[User.Pit].text = item.Value;
                    }
                }
            }
        }

        void OnDestroy()
        {
            // Removes the listener added in Start.
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserLeaveTable, SetBeiLvStart);
        }
    }
}
