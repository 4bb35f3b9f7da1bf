/*
 * Moves the dragon king along a fixed closed path in a 20 s linear loop and plays its hit
 * animations. The component registers itself as the singleton in Start, so GetOne returns null
 * before then. BaoTa uses Pause and Resume to freeze the path during its effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Buyu.Model;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.LongGong.View{
	public class LongWang : MonoBehaviour {
		static LongWang _instance = null;

		public Animation m_animation;

		/// <summary>
		/// The first and last points match, so each pass ends where the next one starts. Depth
		/// changes between z 1000 and z 2500 along the way.
		/// </summary>
		private List<Vector3> pointList = new List<Vector3>{
			new Vector3(560, 370, 1000),
			new Vector3(1260, 370, 1000),
			new Vector3(1210, 440, 2500),
			new Vector3(840, 440, 2500),
			new Vector3(560, 370, 1000),
		};	
		public static LongWang GetOne(){
			return _instance;
		}

		// Use this for initialization
		void Start () {
			_instance = gameObject.GetComponent<LongWang>();
			move();
		}

		void move(){
			Hashtable tempHash = new Hashtable ();
			tempHash.Add ("path", pointList.ToArray());
			tempHash.Add ("time", 20);
			tempHash.Add ("movetopath", false);
			tempHash.Add ("orienttopath", true);
			tempHash.Add ("isLocal", true);
			tempHash.Add ("easeType", iTween.EaseType.linear);
			tempHash.Add ("onupdate", "itweenupdate");
			tempHash.Add ("looktime", 0.05f);
			tempHash.Add ("lookahead", 0.05f);
			// Disapear simply calls move again, so the path restarts indefinitely.
			tempHash.Add ("oncomplete", "Disapear");
			tempHash.Add ("oncompletetarget", gameObject);
			iTween.MoveTo (gameObject, tempHash);
		}

		void Disapear(){
			move();
		}

		void Update () {
			float fSpeedProportion = 1.0f;//动态缩放

			this.transform.localScale = Vector3.one*fSpeedProportion;
		}

		public Vector3 GetPosition(){
			return transform.localPosition;
		}

		public void Pause(){
			iTween.Pause(gameObject);
		}

		public void Resume(){
			iTween.Resume(gameObject);
		}

		public void PlayAttacked1(){
			SoundCommon.PlayNo("ea");
			playAnimate("attacked");
			GlobalTaskQueue.AddTask (() => {
				playAnimate("normal");
			}, 1);
		}

		public void PlayAttacked2(){
			SoundCommon.PlayNo("ea");
			playAnimate("attacked02");
			// Returns to the normal clip after 1.8 s, compared with 1 s in PlayAttacked1.
			GlobalTaskQueue.AddTask (() => {
				playAnimate("normal");
			}, 1.8f);
		}

		private void playAnimate(string action){
			AnimationClip clip = m_animation.GetClip(action);
			// A missing clip is skipped silently, and the current animation keeps running.
			if (clip != null) {
				m_animation.CrossFade(action);
			}
		}
	}	
}
