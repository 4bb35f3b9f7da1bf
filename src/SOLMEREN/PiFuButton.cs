/*
 * Button whose click only hides the player's cannon menu through Cannon.GetRolePao.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;

namespace SOLMEREN
{
    public class PiFuButton : MonoBehaviour
    {
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnOpenPanel;
        }

        private void OnOpenPanel(GameObject go)
        {
            Cannon.GetRolePao().HidePaoMenu();
        }
    }
}
