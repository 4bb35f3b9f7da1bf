/*
 * Hides its own panel when the exit button is clicked; NiuZaiController.showPaiXingPanel shows it
 * again.
 */
using UnityEngine;
namespace Demo.NiuZai.View
{
	public class PaiXingPanel : MonoBehaviour
	{
		public GameObject buttonExit;

		void  Start ()
		{
			UIEventListener.Get(buttonExit).onClick = onClose;			
		}
		void  onClose (GameObject  go)
		{			
			this.gameObject.SetActive (false);			
		}
	}
}
