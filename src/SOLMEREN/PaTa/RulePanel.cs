/*
 * Hides its own GameObject when ButtonGet is clicked. The handler is bound once in Start.
 */
using UnityEngine;

namespace SOLMEREN.PaTa
{
    public class RulePanel : MonoBehaviour
    {
        public GameObject ButtonGet;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(ButtonGet).onClick = onClick;
        }

        void onClick(GameObject go)
        {
            this.gameObject.SetActive(false);
        }
    }
}
