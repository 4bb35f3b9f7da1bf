/*
 * Runs the lobby carousel of game icons. It keeps the icon list and the centered index, and on
 * each turn tells every icon to take the center, left or right slot or to hide. The static
 * instance lets icons and drag areas reach it. A 0.3 s lock blocks new turns while the 0.2 s
 * tweens play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Lobby
{
	public class GameIconAnimCtrl : MonoBehaviour
	{
		public List<GameObject> gameList = new List<GameObject>();

		private int indexCur;

		private bool canTurn = true;

		public static GameIconAnimCtrl instance = null;

		public void Start()
		{
			instance = this;

			// Walks backwards so that RemoveAt does not shift entries not yet visited. Only active
			// icons remain, and each gets the click handler.
			for (int remv = this.gameList.Count;remv > 0;remv--)
			{
				if (!this.gameList[remv - 1].activeSelf)
				{
					this.gameList.RemoveAt(remv - 1);
					continue;
				}

				UIEventListener.Get(this.gameList[remv - 1]).onClick += OnClickBtn;
			}

            // The second icon starts centered when the cannon multiple is at least 30 and two or
            // more icons exist. Otherwise the first icon starts centered.
            if (SOLMEREN.UserInfo.UserInfoMoreModel.Instance.UserMoreInfo!=null 
                && SOLMEREN.UserInfo.UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple>=30 
                && gameList.Count>=2)
            {
                Turn(gameList[1]);
            }
            else
            {
                Turn(gameList[0]);
            }
		}

		public void OnClickBtn(GameObject go)
		{
			if (go.GetComponent<GameIconAnim>().CurrentPlace == GameIconAnim.Place.Center)
			{
				return;
			}

			Turn(go);
		}

		/// <summary>
		/// TurnLeft centers the next icon and wraps from last to first. TurnRight centers the
		/// previous icon.
		/// </summary>
		public void TurnLeft()
		{
			int index = indexCur == gameList.Count - 1 ? 0 : indexCur + 1;
			Turn(gameList[index]);
		}

		public void TurnRight()
		{
			int index = indexCur == 0 ? gameList.Count - 1 : indexCur - 1;
			Turn(gameList[index]);
		}

		public void Turn(GameObject go)
		{
			if (canTurn)
			{
				StartCoroutine(waitTurn());
				indexCur = gameList.IndexOf(go);
				// Neighbors wrap around the list. With three icons and index 0 centered, left is 2
				// and right is 1. With two icons, both equal the other icon, and the left branch
				// wins.
				int left = indexCur == 0 ? gameList.Count - 1 : indexCur - 1;
				int right = indexCur == gameList.Count - 1 ? 0 : indexCur + 1;
				
				for (int i = 0; i < gameList.Count; i++)
				{
					if (i == indexCur)
					{
						gameList[i].GetComponent<GameIconAnim>().ShowOnCenter(true);
					}
					else if (i == left)
					{
						// Only the icon leaving the center slides to its side. The others snap
						// there and pop in.
						gameList[i].GetComponent<GameIconAnim>().ShowOnLeft
							(gameList[i].GetComponent<GameIconAnim>().CurrentPlace == GameIconAnim.Place.Center);
					}
					else if (i == right)
					{
						gameList[i].GetComponent<GameIconAnim>().ShowOnRight
							(gameList[i].GetComponent<GameIconAnim>().CurrentPlace == GameIconAnim.Place.Center);
					}
					else
					{
						gameList[i].GetComponent<GameIconAnim>().Hide(false);
					}
				}
			}
		}

		private IEnumerator waitTurn()
		{
			canTurn = false;
			yield return new WaitForSeconds(0.3f);
			canTurn = true;
		}
	}
}
