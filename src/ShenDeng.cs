/*
 * Animates a lamp effect flying from a player's seat to a fish, then reveals the fish. Show hides
 * the fish, picks a start point from FishBase.lastCallFishUserId, instantiates the effect, and
 * gives it the fish and its local position before Start runs. Start tweens x and y to that point
 * over 1 s. On completion, destroy reactivates the fish and hides the effect, and 0.5 s later aaa
 * activates the fish's inner object and destroys the effect.
 */
using UnityEngine;
using System.Collections;

public class ShenDeng : MonoBehaviour
{

	private Vector3 startPos;
	private Vector3 endPos;
	private GameObject fishObj;
	// Use this for initialization
	void Start ()
	{
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("x", endPos.x);		
		hashTable.Add ("y", endPos.y);
		hashTable.Add ("isLocal", true);	
		hashTable.Add ("easetype", iTween.EaseType.easeOutCubic);
		hashTable.Add ("time", 1);
		// iTween calls this method by name on oncompletetarget, so renaming destroy breaks the
		// chain.
		hashTable.Add ("oncomplete", "destroy");
		hashTable.Add ("oncompletetarget", this.gameObject);
		iTween.MoveTo (this.gameObject, hashTable);
	}
	void destroy ()
	{
		fishObj.SetActive (true);
		Demo.Lib.GlobalTaskQueue.AddTask (aaa, 0.5f);
		this.gameObject.SetActive (false);
	}
	void aaa ()
	{
		fishObj.GetComponent<Demo.Buyu.View.FishBase> ().GetFishObj ().SetActive (true);
		Destroy (this.gameObject);
	}
	/// <summary>
	/// Holds only the most recent effect; each Show overwrites it.
	/// </summary>
	static GameObject instance = null;

	public static void Show (GameObject fish)
	{
		var fromId = Demo.Buyu.View.FishBase.lastCallFishUserId;

		fish.SetActive (false);
		Vector3 pos; 
		pos = new Vector3 ();
		// The local player always starts from (715, 72). Another player starts from their cannon's
		// pit coordinates if Director has a pit for them; otherwise the start is the zero vector.
		if (fromId == Demo.Common.Model.UserInfo.Role.Id) {
			pos = new Vector3 (715f, 72f);
		} else {
			if (Demo.Buyu.Controller.Director.GotUserPit (fromId) != null) {
				var pao = Demo.Buyu.View.Pao.GetUserPao (fromId);
				pos = new Vector3 (pao.PitX, pao.PitY);
			}
		}
		var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_FX_ShenDeng, string.Empty) as GameObject;	
		instance = GameObject.Instantiate (fishGo) as GameObject;
		instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;

		instance.transform.localPosition = pos;
		instance.transform.localScale = Vector3.one;
		instance.transform.localEulerAngles = Vector3.zero;
		
		instance.GetComponent<ShenDeng> ().endPos = fish.transform.localPosition;
		instance.GetComponent<ShenDeng> ().fishObj = fish;
		
		Demo.Common.Model.SoundCommon.PlayCallFishOut ();
	}
}
