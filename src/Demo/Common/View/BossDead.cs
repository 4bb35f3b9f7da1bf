/*
 * Spawns a boss death effect at the point's x and y under the Water node, choosing one of three
 * prefabs. PlayFx plays the boom sound and queues the effect's own destruction through
 * GlobalTaskQueue after DeadTime seconds, 5 by default.
 */
using Demo.Lib;
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Model;

namespace Demo.Common.View
{
	public class BossDead:MonoBehaviour
	{
		public int type = 2;

		float DeadTime = 5f;

		private static List<GameObject>  bossDeadList = new List<GameObject>();

		public BossDead ()
		{
		}

		private void closeAll()
		{
			Destroy (gameObject);
		}

		private void PlayFx(){
			SoundCommon.PlayBoom ();
			GlobalTaskQueue.AddTask (new GlobalTaskQueue.DelegateTask (closeAll), DeadTime);

		}

		public static void ClearAll()
		{
			bossDeadList.Clear ();
		}
		
		public static void Show (Vector3 pos, int type = 1, bool isSelf = true)
		{
			ResKey deadRes = ResKey.Buyu_FX_BossDead1;
			// Variant 3 wins when type is 3 or either special mode is playing, even if type is 2.
			// Otherwise type 2 picks variant 2 and any other type keeps variant 1.
			if (type == 3 || Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing()) {
				deadRes = ResKey.Buyu_FX_BossDead3;
			}else if (type == 2) {
				deadRes = ResKey.Buyu_FX_BossDead2;
			}
			GameObject temp = (GameObject) (ResManager.getOne ().Load (deadRes));
			GameObject BossDead = null;
			// If the Water node lookup returns null, no instance is created.
			if(GOManager.getOne().Get("3DGameObject/Water") == null){
				return;
			}
			BossDead = GameObject.Instantiate (temp) as GameObject;
			BossDead.transform.parent = GOManager.getOne ().Get ("3DGameObject/Water").transform;
			BossDead.transform.localScale = Vector3.one;
			BossDead.transform.localEulerAngles = Vector3.zero;
			BossDead.transform.localPosition = new Vector3 (pos.x, pos.y, 0);
			BossDead.GetComponent<BossDead> ().PlayFx ();
			
		}
	}
}
