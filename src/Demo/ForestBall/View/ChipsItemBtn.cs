/*
 * Holds one chip button's bet value and whether ChipsPanel currently allows it.
 */
using DG.Tweening;
using UnityEngine;
using Demo.Lib;


namespace Demo.ForestBall.View
{
    public class ChipsItemBtn : MonoBehaviour
    {
        public bool canBet;
        public long value;
    }
}
