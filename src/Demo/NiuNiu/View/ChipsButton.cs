/*
 * Holds one chip button's bet amount and whether it can currently bet.
 */
using UnityEngine;

namespace Demo.NiuNiu.View
{
    public class ChipsButton : MonoBehaviour
    {
        public bool canBet;
        public long value;

        // Use this for initialization
        void Start()
        {
        }
    }
}
