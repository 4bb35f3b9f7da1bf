/*
 * Opens a fixed app link through the operating system when the attached object is clicked.
 */
using UnityEngine;

namespace SOLMEREN
{
	namespace GameBuyu
	{
		public class YYGiftButton : MonoBehaviour 
		{
			// Use this for initialization
			void Start () {
				UIEventListener.Get(this.gameObject).onClick = goTo;
			}

			void goTo(GameObject button)
			{
				Application.OpenURL("yy://pd-[sid=12345&subid=67890]");
			}
		}
	}
}
