/*
 * Routes taps on the game-list buttons to hall panels, the mall, a download-gated game switch, or
 * a room-entry request. Start wires every entry of GameObjectList to SelectGame and polls the
 * server for online counts every 5 s. Update mirrors GameCommonConfig.smallGameSwitch onto the
 * lock overlay. SelectGame reads each button's GameInfo.gameType: codes -100 to -500 are handled
 * locally, and any other code goes to the static enterGame. enterGame checks VIP level, cannon
 * multiple and gold against GameConfig, then either asks for a server list or sends the game type
 * after a short delay.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
	public class GameListPanel : MonoBehaviour
	{
		public GameObject smallGameLock;
		/// <summary>
		/// Last switch value copied into the lock overlay. It starts false, so if the switch is
		/// also false at startup, Update leaves smallGameLock alone until the switch first changes.
		/// </summary>
		bool smallGameSwitchLast;

		public GameObject[] GameObjectList = new GameObject[3];

		/// <summary>
		/// Set in Start, so GetOne returns null until this panel's Start has run.
		/// </summary>
		public static GameListPanel instance = null;

		void Start ()
		{
			instance = gameObject.GetComponent<GameListPanel> ();
			foreach (GameObject obj in GameObjectList) {
				// UIEventListener.Get attaches a listener to each button or reuses an existing
				// one. Assigning onClick replaces any earlier handler rather than adding another.
				UIEventListener.Get (obj).onClick = SelectGame;			
			}
			// The first online-count request goes out after 0.5 s, then one every 5 s.
			InvokeRepeating ("GetOnLineUserCount", 0.5f, 5.0f); 
		}
		void Update ()
		{
			// Comparing against the cached value means SetActive runs only when the switch
			// changes, not every frame. The lock is shown while the switch is off.
			if (smallGameSwitchLast != GameCommonConfig.smallGameSwitch) {
				smallGameSwitchLast = GameCommonConfig.smallGameSwitch;
				smallGameLock.SetActive (!smallGameSwitchLast);
			}
		}
		public static GameListPanel GetOne ()
		{
			return instance;
		}	
		void GetOnLineUserCount ()
		{
			Network.PackSender.Send_CMD_GOT_GAMES_ONLINENUM_REQ ();		
		}

		public void SelectGame (GameObject button)
		{
			// Each button must carry a GameInfo component. Its gameType picks the branch below.
			int gameType = button.GetComponent<GameInfo> ().gameType;
			if (gameType == -100) {
				//竞技场
				HallController.GetOne ().ShowJingJiChangPanel ();
				UserCommitBtn.CommitCheckBtn (CommitButtonType.ArenaBtn, 1L);
			} else if (gameType == -200) {				
				//小游戏
				if (GameCommonConfig.smallGameSwitch) {
					SmallGamePanel.Show ();
				} else {
					Window_Mall.show (0);
				}
				UserCommitBtn.CommitCheckBtn (CommitButtonType.LittleGameBtn, 1L);
			
			} else if (gameType == -300) {
				//经典玩法
				HallController.GetOne ().ShowJingDianPanel ();
				UserCommitBtn.CommitCheckBtn (CommitButtonType.ClassicModeBtn, 1L);
			
				// Each icon check fires only while the icon is enabled and still flagged as first.
				// IsFirstPoint is cleared before PT.Play(false), so the play does not repeat on
				// later taps.
				if (ProcMenuListBg_TeHuiIcon.Instance.Enabled && ProcMenuListBg_TeHuiIcon.Instance.IsFirstPoint) {
					ProcMenuListBg_TeHuiIcon.Instance.IsFirstPoint = false;
					ProcMenuListBg_TeHuiIcon.Instance.PT.Play (false);
				}
				
				if (ProcMenuListBg_NoobIcon.Instance.Enabled && ProcMenuListBg_NoobIcon.Instance.IsFirstPoint) {
					ProcMenuListBg_NoobIcon.Instance.IsFirstPoint = false;
					ProcMenuListBg_NoobIcon.Instance.PT.Play (false);
				}
			} else if (gameType == -400) {			
				//爬塔
				if (Downloader.isDownloading) {
					MessageToast.Show ("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "[73BDEE]");
					return;
				}
				// The button needs a child named "Loading". It is switched on before SetGameType
				// is called.
				button.transform.Find ("Loading").gameObject.SetActive (true);
				Demo.Common.Model.Game.GetOne ().SetGameType (Demo.Common.Model.GameType.PaTa);
			} else if (gameType == -500) {			
				//龙宫
				if (Downloader.isDownloading) {
					MessageToast.Show ("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "[73BDEE]");
					return;
				}
				button.transform.Find ("Loading").gameObject.SetActive (true);
				Demo.Common.Model.Game.GetOne ().SetGameType (Demo.Common.Model.GameType.LongGong_JinBi);
			}else {
				enterGame (gameType);				
			}
		}
		
		/// <summary>
		/// Checks run in a fixed order and stop at the first failure: VIP level, minimum cannon
		/// multiple, maximum cannon multiple, then gold. Each failure closes the waiting window and
		/// shows a MessageBox with its reason code. A gameType with no GameConfigMap entry skips
		/// all four checks. Example: with NeedMaxCannonMultiple 1000 and a current maximum of
		/// exactly 1000, the third check fails, because it uses &gt;=.
		/// </summary>
		public static void enterGame (int gameType)
		{
			var waitingResponse = new Network.ResultResponse ();
			if (GameConfig.GameConfigMap.ContainsKey (gameType) && UserInfo.Role.viplv < GameConfig.GameConfigMap [gameType].NeedVipLevel) {				
				Window_Waiting.Close ();
				waitingResponse.reason = "需要贵族" + GameConfig.GameConfigMap [gameType].NeedVipLevel + "及以上玩家才能进入房间哦";
				waitingResponse.reasonCode = 1;
				MessageBox.ShowResultReasonCode (waitingResponse, string.Empty);
			} else if (GameConfig.GameConfigMap.ContainsKey (gameType) && UserInfo.MyCurrentMaxPaoBeishu < GameConfig.GameConfigMap [gameType].NeedMinCannonMultiple) {
				Window_Waiting.Close ();
				waitingResponse.reasonCode = 3;
				waitingResponse.reason = "你的炮倍不足" + GameConfig.GameConfigMap [gameType].NeedMinCannonMultiple + "倍，去更低倍场提升吧~";
				MessageBox.ShowResultReasonCode (waitingResponse, string.Empty);
			} else if (GameConfig.GameConfigMap.ContainsKey (gameType) && UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap [gameType].NeedMaxCannonMultiple) {
				Window_Waiting.Close ();
				waitingResponse.reasonCode = 4;
				waitingResponse.reason = "你的炮倍太高了，去更高级的场吧~";
				MessageBox.ShowResultReasonCode (waitingResponse, string.Empty);
			} else if (GameConfig.GameConfigMap.ContainsKey (gameType) && UserInfo.Role.Gold < GameConfig.GameConfigMap [gameType].needGold) {
				Window_Waiting.Close ();
				waitingResponse.reasonCode = 1;
				waitingResponse.reason = "你的金币不足" + GameConfig.GameConfigMap [gameType].needGold + "，去低倍场赚取更多的金币吧~";
				MessageBox.ShowResultReasonCode (waitingResponse, string.Empty);
			} else if (Game.GetOne ().isNeedEnterRoom ((GameType)gameType)) {				
				Window_Waiting.Close ();
				Network.PackSender.sendGetGameTypeServerList (gameType);
				UserCommitBtn.CommitCheckBtn (CommitButtonType.BossSessionBtn, 1L);
			} else {
				// Types 10300 and 10500 enter without the loading window.
				if (gameType != 10300 && gameType != 10500) {
					Window_Loading.show (0f, string.Empty);
				}
				// A static method has no MonoBehaviour of its own, so the coroutine is started on
				// Main's instance.
				Main.GetOne ().StartCoroutine (doEnterGame (gameType));
			}
		}
		public static IEnumerator doEnterGame (int gameType)
		{
			// The game type is sent to the server 0.5 s after the call, not on the same frame.
			yield return new WaitForSeconds (0.5f);
			Network.PackSender.sendGameType (gameType);
		}


	}
}
