/*
 * Whenever this object is enabled or disabled, it asks a UIGrid on its parent, if there is one, to
 * re-lay out its children.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class GSAI : MonoBehaviour
	{
		private void OnEnable()
		{
			if (base.transform.parent.GetComponent<UIGrid>())
			{
				base.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			}
		}

		private void OnDisable()
		{
			if (base.transform.parent.GetComponent<UIGrid>())
			{
				base.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			}
		}
	}
}
