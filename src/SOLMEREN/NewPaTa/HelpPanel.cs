using UnityEngine;
using Msg;
using SOLMEREN.Lib;

namespace SOLMEREN.NewPaTa{
	/// <summary>
	/// Help panel that only closes itself.
	/// </summary>
	public class HelpPanel : BasePanel {

		public GameObject btnClose;

		// Use this for initialization
		void Start () 
		{	
			UIEventListener.Get(btnClose).onClick = OnClose;
		}

		// Update is called once per frame
		void Update () {
		
		}

		void OnClose(GameObject go)
		{
			UIManager.GetInstance.CloseWin (this, true);
		}
	}
}
