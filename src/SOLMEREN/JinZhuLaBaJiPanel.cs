/*
 * Plays a slot-machine effect for a catch report that carries a special string. Show checks the
 * report, spawns the panel, parses the '|'-separated values into list and starts SetData. SetData
 * pulls the lever sprite and starts the LaBaController, whose callback runs ShowCaiShen to flash
 * the winning cells, swap to the result panel, count up the gold and close. SetLabel, driven by
 * the SetLaBaJiWinTfs event, shows the multiplier for one slot index. Only one panel exists at a
 * time, because Instance is set on spawn and cleared in Close.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.LaBa;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN
{
    public class JinZhuLaBaJiPanel : MonoBehaviour
    {
        /// <summary>
        /// Gold added by the catch, used as the final count-up target.
        /// </summary>
        private long num;

        /// <summary>
        /// 要显示的数字
        /// </summary>
        public List<UILabel> labelList = new List<UILabel>();

        public UISprite laGan;

        public UILabel numLabel;
        /// <summary>
        /// 老虎机
        /// </summary>
        public LaBaController laBaJi;

        /// <summary>
        /// 中奖倍数
        /// </summary>
        List<int> list = new List<int>();

        public GameObject CaiShenJiangLinPanel;

        public static JinZhuLaBaJiPanel Instance;

        void Start()
        {
            // The listener is removed in OnDestroy, so MessageCenter keeps no handler for a
            // destroyed panel.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SetLaBaJiWinTfs, SetLabel);
        }

        void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SetLaBaJiWinTfs, SetLabel);
        }

        void SetLabel(object o)
        {
            // The event payload is a slot index used for both list and labelList, and the
            // multiplier comes from that slot's parsed value.
            int ret = GetMul(list[(int)o]); //倍数
            labelList[(int)o].text = ret + string.Empty;
            GameObject lab = labelList[(int)o].gameObject;
            // A multiplier of 0, from value 1 or any value outside 2–6, hides the label.
            lab.SetActive(ret > 0);
            TweenScale tween = lab.AddComponent<TweenScale>();
            tween.from = new Vector3(2, 2, 2);
            tween.to = Vector3.one;
            tween.duration = 0.3f;
            tween.PlayForward();
        }

        /// <summary>
        /// Values 2 to 6 give 100, 80, 50, 30 and 20; value 1 and any other value give 0.
        /// </summary>
        int GetMul(int type)
        {
            int ret = 0;
            switch (type) //对应奖池
            {
                case 1:
                    ret = 0;
                    break;

                case 2:
                    ret = 100;
                    break;

                case 3:
                    ret = 80;
                    break;

                case 4:
                    ret = 50;
                    break;

                case 5:
                    ret = 30;
                    break;

                case 6:
                    ret = 20;
                    break;
            }
            return ret;
        }

        public static void Show(ReportCatchFish DeadInfo)
        {
            // Skips null reports, users with no cannon, blank special strings, a panel that is
            // already showing, and strings with fewer than three '|' parts.
            if (DeadInfo == null
                || Cannon.GetUserPao((uint)DeadInfo.UserId) == null
                || string.IsNullOrEmpty(DeadInfo.SpecialStr.Trim())
                || Instance != null
                || DeadInfo.SpecialStr.Split('|').Length < 3)//秒杀不显示老虎机特效
            {
                return;
            }
            GameObject labaPrefab = ResManager.Load(ResPrefabEnum.JinZhuLaBaJiPanel);
            GameObject go = Instantiate(labaPrefab) as GameObject;
            // The local user's effect goes under the UI root at full size; another player's is
            // attached to their cannon's fxPos at 0.44 scale.
            go.transform.parent = DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id ? GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform : Cannon.GetUserPao((uint)DeadInfo.UserId).fxPos;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id ? Vector3.one : Vector3.one * 0.44f;
            go.transform.localEulerAngles = Vector3.zero;
            Instance = go.GetComponent<JinZhuLaBaJiPanel>();
            UIManager.RChangeSortOrder(go.transform, 300);

            string[] ss = DeadInfo.SpecialStr.Split('|');
            for (int i = 0; i < ss.Length; i++)
            {
                // int.Parse throws on any non-numeric part, so every segment must be an integer.
                Instance.list.Add(int.Parse(ss[i]));
            }
            Instance.StartCoroutine(Instance.SetData(Instance.list));
            // Assigned after StartCoroutine but still in time, because the coroutine stops at its
            // first wait and num is read only later in ShowCaiShen.
            Instance.num = DeadInfo.AddGold;
        }

        private IEnumerator SetData(List<int> list)
        {
            string name = laGan.spriteName;
            // The lever shows its pressed sprite from 0.3 s to 0.6 s, then gets its original
            // sprite back before the reels start.
            yield return new WaitForSeconds(0.3f);
            laGan.spriteName = "btn_down";
            yield return new WaitForSeconds(0.3f);
            laGan.spriteName = name;
            laBaJi.StartPlay(list, CallBack);
        }

        /// <summary>
        /// 回调函数
        /// </summary>
        private void CallBack()
        {
            StartCoroutine(ShowCaiShen());
        }

        private IEnumerator ShowCaiShen()
        {
            for (int i = 0; i < Singleton<LaBaModel>.Instance.WinTfs.Length; i++)
            {
                TweenAlpha tween = Singleton<LaBaModel>.Instance.WinTfs[i].gameObject.AddComponent<TweenAlpha>();
                tween.from = 1;
                tween.to = 0.1f;
                tween.duration = 0.1f;
                // PingPong loops alpha between 1 and 0.1 every 0.1 s; switching the style to Once
                // after 0.5 s ends the looping.
                tween.style = UITweener.Style.PingPong;
                tween.PlayForward();
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < Singleton<LaBaModel>.Instance.WinTfs.Length; i++)
            {
                TweenAlpha tween = Singleton<LaBaModel>.Instance.WinTfs[i].gameObject.GetComponent<TweenAlpha>();
                tween.style = UITweener.Style.Once;
            }
            yield return new WaitForSeconds(0.7f);
            // Hides the lever's parent group and reveals the result panel 1.2 s after the flashing
            // began.
            laGan.transform.parent.gameObject.SetActive(false);
            CaiShenJiangLinPanel.SetActive(true);

            yield return new WaitForSeconds(0.3f);
            // Counts numLabel up from 0 to num over 0.5 s while it shrinks from triple size, then
            // the panel closes 2 s later.
            TweenText tweenText = numLabel.gameObject.AddComponent<TweenText>();
            tweenText.from = 0;
            tweenText.to = num;
            tweenText.duration = 0.5f;
            tweenText.ResetToBeginning();
            tweenText.PlayForward();

            TweenScale ts = numLabel.gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(3.0f, 3.0f, 3.0f);
            ts.to = Vector3.one;
            ts.duration = 0.5f;
            ts.PlayForward();
            yield return new WaitForSeconds(2f);
            Close();
        }

        private void Close()
        {
            // Clearing Instance lets the next qualifying report open a new panel.
            Instance = null;
            Destroy(gameObject);
        }
    }
}
