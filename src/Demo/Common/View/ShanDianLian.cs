/*
 * Draws chain lightning. When effects are on, ShowMulti plays the sound, puts a ShanDianQiu ball
 * at the start point and at each end point, and draws one line per end point. Each line instance
 * sits at the Water node's local origin, gets its two points set directly on its LineRenderer, and
 * is destroyed 2.5 seconds later via GlobalTaskQueue.
 */
using Demo.Lib;
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View
{
	public class ShanDianLian:MonoBehaviour
	{
		public Vector3 StartPoint;
		public Vector3 EndPoint;
		private LineRenderer line;

		public ShanDianLian ()
		{
		}

		private Vector3 Screen2Real(Vector3 v) {
			Transform WaterFather = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			Vector3 cc;
			cc = new Vector3();
			cc.x = v.x-960-170;
			cc.y = v.y-540-70;
			cc.z = v.z;
			return v/540 + WaterFather.position;
		}
		
		/// <summary>
		/// Called by Show after StartPoint and EndPoint are assigned, so the LineRenderer gets its
		/// points at once rather than waiting for a Unity callback.
		/// </summary>
		private void Start1(){
			line = gameObject.GetComponent<LineRenderer>();
			line.SetPosition(0, StartPoint);
			line.SetPosition (1, EndPoint);
			GlobalTaskQueue.AddTask (new GlobalTaskQueue.DelegateTask (lateDestroy), 2.5f);
		}

		private void lateDestroy ()
		{
			Destroy (gameObject);
		}

		public static void Show (Vector3 startPoint, Vector3 endPoint)
		{
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_ShaDianLian));
			GameObject instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			ShanDianLian line = instance.GetComponent<ShanDianLian>();
			line.StartPoint = startPoint;
			line.EndPoint = endPoint;
			line.Start1 ();
		}

		public static void ShowMulti(Vector3 startPoint, Vector3[] endPoints){
			if (! Window_Setting.GetTexiaoSwith ()) {
				
				return;
			}
			SoundCommon.PlayLightingChain ();
			ShanDianQiu.ShowShanDianQiu (startPoint);
			// An empty endPoints array still plays the sound and shows the start ball, but draws
			// no lines.
			foreach (Vector3 endPoint in endPoints) {
				Show (startPoint, endPoint);
				ShanDianQiu.ShowShanDianQiu (endPoint);
			}
		}

	}
}
