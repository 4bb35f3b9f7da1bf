/*
 * Forwards horizontal drags on the background to the carousel controller, using the same 5-unit
 * threshold as the icons.
 */
using UnityEngine;

namespace SOLMEREN.Lobby
{
	public class GameIconAnimBgDrag : MonoBehaviour
	{
		protected virtual void OnDrag(Vector2 delta)
		{
			if (delta.x > 5 && GameIconAnimCtrl.instance != null)
			{
				GameIconAnimCtrl.instance.TurnRight();
			}

			if (delta.x < -5 && GameIconAnimCtrl.instance != null)
			{
				GameIconAnimCtrl.instance.TurnLeft();
			}
		}
	}
}
