/*
 * Keeps the most recent round results, newest first and at most eight. Each change rebuilds the
 * grid by cloning the template item once per record.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.ForestBall.Network;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class RecordPanel : MonoBehaviour
			{
				public List<GameResultLog> lstRecord = new List<GameResultLog> ();

				public GameObject item;

				private List<GameObject> lstObj = new List<GameObject> ();

				public void SetData (List<GameResultLog> lstTmp)
				{
					// Stores the caller's list itself, so AddOneRecord later inserts into and
					// trims that same list.
					lstRecord = lstTmp;
				}

				public void StartShowRecord ()
				{
					//first clear old record item
					for (int i = 0; i < lstObj.Count; i++) {	
						Destroy (lstObj [i]);
					}
					lstObj.Clear ();
					for (int i = 0; i < lstRecord.Count; i++) {
						GameObject record = (GameObject)Instantiate (item);

						// Clones share the template's parent so the UIGrid on that parent lays
						// them out.
						record.transform.parent = item.transform.parent;
						record.transform.localScale = Vector3.one;
						record.transform.localEulerAngles = Vector3.zero;
						record.SetActive (true);
						record.GetComponent<UISprite> ().spriteName = ResultPanel.SetAnimalBg (lstRecord [i].colorType);
						record.transform.Find ("AnimalSprite").GetComponent<UISprite> ().spriteName = RotateMiddlePanel.SetAnimalSprite (lstRecord [i].animalType);
						record.transform.Find ("ZXHSprite").GetComponent<UISprite> ().spriteName = ZXHObjInfo.SetZXHName (lstRecord [i].ZXHType);
						lstObj.Add (record);
					}
					// The template is hidden after cloning, which is why each clone is activated
					// explicitly above.
					item.SetActive (false);
					item.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
				}

				public void AddOneRecord (List<GameResult> normal, GameResult zxh)
				{
					GameResultLog newResult = new GameResultLog ();
					// Three results log colorType 3 with the first animal, four log animalType 4
					// with the first color, and any other count logs the first result unchanged.
					// normal must be non-empty, as ShowResultPanel's guard ensures.
					if (normal.Count == 3) {
						newResult.colorType = 3;
						newResult.animalType = normal [0].animalType;
	
					} else if (normal.Count == 4) {
						newResult.colorType = normal [0].colorType;
						newResult.animalType = 4;
	
					} else {
						newResult.colorType = normal [0].colorType;
						newResult.animalType = normal [0].animalType;
	
					}
					newResult.ZXHType = zxh.animalType;
				
					lstRecord.Insert (0, newResult);
					// Inserting at the front and dropping the last entry keeps the eight newest
					// records.
					if (lstRecord.Count > 8) {
						lstRecord.RemoveAt (lstRecord.Count - 1);
					}
					StartShowRecord ();
				}

				public void onClose (GameObject go)
				{
					this.gameObject.SetActive (false);
				}
			}
		}
	}
}
