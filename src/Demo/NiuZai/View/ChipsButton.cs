/*
 * Per-button chip state: the chip amount and whether it can be bet, both written by ChipsPanel.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class ChipsButton : MonoBehaviour
    {
        public bool canBet = false;
        public long value = 0;

        // Use this for initialization
        void Start()
        {
        }
    }
}
