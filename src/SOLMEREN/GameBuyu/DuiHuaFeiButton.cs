/*
 * Registers DuiHuaFei as this object's click handler through UIEventListener when the component
 * starts.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class DuiHuaFeiButton : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = DuiHuaFei;
        }

        void DuiHuaFei(GameObject button)
        {

        }
    }
}
