/*
 * Drives one ForestBall table round and holds the panel references and static round data that
 * other classes read through GetOne. Start sends the initial requests. Incoming data lands as raw
 * strings in dicGameData, and GetGameData parses them into lists and the rate dictionary: keys 1
 * and 4 on EnterTable, keys 2 and 3 on StartBet. StartBet opens betting and polls the bet totals.
 * ShowRotateByResult spins the pointers and schedules sounds and lights from the results split by
 * SetResultData. ShowResultPanel then shows the payout and logs the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.ForestBall.Network;
using Demo.ForestBall.Model;
using static Demo.ForestBall.Model.User;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class ForestBallController : MonoBehaviour
			{
				/// <summary>
				/// Set in Start, or lazily by GetOne when Start has not yet run.
				/// </summary>
				public static ForestBallController instance;

				public GameObject camera;

				public RotateMiddlePanel rotatePanel;

				public ChipsPanel chipsPanel;

				public FunctionMenuPanel funcMenuPanel;

				public RecordPanel recordPanel;

				public ResultPanel resultPanel;

				public UserInfoPanel userInfoPanel;

				public ClockPanel[] clockPanel;

				public ZXHPanel zxhPanel;

				public BetBigPanel betPanel;

				public BackLightingPanel backLightPanel;

				public GameObject waittingPanel;

				public DancingPanel dancingPanel;

				public HelpPanel helpPanel;

				public GoldPanel goldPanel;

				/// <summary>
				/// Raw '|' separated strings for keys 1 to 4; the key must be present before
				/// GetGameData reads it, or the dictionary indexer throws.
				/// </summary>
				public static Dictionary<int, string> dicGameData = new Dictionary<int, string>();

				/// <summary>
				/// Keyed "type-color", so animal 5 in color 2 is stored under "5-2".
				/// </summary>
				public static Dictionary<string, animalData> animalRate = new Dictionary<string, animalData>();

				public static List<int> ZXHRate = new List<int>();

				/// <summary>
				/// SetResultData fills this from the result whose colorType is 9; all other results
				/// go to normalResult.
				/// </summary>
				public static GameResult zxhResult = new GameResult();

				public static List<GameResult> normalResult = new List<GameResult>();

				public List<int> animalSort = new List<int>();

				public List<int> colorSort = new List<int>();

				private int waittingSound;

				public struct animalData
				{
					public int type;
					public int color;
					public int rate;
				}

				void Start ()
				{
					Demo.Common.View.Window_Loading.OnClose (0.5f, 0);
					instance = this.gameObject.GetComponent<ForestBallController> ();
					RequestSender.Instance.Send_GET_INIT_GAMEDATE_REQ ();
					RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST ();
					RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST ();
					waittingPanel.SetActive (true);
					// The bet panel is parked at y -1100 until BeforeBet calls MoveUpBetPanel.
					betPanel.transform.localPosition = new Vector3 (0, -1100, -130);
				}

				public static ForestBallController GetOne ()
				{
					if (instance == null) {
						// The fallback looks up the "ForestBall" object through GOManager and
						// takes its controller component.
						instance = Demo.Lib.GOManager.getOne ().Get ("ForestBall", string.Empty, true).GetComponent<ForestBallController> ();
					}
					return instance;
				}

				public void RefreUserInfo ()
				{
					userInfoPanel.RefreshUserInfo ();
				}

				public void EnterTable ()
				{
					GetGameData (1);
					GetGameData (4);
					resultPanel.gameObject.SetActive (false);
					Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
						rotatePanel.SetAnimalInit ();
					}), 0.6f);
					// The integer Random.Range excludes its upper bound, so this picks track 0 to
					// 3; StartBet replays the same track each round.
					waittingSound = Random.Range (0, 4);
					SoundForestBall.PlayWaitting (waittingSound);
				}

				public void StartBet ()
				{
					// ZXHRate is filled only by GetGameData(4) in EnterTable, so a bet start that
					// arrives before table data is ignored.
					if (instance == null || ZXHRate.Count == 0) {
						return;
					}
					rotatePanel.SetAnimalInit ();

					// Destroys the dance model left by the previous round's DancingPanel.Show.
					if (dancingPanel.transform.Find ("AnimalBg/model") != null) {
						Destroy (dancingPanel.transform.Find ("AnimalBg/model").gameObject);
					}

					RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST ();

					StartCoroutine (SoundForestBall.PlayDangDang ());
					SoundForestBall.PlayWaitting (waittingSound);
					betPanel.ClearThisBet ();
					this.chipsPanel.isBet = true;
					chipsPanel.isAlreadyAuto = false;
					resultPanel.gameObject.SetActive (false);
					GetGameData (2);
					GetGameData (3);
					rotatePanel.SetColorInit ();
					chipsPanel.setBtnGoldNum ();
					chipsPanel.setBtnBetStatus (true);
					waittingPanel.SetActive (false);
					for (int i = 0; i < clockPanel.Length; i++) {
						clockPanel [i].ShowTimer ();
					}
					betPanel.SetDetail ();
					// Waits 1 s, then moves the bet panel up, using the isBet flag set just above.
					StartCoroutine (BeforeBet ());
					chipsPanel.OpenBetCollider ();
					// Requests the bet totals once a second, 22 times in all, about 22 s.
					StartCoroutine (OneSecondRequestAllBet ());
				}

				IEnumerator BeforeBet ()
				{
					yield return new WaitForSeconds (1.0f);
					betPanel.MoveUpBetPanel (this.chipsPanel.isBet);
				}

				IEnumerator OneSecondRequestAllBet ()
				{
					int i = 0;
					// Each pass waits first, so the first request goes out after 1 s.
					while (i < 22) {
						yield return new WaitForSeconds (1.0f);
						RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST ();
						i++;
					}
				}

				public void ShowRotateByResult ()
				{
					// Skips the spin until both sort lists and at least one normal result are
					// present.
					if (colorSort.Count == 0 || animalSort.Count == 0 || normalResult.Count == 0) {
						return;
					}

					goldPanel.Clear ();
					chipsPanel.CloseBetCollider ();
					rotatePanel.ShowTimer ();
					SoundForestBall.PlayRotate ();
					// The count of normal results selects the case: 1 gets the plain spin with
					// result sounds after 8 s, while 3 and 4 get sounds and backlight after 3 s.
					// Any other count still clears gold, closes the bet colliders, starts the
					// timer and plays the rotate sound, but spins nothing.
					switch (normalResult.Count) {
						case 1:
							Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
								StartCoroutine (PlayResultSound (1, zxhResult.animalType, normalResult [0].colorType, normalResult [0].animalType));
							}), 10.0f - 2.0f);
							zxhPanel.RotateTarget (zxhResult.animalType);
							// With a single result, the result's own color is passed as the third
							// argument.
							rotatePanel.RotatePointer (normalResult [0].colorType, normalResult [0].animalType, normalResult [0].colorType);
							break;
						case 3:
							Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
								StartCoroutine (PlayResultSound (3, zxhResult.animalType, normalResult [0].colorType, normalResult [0].animalType));
							}), 5.0f - 2.0f);
							zxhPanel.RotateTarget (zxhResult.animalType);
							rotatePanel.RotatePointer (normalResult [0].colorType, normalResult [0].animalType, 3);
							Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
								backLightPanel.ShowColorByResult (3, false);
							}), 5.0f - 2.0f);
							break;
						case 4:
							Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
								StartCoroutine (PlayResultSound (4, zxhResult.animalType, normalResult [0].colorType, normalResult [0].animalType));
							}), 5.0f - 2.0f);
							zxhPanel.RotateTarget (zxhResult.animalType);
							// Picks one of the four results at random (index 0 to 3) for the
							// pointer; the lambda captures r, so the backlight uses the same
							// entry.
							int r = Random.Range (0, 4);
							rotatePanel.RotatePointer (normalResult [r].colorType, normalResult [r].animalType, 3);
							Demo.Lib.GlobalTaskQueue.AddTask (new Lib.GlobalTaskQueue.DelegateTask (() => {
								backLightPanel.ShowColorByResult (normalResult [r].colorType, false);
							}), 5.0f - 2.0f);	
							break;
					}
				}

				public void OnUserBeted (int color, int animalT, long gold)
				{
					SLWHUserBet slu = new SLWHUserBet ();
					slu.colorType = color;
					slu.animalType = animalT;
					slu.betGold = gold;
					betPanel.setMyBetGolds (slu);
					// Gold is deducted locally at once; ShowResultPanel later requests fresh user
					// info from the server.
					Role.Gold -= gold;
					userInfoPanel.RefreshUserInfo ();
					chipsPanel.setBtnBetStatus (ChipsPanel.canBet);
				}

				public void ShowResultPanel ()
				{
					// Also waits for the result panel's data, so a round with missing data shows
					// nothing and adds no record.
					if (colorSort.Count == 0 || animalSort.Count == 0 || normalResult.Count == 0 || resultPanel.data.Count == 0) {
						return;
					}
					resultPanel.Show (zxhResult, normalResult);
					resultPanel.gameObject.SetActive (true);
					recordPanel.AddOneRecord (normalResult, zxhResult);
					RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST ();
				}

				/// <summary>
				/// Keys 1, 2 and 4 hold '|' separated integers, e.g. "3|1|0" becomes [3, 1, 0]. Key
				/// 3 holds "color:type:rate" items, e.g. "2:5:12" sets animalRate["5-2"] to type 5,
				/// color 2, rate 12. int.Parse throws on an empty or malformed item, and unknown
				/// keys do nothing.
				/// </summary>
				public void GetGameData (int key)
				{	
					switch (key) {
						case 1:
							animalSort.Clear ();
							string[] temp1 = dicGameData [1].Split ('|');
							for (int i = 0; i < temp1.Length; i++) {
								animalSort.Add (int.Parse (temp1 [i]));
							}
							break;
						case 2:
							colorSort.Clear ();
							string[] temp2 = dicGameData [2].Split ('|');
							for (int i = 0; i < temp2.Length; i++) {
								colorSort.Add (int.Parse (temp2 [i]));
							}
							break;
						case 3:
							animalRate.Clear ();
							string[] temp3 = dicGameData [3].Split ('|');
							for (int i = 0; i < temp3.Length; i++) {
								string[] temp = temp3 [i].Split (':');
								animalData tempData = new animalData ();
								tempData.color = int.Parse (temp [0]);
								tempData.type = int.Parse (temp [1]);
								tempData.rate = int.Parse (temp [2]);
								// Assigning through the indexer means a repeated type and color
								// pair overwrites the earlier entry.
								ForestBallController.animalRate [tempData.type + "-" + tempData.color] = tempData;
							}
							break;
						case 4:
							ZXHRate.Clear ();
							string[] temp4 = dicGameData [4].Split ('|');
							for (int i = 0; i < temp4.Length; i++) {
								ZXHRate.Add (int.Parse (temp4 [i]));
							}
							break;
					}
				}

				public void SetResultData (List<GameResult> gr)
				{
					// Reset first, so a list with no colorType 9 entry leaves a default zxhResult
					// rather than last round's result.
					zxhResult = new GameResult ();
					normalResult.Clear ();
					for (int i = 0; i < gr.Count; i++) {
						if (gr [i].colorType == 9) {
							zxhResult = gr [i];
						} else {
							normalResult.Add (gr [i]);
						}
					}
				}

				/// <summary>
				/// A missing pair returns a default struct whose rate is 0.
				/// </summary>
				public static animalData GetAnimalDataByKey (int t, int c)
				{
					if (animalRate.ContainsKey (t + "-" + c)) {
						return animalRate [t + "-" + c];
					}
					return new animalData ();
				}

				/// <summary>
				/// resultType takes the same 1, 3 or 4 value as the normalResult count in
				/// ShowRotateByResult.
				/// </summary>
				IEnumerator PlayResultSound (int resultType, int zxh, int animalColor, int animal)
				{
					switch (resultType) {
						case 1:
							SoundForestBall.PlayPuTongSound (Random.Range (0, 5));
							SoundForestBall.PlayZXHSound (zxh);
							yield return new WaitForSeconds (2.0f);
							SoundForestBall.PlayAnimalSound (animal);
							yield return new WaitForSeconds (1.5f);
							SoundForestBall.PlayAnimalSound (animal);
							SoundForestBall.PlayColorAnimal (animalColor, animal);
							yield return new WaitForSeconds (1.5f);
							SoundForestBall.PlayAnimalSound (animal);
							break;
						case 3:
							SoundForestBall.PlayBuYiYang ();
							SoundForestBall.PlayDaSanYuan ();
							yield return new WaitForSeconds (6.0f);
							SoundForestBall.PlayZXHSound (zxh);
							yield return new WaitForSeconds (2.0f);
							SoundForestBall.PlayAnimalSound (animal);
							yield return new WaitForSeconds (1.5f);
							SoundForestBall.PlayAnimalSound (animal);
							yield return new WaitForSeconds (1.5f);
							SoundForestBall.PlayDSY ();
							SoundForestBall.PlayAnimalSound (animal);
							break;
						case 4:
							SoundForestBall.PlayBuYiYang ();
							SoundForestBall.PlayDaSiXi ();
							yield return new WaitForSeconds (6.0f);
							SoundForestBall.PlayZXHSound (zxh);
							yield return new WaitForSeconds (3.0f);
							SoundForestBall.PlayDSX ();
							break;
					}
				}

				public void Shake ()
				{
					// Looks the camera up by the name "Camera" and shakes it only if found.
					GameObject temp = GameObject.Find ("Camera");
					if (temp != null) {
						iTween.ShakePosition (temp, iTween.Hash ("isLocal", true, "x", 30, "y", 30, "time", 1.5f));
					}
				}
			}
		}
	}
}
