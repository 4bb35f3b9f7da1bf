/*
 * Opens DaJiangSaiPanel when this object is clicked, unless NewbieGuide.newbieTips() returns true.
 * Start also stores the object in the static instance field.
 */
using SOLMEREN.Newbie;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class DaJiangButton : MonoBehaviour
    {
        public static GameObject instance = null;

        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = goTo;
            instance = this.gameObject;
        }

        void goTo(GameObject button)
        {
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            DaJiangSaiPanel.Show();   
        }
    }
}
