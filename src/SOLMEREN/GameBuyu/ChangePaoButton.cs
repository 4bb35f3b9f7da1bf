/*
 * Button that opens the cannon change panel through ChangeCannonController and then hides the
 * player's cannon menu. If the newbie guide check returns true, the click does neither.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.ChangeCannon;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using SOLMEREN.Newbie;

namespace SOLMEREN.GameBuyu
{
    public class ChangePaoButton : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnOpenPanel;
        }

        public void OnOpenPanel(GameObject go)
		{
            if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
                return;
			Singleton<ChangeCannonController>.Instance.ShowChangeCannonPanel();
            Cannon.GetRolePao().HidePaoMenu();
        }
    }
}
