/*
 * Drives the in-game side menu. Start stores this object in a static field and wires the button
 * clicks. OnBack picks a quit prompt from the game mode and the gold state, and the confirm button
 * calls QuitBuYuScene, which sends the leave request for that mode. OnToggle slides the panel
 * between two x positions with iTween. While the panel is open it parks the listed objects at a
 * far position, and it restores them when the panel closes. Hide and GetOne reach the panel
 * through the static field, so they return nothing useful until Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;

using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.View;
using DaJiangState = SOLMEREN.DaJiangState;
namespace Demo.Buyu.View
{
    /// <summary>
    /// 菜单面板(设置、退出等)
    /// </summary>
	public class MenuPanel : MonoBehaviour 
	{
		public GameObject ButtonBack;
        public GameObject ButtonChongZhi;
        public GameObject ButtonYuZhong;
        public GameObject ButtonSheZhi;
        public GameObject ButtonToggle;
        public UISprite SpriteToggle;

		/// <summary>
		/// Holds the GameObject rather than the component, so GetOne looks up MenuPanel on it at
		/// each call.
		/// </summary>
		public static GameObject instance = null;		
        public GameObject[] needHideOnOpen;
        /// <summary>
        /// Local positions saved when the panel opens and read back when it closes. Each open
        /// overwrites the saved value for an object.
        /// </summary>
        private Dictionary<GameObject, Vector3> needShowPositionOnOpen = new Dictionary<GameObject, Vector3>();
        /// <summary>
        /// True while the panel is slid out to x -20. It is flipped at the start of each OnToggle
        /// that passes the newbie check.
        /// </summary>
        public bool isOut;

        void Start()
        {
           instance = this.gameObject;
            UIEventListener.Get(ButtonBack).onClick = this.OnBack;
            UIEventListener.Get(ButtonChongZhi).onClick = this.OnChongZhi;
            UIEventListener.Get(ButtonYuZhong).onClick = this.OnYuZhong;
            UIEventListener.Get(ButtonSheZhi).onClick = this.OnSheZhi;
            UIEventListener.Get(ButtonToggle).onClick = this.OnToggle;
            Window_Exit.playedGame = true;
        }


        /// <summary>
        /// The button parameter defaults to null, so code can call this directly as well as through
        /// the click listener.
        /// </summary>
        public void OnBack(GameObject button = null)
        {
            if (Game.GetOne().isPlayingDuiKangType() || Game.GetOne().isPlayingPk2DanTouType())
            {
                var msg = "比赛正在进行中，确定要退出比赛吗？";
                MessageBox.Show("提示", msg, 3, "继续游戏", null, null, "退出", QuitBuYuScene, null, string.Empty, 0, 0);
            }
            else if (Game.GetOne().isPlayingDaJiangType())
            {
                // Once a DaJiang race has finished, back closes the result window instead of
                // asking whether to quit.
                if (DaJiangInGamePanel.GetOne().raceState == DaJiangState.finished) {
                    DaJiangInGamePanel.GetOne().resultPanel.GetComponent<Window_DaJiangFinishInfo>().OnClose(null);
                } else {
                    var msg = "比赛正在进行中，确定要退出比赛吗？";
                    MessageBox.Show("提示", msg, 3, "继续游戏", null, null, "残忍退出", QuitBuYuScene, null, string.Empty, 0, 0);
                }
            }
            else
            {
                string msg = "";
                // Checked in order. For example, a waiting grant with RemainSec 0 and gold 0 gives
                // the first message. RemainSec 30 with gold 0 gives the second. No waiting grant
                // with gold 4999 gives the third. Anything else gives the last.
                if (Window_JiuJiJin.hasJiuJiJinWaiting && Window_JiuJiJin.RemainSec == 0 && UserInfo.Role.Gold <= 0)
                {
                    msg = "别走啊！你都可以领取免费金币了，再玩一会吧！";
                }
                else if (Window_JiuJiJin.hasJiuJiJinWaiting && Window_JiuJiJin.RemainSec > 0 && UserInfo.Role.Gold <= 0)
                {
                    msg = "你真的想现在走吗？马上就可以领取免费金币了哦！";
                } 
                else if (!Window_JiuJiJin.hasJiuJiJinWaiting && UserInfo.Role.Gold < 5000)
                {
                    msg = "金币太少啦，快参加金币赛赢取海量金币吧！";
                }
                else
                {
                    msg = "真的不想再多玩一会吗？";
                }
                
                MessageBox.Show("提示", msg, 3, "继续游戏", null, null, "残忍退出", QuitBuYuScene, null, string.Empty, 0, 0);
            }
		}
        /// <summary>
        /// 退出(捕鱼游戏)
        /// </summary>
        public static void QuitBuYuScene(GameObject go)
        {
            // Acts only inside the fishing game, and is refused while the newbie guide runs.
            if (Main.IsBuyuGaming())
            {
                if (NewbieGuide.newbieTips()) {
                    return;
                }
                // With no socket connection no leave request can be sent, so the application quits
                // outright.
                if (!GlobalSocket.GetInstance(false).isSocketConnect())
                {
                    Application.Quit();
                    return;
                }
                if (Game.GetOne().isPlayingDuiKangType() || Game.GetOne().isPlayingPk2DanTouType())
                {
                    
                    // Each branch shows the waiting window first and then sends the leave request
                    // that matches the mode.
                    Window_Waiting.Show(0.7f, "正在退出游戏...", 0, true);
                    RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
                }
                else if(Game.GetOne().isPlayingDaJiangType()) {
                    Window_Waiting.Show(0.7f, "正在退出游戏...", 0, true);
                    GameCommonRequestSender.Request_DaJiang_LEAVE_GAME_TABLE_REQUEST();
                }
                else
                {
                    Window_Waiting.Show(0.7f, "正在退出游戏...", 0, true);
                    GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
                }
                // The world boss is stopped whichever leave request was sent.
                DevelopEngine.MonoSingleton<WordBossMessage>.Instance.StopBoss();
            }
        }


        private void OnYuZhong(GameObject button)
        {
            MessageToast.Show("暂未开放", MessageToast.speed.normal, "[73BDEE]");
        }

        private void OnChongZhi(GameObject button)
        {
            Demo.Common.View.Window_Mall.AutoShow(12, false);
        }

        private void OnSheZhi(GameObject button)
        {
            Demo.Common.View.Window_Setting.show();
        }

        /// <summary>
        /// toggle Click
        /// </summary>
        public void OnToggle(GameObject button = null)
        {
            // Blocked during the newbie guide, so isOut stays unchanged and Hide does nothing
            // then.
            if(NewbieGuide.newbieTips()) {
                return;
            }
            Hashtable paras = new Hashtable();
            paras.Add("time", 0.1f);
            paras.Add("isLocal", true);
            paras.Add("easeType", iTween.EaseType.linear);
            // iTween calls ChangeToggleButtonSprite on this object by name when the move ends.
            // Renaming that method silently drops the callback.
            paras.Add("oncomplete", "ChangeToggleButtonSprite");
            paras.Add("oncompletetarget", this.gameObject);
            // The flag is flipped before branching, so each branch handles the new state: false
            // closes the panel to x -165 and true opens it to x -20.
            isOut = !isOut;
            if (!isOut)
            {
                paras.Add("x", -165);
                // The listed objects are moved or restored only while MallButton.GetOne() returns
                // non-null.
                if (MallButton.GetOne() != null)
                {
                    if (needHideOnOpen.Length > 0) {
                        for(int i = 0; i < needHideOnOpen.Length; i++) {
                            if(needShowPositionOnOpen.ContainsKey(needHideOnOpen[i])) {
                                // Only objects whose position was saved on an earlier open are put
                                // back.
                                needHideOnOpen[i].transform.localPosition = needShowPositionOnOpen[needHideOnOpen[i]];
                            }
                        }
                    }
                }
                if (Window_TomorrowReward.GetOne() != null)
                {
                    Window_TomorrowReward.GetOne().showWidget();
                }
            }
            else
            {
                paras.Add("x", -20);
                if (MallButton.GetOne() != null)
                {
                    if (needHideOnOpen.Length > 0)
                    {
                        for (int i = 0; i < needHideOnOpen.Length; i++)
                        {
                            if (needHideOnOpen[i] != null) {
                                // The current position is saved before the object is moved to
                                // local (4000, 2000). The object stays active while it is moved
                                // aside.
                                needShowPositionOnOpen[needHideOnOpen[i]] = needHideOnOpen[i].transform.localPosition;
                                needHideOnOpen[i].transform.localPosition = new Vector3(4000, 2000);
                            }
                        }
                    }
                }
                if (Window_TomorrowReward.GetOne() != null)
                {
                    Window_TomorrowReward.GetOne().hideWidget();
                }
            }
            iTween.MoveTo(this.gameObject, paras);
        }

     
        private void ChangeToggleButtonSprite()
        {
            // A 180 degree turn about y mirrors the sprite. Each finished toggle turns it again,
            // so it alternates between the two facings.
            SpriteToggle.transform.Rotate(new Vector3(0, 180, 0));
        }

        public static void Hide()
        {
            // Acts only when the panel is out. OnToggle then slides it back in.
            if (GetOne() != null && GetOne().isOut)
            {
                GetOne().OnToggle();
            }
        }

        /// <summary>
        /// Returns null until Start has set instance.
        /// </summary>
        public static MenuPanel GetOne()
        {
            if (instance != null) {
                return instance.GetComponent<MenuPanel>();
            }
            return null;
        }

        
    }
}
