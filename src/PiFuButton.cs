using UnityEngine;
using Demo.Common.View;
using Demo.Buyu.View;
using Demo.Buyu.Network;

/// <summary>
/// Button that opens the cannon window on the skin tab.
/// </summary>
public class PiFuButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = OnOpenPanel;
	}

	/// <summary>
	/// 打开换皮肤面板
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnOpenPanel (GameObject go)
	{
		// 检测先新手指引
		if (NewbieGuide.newbieTips ()) {
			return;
		}	
		PaoChange.Show (PaoChange.PaoType.skinPao);
		Pao.GetRolePao ().HidePaoMenu ();
	}
}
