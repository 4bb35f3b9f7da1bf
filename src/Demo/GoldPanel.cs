/*
 * Spawns coin sprites that fly to a target point and destroys them on arrival. createSomeGold
 * turns a gold amount into a coin count. createCM instantiates each coin, records it in goldList
 * and moves it with iTween, naming GoldDestroy as the completion callback. Clear removes whatever
 * goldList still holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class GoldPanel : MonoBehaviour
			{
				public GameObject goldPrefab;	
				/// <summary>
				/// GoldDestroy does not remove entries, so this list is emptied only by Clear.
				/// </summary>
				private List<GameObject> goldList = new List<GameObject> ();
		
				/**
		 * @param startPos:起点1中心2边界
		 * @endPos:终点坐标
		 * @num:金币数目
		 * create Gold 
		 */
				public void createSomeGold (int startPos, Vector3 endPos, long num)
				{
					// Zero or negative amounts spawn nothing. Each tier adds one coin, e.g. 75,000
					// falls under 100,000 and gives 3 coins, and 10,000,000 or more gives 8.
					if (num <= 0) {
						return;
					}
					if (num < 10000) {
						createGold (startPos, endPos);
					} else if (num < 50000) {
						for (int i = 0; i < 2; ++i) {
							createGold (startPos, endPos);
						}
					} else if (num < 100000) {
						for (int i = 0; i < 3; ++i) {
							createGold (startPos, endPos);
						}
					} else if (num < 500000) {
						for (int i = 0; i < 4; ++i) {
							createGold (startPos, endPos);
						}
					} else if (num < 1000000) {
						for (int i = 0; i < 5; ++i) {
							createGold (startPos, endPos);
						}
					} else if (num < 5000000) {
						for (int i = 0; i < 6; ++i) {
							createGold (startPos, endPos);
						}
					} else if (num < 10000000) {
						for (int i = 0; i < 7; ++i) {
							createGold (startPos, endPos);
						}
					} else {
						for (int i = 0; i < 8; ++i) {
							createGold (startPos, endPos);
						}
					}
				}

				private void createCM (int sPos, Vector3 endPos, string spriteName)
				{
					Vector3 startPos; 
					float delaytime = 0.000f;
					float speedTime = 0.3f;
					// sPos 1 starts every coin at the same point with no delay. Any other value
					// starts at (-630, 496) with a random 0 to 0.3 s delay, so the coins set off
					// staggered.
					if (sPos == 1) {
						startPos = new Vector3 (-810, -490);

	
					} else {
						startPos = new Vector3 (-630, 496);
						delaytime = Random.Range (0.0f, 0.3f);
					}
			
				
					// The target is truncated to whole units before it goes to iTween.
					int x = (int)endPos.x;
					int y = (int)endPos.y;
			

					GameObject cm = (GameObject)Instantiate (goldPrefab);
			
					cm.transform.parent = this.transform;
					cm.transform.localPosition = startPos;
					cm.transform.localScale = Vector3.one;
					cm.GetComponent<UISprite> ().spriteName = spriteName;
					cm.SetActive (true);
			
					goldList.Add (cm);
			
					Hashtable ht = new Hashtable ();
					ht.Add ("x", x);
					ht.Add ("y", y);
					ht.Add ("time", speedTime);
					ht.Add ("isLocal", true);
					ht.Add ("delay", delaytime);
					ht.Add ("movetopath", false);
					ht.Add ("easeType", iTween.EaseType.linear);
					// After the 0.3 s move plus delay, iTween calls GoldDestroy on this panel,
					// passing the coin as the parameter.
					ht.Add ("oncomplete", "GoldDestroy");
					ht.Add ("oncompletetarget", this.gameObject);
					ht.Add ("oncompleteparams", cm);
					iTween.MoveTo (cm, ht);

					Model.SoundForestBall.PlayAddGold ();
			
			
				}

				void createGold (int sPos, Vector3 endPos)
				{

						createCM (sPos, endPos, "jinbi");

				}

				/**
		 * @description:destroy Gold
		 */
				void GoldDestroy (GameObject gameObject)
				{
					Destroy (gameObject);
				}


				/// <summary>
				/// The controller calls this when the wheel starts spinning, removing coins from
				/// the previous round.
				/// </summary>
				public void Clear ()
				{
					for (int i = 0; i < goldList.Count; i++) {
						Destroy (goldList [i]);
					}
					goldList.Clear ();
				}
			}
		}
	}
}
