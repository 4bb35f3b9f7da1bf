/*
 * Closes the help panel by deactivating it when its exit button is clicked.
 */
using UnityEngine;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class HelpPanel : MonoBehaviour
			{
				public GameObject buttonExit;

				void Start ()
				{
					UIEventListener.Get (buttonExit).onClick = onClose;
				}

				void onClose (GameObject go)
				{
					this.gameObject.SetActive (false);
				}
			}
		}
	}
}
