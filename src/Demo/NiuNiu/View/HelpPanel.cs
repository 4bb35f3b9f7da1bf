/*
 * Hides the help panel on exit click; onClose ignores its argument, so NiuNiuController can pass
 * null.
 */
using UnityEngine;
using Demo.NiuNiu.Model;
using Demo.Common.View;

namespace Demo.NiuNiu.View
{
    public class HelpPanel : MonoBehaviour
    {
        public GameObject buttonExit;

        void Start()
        {
            UIEventListener.Get(this.buttonExit).onClick = this.onClose;
        }

        public void onClose(GameObject go)
        {
            this.gameObject.SetActive(false);

        }
    }
}
