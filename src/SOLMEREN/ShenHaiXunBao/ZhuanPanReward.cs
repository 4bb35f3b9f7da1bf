/*
 * Pairs a 32-bit integer index with a 32-bit score.
 */
using System;
using UnityEngine;

namespace SOLMEREN.ShenHaiXunBao
{
    public struct ZhuanPanReward
    {
        public Int32 index;
        public Int32 score;
    }
}
