/*
 * Holds the data for one betting cell. type and color identify the cell, and GetValueByKey pulls
 * its rate from the controller's animalRate. SetFixedInfo writes the background, animal sprite and
 * rate label, so it shows the new rate only after GetValueByKey has run. RefreshInfo writes the
 * given bet amounts into the MyBet and AllBet child labels.
 */
using UnityEngine;
using Demo.ForestBall.Network;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class PerBetObjInfo : MonoBehaviour
			{
				public int type;

				public int color;

				public int rate;
	
				public long myBet;

				public long allBet;

				public void GetValueByKey ()
				{
					// Gives 0 when the type and color pair has not been parsed into animalRate.
					rate = ForestBallController.GetAnimalDataByKey (type, color).rate;
				}

				public void SetFixedInfo ()
				{
					this.gameObject.GetComponent<UISprite> ().spriteName = SetBetSprite (color);
					this.gameObject.transform.Find ("Animal").gameObject.GetComponent<UISprite> ().spriteName = RotateMiddlePanel.SetAnimalSprite (type);
					this.gameObject.transform.Find ("RateImg/Rate").gameObject.GetComponent<UILabel> ().text = rate.ToString ();
				}

				public void RefreshInfo (long my, long all)
				{
					this.gameObject.transform.Find ("MyBet").gameObject.GetComponent<UILabel> ().text = my.ToString ();
					this.gameObject.transform.Find ("AllBet").gameObject.GetComponent<UILabel> ().text = all.ToString ();
				}

				/// <summary>
				/// Only colors 0, 1, 2 and 9 have sprites; any other value returns an empty name.
				/// </summary>
				private string SetBetSprite (int c)
				{
					string sprite = string.Empty;
					switch (c) {
						case 0:
							sprite = "dongwu-hongya";
							break;
						case 1:
							sprite = "dongwu-huangya";
							break;
						case 2:
							sprite = "dongwu-lvya";
							break;
						case 9:
							sprite = "zhuangxianhe";
							break;
					}
					return sprite;
				}
			}
		}
	}
}
