/*
 * Plays a burst of falling coins. Show instantiates the effect under the water node, sets the coin
 * count and queues coin sounds. Start then spawns that many copies of a hidden coin template, 0.05
 * s apart. Each coin follows a random spline for 1.5 s and is destroyed at the end. The whole
 * effect is removed 2 s after the last spawn time.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.GameBuyu{
    public class LuoJinbi : MonoBehaviour {
        
        public GameObject jinbiGO;
        public int num;
        
        // Use this for initialization
        void Start () {
            jinbiGO.SetActive(false);

            // For example, with 20 coins the last spawn is at 0.95 s and lands by 2.45 s, and the
            // effect is destroyed at 3.0 s.
            float destoryTime = num * 0.05f + 2.0f;
            
            for(int i = 0; i<num ; i++ ){
				StartCoroutine(SpawnCoin(i*0.05f));
            }

            GlobalTaskQueue.AddTask(destroySelf,destoryTime);
                        
        }
        public static void Show(int num , Vector3 pos){
            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_LuoJinBi, string.Empty) as GameObject;
            GameObject luojinbi = GameObject.Instantiate (prefab) as GameObject;
            luojinbi.transform.parent = GOManager.getOne().Get ("UI Root/Resolution/3DGameObject/Water") .transform;
            
            luojinbi.transform.localPosition = pos;
            luojinbi.transform.localEulerAngles = Vector3.zero;
            luojinbi.transform.localScale = Vector3.one;
            
            // num is set after Instantiate but before Start runs, so Start sees the count.
            luojinbi.GetComponent<LuoJinbi>().num = num;

            // About one sound plays per 2.5 coins, 0.15 s apart. For example, 10 coins run i from
            // 0 to 3, giving four sounds.
            for(int i = 0; i<(num/2.5f) ; i++ ){
                SoundCommon.PlayCoin0(i*0.15f);
            }
        }

        void destroySelf()
        {
            Destroy(gameObject);
        }
        
        System.Collections.IEnumerator SpawnCoin(float delay)
        {
			yield return new WaitForSeconds (delay);

			GameObject jinbi = GameObject.Instantiate (jinbiGO) as GameObject;

			jinbi.SetActive (true);
			jinbi.transform.parent = transform;

			jinbi.transform.localEulerAngles = Vector3.zero;
			jinbi.transform.localPosition = new Vector3 (0 , 0 );
			jinbi.transform.localScale = Vector3.one;

			// The random start frame, 0 to 8, keeps the coins from spinning in step.
			jinbi.GetComponent<PlaySequenceFrameOld> ().startOffset = UnityEngine.Random.Range (0 , 9);

			int offsetX = UnityEngine.Random.Range (-80 , 80);
			int offsetY = UnityEngine.Random.Range (30 , 80);
			int maxY    = UnityEngine.Random.Range (180 ,220 );
			// x drifts by -80 to 79 and returns toward 0. The peak is 180 to 219, and the path
			// ends at y -300.
			System.Collections.Generic.List<Vector3> pointList = new System.Collections.Generic.List<Vector3> () {
				new Vector3(  0  ,            0 ) ,
				new Vector3(  0  ,            60 ) ,
				new Vector3(  offsetX/2 ,            maxY ) , 
				new Vector3(  offsetX  ,            offsetY ) ,
				new Vector3(  offsetX  ,            offsetY ) ,
				new Vector3(  offsetX  ,            offsetY ) , 
				new Vector3(  offsetX/2  ,            0 ) ,
				new Vector3(  0 ,            -300 )
			};
			LTDescr pdes = LeanTween.moveSplineLocal (jinbi , pointList.ToArray() , 1.5f ).setEase(LeanTweenType.linear).setOnComplete (jinbiFinish<object>, jinbi);
        }

        /// <summary>
        /// Generic to match setOnComplete's parameter overload. The coin passed in is destroyed.
        /// </summary>
        void jinbiFinish<T> (T go)
        {
            GameObject.Destroy(go as GameObject);
        }
    }
}
