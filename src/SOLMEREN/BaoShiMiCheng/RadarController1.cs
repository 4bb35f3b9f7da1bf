/*
 * Also groups neighboring gems of the same color into clusters of at least GroupKillNum, but
 * floods directly over PlayingGewList from every cell. For each start cell, StartSearch resets the
 * per-search lists and RadarSearch gathers the connected same-color cells into curList. Those
 * cells then go into uncalc, so later start cells inside them add nothing.
 */
using System.Collections.Generic;
using Msg;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class RadarController1 : Singleton<RadarController1>
    {
        private List<List<BaoShiPos>> result = new List<List<BaoShiPos>>();
        private List<BaoShiPos> uncalc = new List<BaoShiPos>();
        private List<BaoShiPos> curList = new List<BaoShiPos>();
        //一旦检查KillNum个满足条件就加入结果集
        private int GroupKillNum = 4;

        /// <summary>
        /// Cells visited in the current flood, including neighbors of another color, so no cell is
        /// tested twice in one flood.
        /// </summary>
        private List<BaoShiPos> calcing = new List<BaoShiPos>();

        public List<List<BaoShiPos>> StartSearch()
        {
            result.Clear();
            uncalc.Clear();

            List<List<BaoShiPos>> gewList = Singleton<BaoShiMiChengModel>.Instance.PlayingGewList;
            for (int i = 0; i < gewList.Count; i++)
            {
                for (int j = 0; j < gewList[i].Count; j++)
                {
                    calcing.Clear();
                    curList.Clear();
                    int curColor = GetColor(i, j);
                    RadarSearch(i, j, curColor);
                    for (int k = 0; k < curList.Count; k++)
                    {
                        uncalc.Add(curList[k]);
                    }
                    // Groups smaller than GroupKillNum are dropped but stay in uncalc.
                    if (curList.Count >= GroupKillNum)
                    {
                        // Copied because curList is cleared for the next start cell.
                        result.Add(new List<BaoShiPos>(curList));
                    }
                }
            }
            return result;
        }

        private void RadarSearch(int i, int j, int c)
        {
            if(i < 0 || j < 0 || 
               Singleton<BaoShiMiChengModel>.Instance.PlayingGewList.Count <= i || 
               Singleton<BaoShiMiChengModel>.Instance.PlayingGewList[i].Count <= j)
            {
                return;
            }
            
            BaoShiPos gameObject = Singleton<BaoShiMiChengModel>.Instance.PlayingGewList[i][j];
            // A cell already in a finished group, or already visited in this flood, stops the
            // recursion.
            if (uncalc.IndexOf(gameObject) == -1 && calcing.IndexOf(gameObject) == -1)
            {
                calcing.Add(gameObject);
                if (c == GetColor(i, j))
                {
                    curList.Add(gameObject);
                    RadarSearch(i, j + 1, c);
                    RadarSearch(i, j - 1, c);
                    RadarSearch(i - 1, j, c);
                    RadarSearch(i + 1, j, c);
                }
            }
        }

        private int GetColor(int i, int j)
        {
            // Cells with no GewRowList entry read as color 0 and group with one another like any
            // other color.
            int c = 0;
            if (Singleton<BaoShiMiChengModel>.Instance.GewRowList.ContainsKey(Singleton<BaoShiMiChengModel>.Instance.PlayingGewList[i][j]))
            {
                c = Singleton<BaoShiMiChengModel>.Instance.GewRowList[Singleton<BaoShiMiChengModel>.Instance.PlayingGewList[i][j]];
            }

            return c;
        }
    }
}
