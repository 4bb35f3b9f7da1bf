/*
 * Closes the failure window when the end button is clicked, then sends the leave-table request.
 */
using UnityEngine;
using SOLMEREN.Common.View;

namespace SOLMEREN.DaoDanDuoBao
{
    public class DuoBaoFailPanel : BasePanel
    {
        public GameObject btnEnd;

        void Start()
        {
            UIEventListener.Get(btnEnd).onClick = OnEndGame;
        }

        private void OnEndGame(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
            Singleton<DaoDanDuoBaoNet>.Instance.SendLeaveTabel();
        }
    }
}
