/*
 * When the pointer leaves and a tip is held, cancels that tip and drops the reference so the tip
 * is not cancelled twice.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Tip;
using GalveDor;



namespace SOLMEREN.GameBuyu
{
    public class HoverTips : MonoBehaviour
    {
        public Vector3 position;
        public string content;
        TipsWidget tips;
        public bool showArrow = true;

        void OnHover(bool isOver)//tips的提示功能被移除
        {
            if (!isOver && tips != null)
            {
                tips.OnCancel(null);
                tips = null;
            }
        }
    }
}
