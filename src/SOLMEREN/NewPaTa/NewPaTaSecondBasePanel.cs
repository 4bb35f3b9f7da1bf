/*
 * Base for second-level NewPaTa panels, with an overridable close handler that does nothing by
 * default.
 */
using SOLMEREN;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
	public class NewPaTaSecondBasePanel : BasePanel
	{
		public virtual void OnClose(GameObject Btn)
		{
		}
	}
}
