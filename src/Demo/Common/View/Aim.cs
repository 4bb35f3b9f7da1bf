/*
 * Keeps one aim marker per user under the Water node. One Show overload targets a fish id, and
 * Update then moves the marker to that fish every frame. The other overload pins the marker to a
 * fixed pos. Update treats a zero pos as "follow the fish". It hides the marker once the fish is
 * gone or the owner has left UserData.UserMap.
 */
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using System.Collections.Generic;

namespace Demo.Common.View
{
	public class Aim:MonoBehaviour
	{
		/// <summary>
		/// Maps a user id to that user's marker. Show reuses the marker across calls, and HideAim
		/// destroys it and removes the entry.
		/// </summary>
		private static Dictionary<uint,GameObject> instances = new Dictionary<uint,GameObject>();

		public ParticleSystem[] partis;

		public int targetId;

		private uint ownerId;
		public Vector3 pos = new Vector3();

		/// <summary>
		/// Creates the marker only on the first call for this user. Each call resets its parent,
		/// rotation and scale, sets the target and clears pos so Update follows the fish.
		/// </summary>
		public static void Show (int fishId, uint userId)
		{
			GameObject aim = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_Aim));
			if (!instances.ContainsKey (userId)) {
				instances [userId] = GameObject.Instantiate (aim) as GameObject;
			}

			instances [userId].transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instances [userId].transform.localEulerAngles = Vector3.zero;
			instances [userId].transform.localScale = Vector3.one;
			instances [userId].GetComponent<Aim> ().targetId = fishId;
			instances [userId].GetComponent<Aim> ().pos = Vector3.zero;

			instances [userId].GetComponent<Aim> ().ownerId = userId;

			// Only the local player's marker gets the zoom-in from 10x, the fade-in and the
			// looping spin.
			if (userId == UserInfo.Role.Id) {
				TweenUtil.TweenScale (instances [userId], Vector3.one * 10, Vector3.one, 0.5f, 0.0f, UITweener.Style.Once, UITweener.Method.EaseOut);
				TweenUtil.TweenAlpha (instances [userId], 0, 1.0f, 0.5f, 0.0f, UITweener.Style.Once, UITweener.Method.Linear);
				TweenUtil.TweenRotation (instances [userId].transform.Find ("Sprite").gameObject, 0, 360, 2.0f, 0.5f, UITweener.Style.Loop, UITweener.Method.Linear);
			}

		}

		public static void HideAim (uint userId, bool isEnd = false)
		{
			if (instances.ContainsKey (userId)) {
				Destroy (instances [userId]);
				instances.Remove (userId);
			}
		}

		private void Update ()
		{
			// A zero pos selects fish tracking, so a fixed-point Show at exactly the origin also
			// tracks targetId.
			if (pos.x == 0 && pos.y == 0 && pos.z == 0) {
				FishBase fish = FishBase.GetOne (targetId);
				if (fish == null || !Demo.Buyu.Model.UserData.UserMap.ContainsKey (ownerId)) {
					HideAim (ownerId);
					return;
				}
				Vector3 fishPos = FishBase.GetOne (targetId).GetFishPos ();
				transform.localPosition = new Vector3 (fishPos.x, fishPos.y, 0.0f);
			} else {
				transform.localPosition = pos;
			}
		}

		/// <summary>
		/// Pins the marker at pos without setting targetId or tweens, so targetId keeps the value
		/// from any earlier fish Show.
		/// </summary>
		public static void Show (Vector3 pos, uint userId)
		{
			GameObject aim = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_Aim));
			if (!instances.ContainsKey (userId)) {
				instances [userId] = GameObject.Instantiate (aim) as GameObject;
			}

			instances [userId].transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instances [userId].transform.localEulerAngles = Vector3.zero;
			instances [userId].transform.localScale = Vector3.one;
			instances [userId].GetComponent<Aim> ().pos = pos;

			instances [userId].GetComponent<Aim> ().ownerId = userId;

		}
	}
}
