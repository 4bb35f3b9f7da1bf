/*
 * Plays a falling-coin effect. Show instantiates the prefab under a fixed UI path, stores num on
 * it and queues coin sounds. Start, which Unity calls before the object's first frame, hides the
 * template jinbiGO, starts num DropCoin coroutines 0.05 s apart and schedules the whole object's
 * destruction. Each coin clones the template, follows a random spline for 1.5 s and then destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Forge{
    public class LuoJinbi : MonoBehaviour
	{
        public GameObject jinbiGO;
		private int num = 0;

		void Start()
		{
			jinbiGO.SetActive(false);

            // Example: num = 20 starts the last coin at 0.95 s, so it lands at 2.45 s, before the
            // destruction at 3.0 s.
            float destTime = num * 0.05f + 2;
            for (int i = 0; i < num; i++){
				StartCoroutine (DropCoin (i*0.05f));
			}
			GlobalTaskQueue.AddTask(destroySelf,destTime);
		}

        public static void Show(int num,Vector3 pos)
		{
			GameObject m_jinbi = ResManager.Load(ResPrefabEnum.LuoJinBi);

			GameObject jinbiGO = GameObject.Instantiate (m_jinbi) as GameObject;

            jinbiGO.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
			jinbiGO.transform.localPosition = pos;
			jinbiGO.transform.localEulerAngles = Vector3.zero;
			jinbiGO.transform.localScale = Vector3.one;
			jinbiGO.GetComponent<LuoJinbi> ().num = num;
            // One sound plays per 2.5 coins, spaced 0.15 s apart: num = 5 runs i = 0 and 1, giving
            // two sounds.
            for (int i = 0; i < num/2.5f;i++){
				SoundCommon.PlayItemDropSound(SoundCommon.ItemDropSound.Coin, i * 0.15f);
			}
		}

		private void destroySelf(){
			Destroy (gameObject);
		}

        IEnumerator DropCoin(float delay){
			yield return new WaitForSeconds(delay);
			GameObject jinbi = GameObject.Instantiate (jinbiGO) as GameObject;
			jinbi.SetActive (true);
			jinbi.transform.parent = transform;
			jinbi.transform.localEulerAngles = Vector3.zero;
			jinbi.transform.localPosition = new Vector3 (0, 0);
			jinbi.transform.localScale = Vector3.one;
			jinbi.GetComponent<PlaySequenceFrame> ().startOffset = Random.Range (0, 9);
			
			// The path rises to a random peak at y 180–219, moves to a random side point (x −80 to
			// 79, y 30 to 79) listed three times, and falls to y −300.
			int offsetX = Random.Range (-80, 80);
			int offsetY = Random.Range (30, 80);
			int maxY = Random.Range (180, 220);
			var pointList = new List<Vector3>(){
				new Vector3(0,0),
				new Vector3(0,60),
				new Vector3(offsetX/2,maxY),
				new Vector3(offsetX,offsetY),
				new Vector3(offsetX,offsetY),
				new Vector3(offsetX,offsetY),
				new Vector3(offsetX/2,0),
				new Vector3(0,-300)
			};
			var pdes = LeanTween.moveSplineLocal(jinbi,pointList.ToArray(), 1.5f)
				.setEase(LeanTweenType.linear).setOnComplete(jinbiFinish,jinbi);
		}

		/// <summary>
		/// The coin passed to setOnComplete comes back here and is destroyed when its spline ends.
		/// </summary>
		void jinbiFinish<T>(T go){
			Destroy (go as GameObject);
		}
	}
}
