/*
 * Controls an in-game side menu that slides out and back with its toggle button, and routes the
 * other buttons to the gold mall, table change, fish-kind panel, settings and leave actions.
 * Opening shows a background, tweens Left to x=140, parks each needHideOnOpen object off-screen
 * and starts a five-second coroutine that closes the menu again. Closing reverses these steps and
 * hides the background once its tween ends. The Escape hotkey event, added in Start and removed in
 * OnDestroy, reuses the toggle path.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.FishKind;
using SOLMEREN.Newbie;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.TomorrowGift;
using DG.Tweening;
using UnityEngine;
namespace SOLMEREN.GameBuyu
{
    public class MenuPanel : MonoBehaviour
    {
        public GameObject Btn_Toggle;
        public GameObject Btn_Setting;
        public GameObject Btn_Leave;

        public GameObject Btn_Chongzhi;
        public GameObject Btn_Gold; //迷你版显示，充值按钮放在菜单界面
        public GameObject Btn_HuanFang;
        public GameObject Left;
        public GameObject BgObj;
        public GameObject[] needHideOnOpen;

        /// <summary>
        /// True while the menu is closed, so the next toggle opens it; flipped at the end of every
        /// toggle.
        /// </summary>
        private bool IsToRight;

        //记录选项原坐标(拷贝多个特效，不能直接记录)
        Dictionary<int, Vector3> _hidePos = new Dictionary<int, Vector3>();
        /// <summary>
        /// 初始化
        /// </summary>
        void Start()
        {
            IsToRight = true;
            UIEventListener.Get(Btn_Toggle).onClick = OnclickBtn_Toggle;
            UIEventListener.Get(Btn_Setting).onClick = OnclickBtn_Setting;
            UIEventListener.Get(Btn_Leave).onClick = OnclickBtn_Leave;
            UIEventListener.Get(Btn_Chongzhi).onClick = OnclickBtn_Chongzhi;
            if (Btn_Gold)
            {
                UIEventListener.Get(Btn_Gold).onClick = OnclickBtn_Gold;
            }

            if (Btn_HuanFang)
            {
                UIEventListener.Get(Btn_HuanFang).onClick = OnclickBtn_HuanFang;
            }

            // Runs once in Start, so only objects already in needHideOnOpen have a saved position
            // for ShowOthers to restore.
            foreach (var e in needHideOnOpen)
            {
                _hidePos[e.GetInstanceID()] = e.transform.localPosition;
            }

            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyUpEscape,
                HotKeyUpEscape);

            // The background starts hidden and is only shown while the menu is out.
            BgObj.SetActive(false);
        }
        
        //大奖赛按钮回调.
        private void OnclickBtn_BigRace(GameObject go)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            DaJiangSaiPanel.Show();
        }

        private void OnclickBtn_Tomorrow(GameObject go)
        {
            Singleton<TomorrowGiftController>.Instance.ShowPanel();
        }

        private void OnclickBtn_Gold(GameObject go)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
        }

        private void OnclickBtn_HuanFang(GameObject go)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            Singleton<GamePuTongNet>.Instance.SendChangeTableReq();
        }

        private void OnclickBtn_Leave(GameObject go)
        {
            Singleton<GamePuTongController>.Instance.OnclickLeaveGame();
        }

        private void OnclickBtn_Chongzhi(GameObject go)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            Singleton<FishKindController>.Instance.Show();
        }

        private void OnclickBtn_Setting(GameObject go)
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SetPanel, true, true);
        }
        private void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyUpEscape,
                HotKeyUpEscape);
        }

        private void OnclickBtn_Toggle(GameObject go)
        {
            if (IsToRight)
            {
                BgObj.SetActive(true);
                // Slides Left from the origin to x=140 over 0.3 seconds.
                TweenUtil.TweenMove(Left, Vector3.zero, new Vector3(140, 0, 0), 0.3f);
                Btn_Toggle.GetComponent<UISprite>().spriteName =
                    "anxiaanniu-dizuoyoula"; 
                ShowOthers();
                // Started by name so the closing branch can stop it with the same string.
                StartCoroutine("autoHideLeave");
            }
            else
            {
                //隐藏
                TweenUtil.TweenMove(Left, new Vector3(140, 0, 0), Vector3.zero, 0.3f, 0,
                    UITweener.Style.Once, UITweener.Method.EaseInOut, OnTweenComplete);

                // Closing waits for the tween callback to hide the background rather than hiding
                // it here.
                Btn_Toggle.GetComponent<UISprite>().spriteName =
                    "anniu-dizuoyoula";
                ShowOthers(true);
                StopCoroutine("autoHideLeave");
            }

            // Flipping last keeps both branches reading the state from before this click.
            IsToRight = !IsToRight;
        }

        //动画完播放回调，层级问题.
        void OnTweenComplete()
        {
            BgObj.SetActive(false);
        }

        IEnumerator autoHideLeave()
        {
            yield return new WaitForSeconds(5f);
            // The handler ignores its argument, so null is fine; IsToRight is false at this point,
            // so this closes the menu.
            OnclickBtn_Toggle(null);
        }

        //菜单收回时候隐藏其他按钮
        void ShowOthers(bool isShow = false)
        {
            if (Btn_Gold)
            {
                Btn_Gold.SetActive(isShow);
            }

            // With isShow false each object is moved to x=10000 rather than deactivated; with true
            // it returns to the position saved in Start.
            foreach (var e in needHideOnOpen)
            {
                if (isShow) e.transform.localPosition = _hidePos[e.GetInstanceID()];
                else e.transform.localPosition = new Vector3(10000, 0, 0);
            }
        }
        public void HotKeyUpEscape(object o)
        {
            // Escape only opens a closed menu and does nothing while it is out.
            if (IsToRight)
            {
                OnclickBtn_Toggle(null);
            }
        }

    }
}
