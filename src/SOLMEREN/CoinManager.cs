/*
 * Spawns coin sprites that pop up, bounce and fly to a target, and "+N" labels that rise and fade,
 * reusing objects through shared static pools. CoinManager.showCoin lays out a row of coins and
 * calls Coin.GetOne for each one. GetOne takes a pooled coin or makes a new one, records it in
 * JinbiTempPool and sets its fields before Start runs. Each coin then chains delayStart, Luoru and
 * Disapear through timed tasks, and the last coin of a row may credit its gold to the player's
 * cannon. Finished coins are parked off-screen in JinbiPool, and CoinManager.Clear destroys
 * everything in both lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SOLMEREN.Lib;

namespace SOLMEREN
{
	namespace GameBuyu
	{
		public class CoinModel
		{
			/// <summary>
			/// Sprite name prefix for each coin type. Coin.Start reads it with the indexer, so any
			/// CoinType a coin is given needs an entry here.
			/// </summary>
			public static Dictionary<CoinType, string> CoinPrefix = new Dictionary<CoinType, string>{
				{CoinType.YinBi, "silver_"},
				{CoinType.JinBi, "gold_"},
				{CoinType.MoJing, "mojing_"},
				{CoinType.BingJing, "bingjing_"},
				{CoinType.JiFen, "jifen_"}
			};
		}

		public class Coin : MonoBehaviour
		{
			public SOLMEREN.Common.View.PlaySequenceFrame spriteJinbi;
			public UIAtlas mJuLong;
			public UIAtlas mJiFen;

			private float speed;
			private Vector3 offset;
			private Vector3 endPos;
			private Vector3 startPos;
			private float startDelay;

			private bool isLastOne=false;
			private long addGold =0;

			private List<Vector3> pathPos = new List<Vector3>();
			private bool isSelf = true;
			private CoinType type = CoinType.JinBi;

			/// <summary>
			/// Base step of the animation: the bounce path lasts 4 units (1.2 s) and the scale-up
			/// lasts one unit.
			/// </summary>
			private float jumpUnitTime = 0.3f;

			/// <summary>
			/// Unity calls this for a fresh instance, and GetOne calls it for a pooled one, so a
			/// reused coin restarts its animation. The first special mode that matches swaps the
			/// frame animation for one static sprite; otherwise 12 frames play at 12 per second.
			/// </summary>
			void Start()
			{
				spriteJinbi.spriteNamePrefix = CoinModel.CoinPrefix[type];

				StartCoroutine(delayStart());

				if (Game.GetOne().isPlayingJuLong(GameType.NULL))
				{
					spriteJinbi.GetComponent<UISprite>().atlas = mJuLong;
					spriteJinbi.GetComponent<UISprite>().spriteName = "7";
					spriteJinbi.maxFrame = 1;
					spriteJinbi.framePerSec = 1;
				}
				else if (Game.GetOne().isPlayingShenMi(GameType.NULL))
				{
					spriteJinbi.GetComponent<UISprite>().atlas = mJuLong;
					spriteJinbi.GetComponent<UISprite>().spriteName = "8";
					spriteJinbi.maxFrame = 1;
					spriteJinbi.framePerSec = 1;
				}
				else if (Game.GetOne().isPlayingDaoDanDuoBao())
				{
					spriteJinbi.GetComponent<UISprite>().atlas = mJiFen;
					spriteJinbi.GetComponent<UISprite>().spriteName = "icon_jifen";
					spriteJinbi.maxFrame = 1;
					spriteJinbi.framePerSec = 1;
				}
				else
				{
					spriteJinbi.maxFrame = 12;
					spriteJinbi.framePerSec = 12;
				}

			}

			/// <summary>
			/// For the local player's coins this plays the drop sound, and the last coin of a row
			/// in a game adds the stored gold to the cannon. After 0.1 s the coin goes back to
			/// JinbiPool, parked at x = 3000 with its sprite hidden, while fewer than 20 are
			/// pooled; otherwise it is destroyed.
			/// </summary>
			void Disapear()
			{
				if (isSelf)
				{
					SOLMEREN.Common.Model.SoundCommon.PlayItemDropSound(Common.Model.SoundCommon.ItemDropSound.Coin);
					DelayedTask.Instance.AddDelayedTask(
						delegate()
						{
						},
						0.1f
					);

					if (isLastOne && ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
					{
						SOLMEREN.GameBuyu.Cannon.GetRolePao().SetGainCoin(addGold);
						SOLMEREN.GameBuyu.Cannon.GetRolePao().GoldScaleAnimate();
					}


				}
				DelayedTask.Instance.AddDelayedTask(
					delegate()
					{
					// Skips coins destroyed in the meantime, for example by CoinManager.Clear.
					if(this){
					
					if(CoinManager.JinbiPool.Count<20){
						CoinManager.JinbiPool.Add(this.gameObject);
						CoinManager.JinbiTempPool.Remove(this.gameObject);
						this.gameObject.transform.localPosition = new Vector3(3000, 0, 0);
						spriteJinbi.enabled=false;
					}else
					if(this)Destroy(this.gameObject);
					
					}
					},
					0.1f
				);

			}

			/// <summary>
			/// Flies straight to endPos in a time that grows with Manhattan distance: a move of
			/// (600, -400) takes (600 + 400) * 0.0005 = 0.5 s, and then Disapear runs.
			/// </summary>
			void Luoru()
			{
				Vector3 dt= endPos - this.transform.localPosition;
				float duration =  (Mathf.Abs(dt.x) + Mathf.Abs(dt.y))*0.0005f;

				this.transform.DOLocalMove(
						endPos,
						duration
				);

				DelayedTask.Instance.AddDelayedTask(
					delegate()
					{
					if(this){
						Disapear();
					}},
					duration
				);
			}

			/// <summary>
			/// Waits the stagger delay, then bounces along seven linear points and ends at start +
			/// offset after 1.2 s; Luoru starts 0.1 s later. At the same time the coin scales from
			/// 0.1 to 1.2 and settles to 1. The sprite is enabled here because pooled coins are
			/// hidden.
			/// </summary>
			IEnumerator delayStart()
			{
				yield return new WaitForSeconds(startDelay);

				// A pooled coin still holds the points of its previous flight.
				pathPos.Clear();

				Vector3 v= this.startPos;
				pathPos.Add(new Vector3(v.x, v.y - 50, 0) + offset);
				pathPos.Add(new Vector3(v.x, v.y + 75, 0) + offset);
				pathPos.Add(new Vector3(v.x, v.y + 150, 0) + offset);
				pathPos.Add(v + offset);
				pathPos.Add(new Vector3(v.x, v.y + 75, 0) + offset);
				pathPos.Add(new Vector3(v.x, v.y, 0 + 150) + offset);
				pathPos.Add(v + offset);
				this.transform.DOLocalPath(pathPos.ToArray(), jumpUnitTime*4, PathType.Linear);

				DelayedTask.Instance.AddDelayedTask(
					delegate()
					{
					if(this){
						Luoru();
					}
					},
					jumpUnitTime * 4+0.1f
				);


				this.transform.localScale = Vector3.one * 0.1f;
				this.transform.DOScale(1.2f, jumpUnitTime);
				DelayedTask.Instance.AddDelayedTask(
					delegate()
					{
					if(this){
						this.transform.DOScale(1, jumpUnitTime);
					}},
					jumpUnitTime
				);
				spriteJinbi.enabled=true;
			}

			/// <summary>
			/// Takes the first coin in JinbiPool, or instantiates the prefab under the coin panel;
			/// if that panel is missing, no coin is shown. A new instance gets Start from Unity
			/// after these fields are set, while a pooled one has Start called below.
			/// </summary>
			static public void GetOne(Vector3 v, Vector3 endPos, Vector3 offset, CoinType type = CoinType.YinBi, bool isSelf = true, float delay = 0, bool isLastOne=false, long lastAddGold = 0)
			{
				bool flag = false;

				GameObject jinbi;

				if (CoinManager.JinbiPool.Count > 0)
				{
					jinbi = CoinManager.JinbiPool[0];
					CoinManager.JinbiPool.RemoveAt(0);
				}
				else
				{
					//判断 Ui Root  -- 逻辑免检兼容
					string aim = "UI Root/Resolution/2DUI/CoinPanel";
					if (GameObject.Find(aim) == null)
					{
						return;
					}

					flag = true;

					GameObject jinbiTmp = ResManager.Load(ResPrefabEnum.Buyu_Coin);
					jinbi = GameObject.Instantiate(jinbiTmp) as GameObject;
					jinbi.transform.parent = GameObject.Find(aim).transform;
					jinbi.name = "jinbi";
					jinbi.transform.localEulerAngles = Vector3.zero;
					jinbi.transform.localScale = Vector3.one;
				}

				jinbi.transform.localEulerAngles = Vector3.zero;

				jinbi.transform.localPosition = new Vector3(v.x, v.y, 0);

				CoinManager.JinbiTempPool.Add( jinbi);

				Coin cScript = jinbi.GetComponent<Coin>();
				cScript.startPos = new Vector3(v.x, v.y, 0);
				cScript.offset = offset;
				cScript.endPos = endPos;
				cScript.isSelf = isSelf;
				cScript.startDelay = delay;
				cScript.type = type;
				cScript.isLastOne = isLastOne;
				cScript.addGold = lastAddGold;
				if (flag != true)
				{
					cScript.Start();
				}

				if (isSelf)
				{
					SOLMEREN.Common.Model.SoundCommon.PlayCoin();
				}
			}
		}

		/// <summary>
		/// JinbiPool holds idle coins; JinbiTempPool holds coins handed out by Coin.GetOne.
		/// </summary>
		public class CoinManager
		{
			static public List<GameObject> JinbiPool = new List<GameObject>();
			static public List<GameObject> JinbiTempPool = new List<GameObject>();

			/// <summary>
			/// Coin offsets are 80 apart and starts are staggered by 0.08 s. With num = 3 the
			/// offsets are -120, -40 and 40, because num * gap / 2 uses integer math. Only the last
			/// coin carries addGoldNum. Active modes override type, and a later check overrides an
			/// earlier one.
			/// </summary>
			static public void showCoin(Vector3 startPos, Vector3 endPos, int num, CoinType type = CoinType.JinBi, bool isSelf = true,long addGoldNum =0)
			{
				Vector3 v = Vector3.zero;
				int gap = 80;

				for (int i = 0; i < num; i++)
				{
					v = new Vector3(i * gap - num * gap/2, 0, 0);
					bool flag = false;
					if (i == num-1)
					{
						flag = true;
					}

					if (Game.GetOne().isPlayingJuLong(GameType.NULL))
					{
						type = CoinType.MoJing;
					}

					if (Game.GetOne().isPlayingShenMi(GameType.NULL))
					{
						type = CoinType.BingJing;
					}

					if (Game.GetOne().isPlayingDaoDanDuoBao())
					{
						type = CoinType.JiFen;
					}

					Coin.GetOne(startPos, endPos, v, type, isSelf, i * 0.08f,flag , addGoldNum);
				}
			}

			/// <summary>
			/// Destroys idle and in-flight coins. Pending tasks of destroyed coins skip themselves
			/// through their this checks.
			/// </summary>
			static public void Clear()
			{
				foreach(GameObject o in JinbiPool)
				{
					GameObject.Destroy(o);
				}

				JinbiPool.Clear();

				foreach(GameObject o in JinbiTempPool)
				{
					GameObject.Destroy(o);
				}

				JinbiTempPool.Clear();
			}
		}

		public class CoinAnimation :MonoBehaviour
		{
			static public List<GameObject> Pool = new List<GameObject>();


			private Vector3  position = Vector3.zero;
			private string  text = "200";
			private bool isJin = true;

			public UILabel textText;
			public UIFont fontGold;
			public UIFont fontSilver;

			static public void Clear()
			{
				foreach(GameObject o in Pool)
				{
					Destroy(o);
				}

				Pool.Clear();
			}

			void Start()
			{
				if (isJin)
				{
					textText.bitmapFont = fontGold;
				}
				else
				{
					textText.bitmapFont = fontSilver;
				}
				SOLMEREN.Lib.TweenUtil.TweenScale(this.gameObject, Vector3.one * 0.5f, Vector3.one * 1.0f, 1, 0);
				SOLMEREN.Lib.TweenUtil.TweenMove(this.gameObject, position, position + new Vector3(0, 150, 0), 1.5f, 0.4f);
				SOLMEREN.Lib.TweenUtil.TweenAlpha(this.gameObject, 1, 0, 1, 0.5f, UITweener.Style.Once, UITweener.Method.EaseInOut);

				textText.text = text;
				DelayedTask.Instance.AddDelayedTask(
					lateDestroy,
					1.5f
				);
			}

			void lateDestroy()
			{
				// Unity's overloaded bool is false once the object has been destroyed before this
				// task fires.
				if (! this)
				{
					return;
				}

				if (Pool.Count < 0)
				{
					Pool.Add(this.gameObject);
					this.gameObject.transform.localPosition = new Vector3(3000f, 0, 0);
				}
				else
				{
					Destroy(this.gameObject);
				}
			}

			/// <summary>
			/// A zero amount shows nothing. The position is v shifted by (-960, -540) and then 100
			/// up, so v = (960, 540) lands at (0, 100). As in Coin.GetOne, Start is called directly
			/// only for a pooled object.
			/// </summary>
			static public void GetOne(Vector3 v, long goldNum, bool isJin = true)
			{
				if (goldNum == 0)
				{
					return;
				}

				bool flag = false;

				GameObject o;

				if (Pool.Count > 0)
				{
					o = Pool[0];
					Pool.RemoveAt(0);
				}
				else
				{
					flag = true;
					GameObject oTmp = ResManager.Load(ResPrefabEnum.Buyu_CoinAnimation);
					o = GameObject.Instantiate(oTmp) as GameObject;
					o.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform; ;
				}

				o.GetComponent<CoinAnimation>().text = "+" + goldNum;
				o.GetComponent<CoinAnimation>().isJin = isJin;
				(o.GetComponent<CoinAnimation>() as CoinAnimation).position = new Vector3(v.x,v.y, 0) - new Vector3(960,540) + new Vector3(0, 100);
				o.transform.localPosition = (o.GetComponent<CoinAnimation>() as CoinAnimation).position;
				o.transform.localScale = Vector3.one;
				o.transform.localEulerAngles = Vector3.zero;

				if (flag != true)
				{
					o.GetComponent<CoinAnimation>().Start();
				}

			}
		}
	}
}
