/*
 * Finds same-colored clusters of gems on the playing grid and returns each cluster of at least
 * four as a list of row/column positions. StartSearch clears every working list, sorts each
 * colored cell into a bucket by color through Classify, then RadarSearch floods each bucket with
 * ItemRadar and GetAllNeighbor. mTemporaryStorage holds the cluster being built and mianJian holds
 * every cell already placed in some cluster, so a cell is grouped at most once per search.
 */
using System.Collections.Generic;
using Msg;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class RadarController : Singleton<RadarController>
    {
        /// <summary>
        /// Clusters found by the current search; StartSearch returns this same list object, so the
        /// next call clears what the caller received.
        /// </summary>
        private List<List<BaoShiPos>> resultStorage = new List<List<BaoShiPos>>();
        /// <summary>
        /// Maps a color value, read from the model's GewRowList, to the cells of that color.
        /// </summary>
        private Dictionary<int, List<BaoShiPosStruct>> colourStorage = new Dictionary<int, List<BaoShiPosStruct>>();
        private List<BaoShiPosStruct> mTemporaryStorage = new List<BaoShiPosStruct>();
        private List<BaoShiPosStruct> mianJian = new List<BaoShiPosStruct>();
        /// <summary>
        /// Minimum cluster size that is reported.
        /// </summary>
        private int standard = 4;

        public List<List<BaoShiPos>> StartSearch()
        {
            colourStorage.Clear();
            resultStorage.Clear();
            mTemporaryStorage.Clear();
            mianJian.Clear();
            List<List<BaoShiPos>> playingGewList = Singleton<BaoShiMiChengModel>.Instance.PlayingGewList;
            for (int i = 0; i < playingGewList.Count; i++)
            {
                for (int j = 0; j < playingGewList[i].Count; j++)
                {
                    Classify(playingGewList[i][j], i, j);
                }
            }

            RadarSearch();
            return resultStorage;
        }

        private void Classify(BaoShiPos go, int i, int j)
        {
            // Cells with no entry in GewRowList are not put in any bucket, so they never join a
            // cluster.
            if (Singleton<BaoShiMiChengModel>.Instance.GewRowList.ContainsKey(go))
            {
                BaoShiPosStruct data = new BaoShiPosStruct();
                int color = Singleton<BaoShiMiChengModel>.Instance.GewRowList[go];
                // i and j are indexes into PlayingGewList and are used for adjacency; Row and
                // Column are copied for the result.
                data.j = j;
                data.i = i;
                data.Row = go.Row;
                data.Column = go.Column;
                if (colourStorage.ContainsKey(color))
                {
                    colourStorage[color].Add(data);
                }
                else
                {
                    List<BaoShiPosStruct> temp = new List<BaoShiPosStruct>();
                    temp.Add(data);
                    colourStorage.Add(color, temp);
                }
            }
        }

        public void RadarSearch()
        {
            foreach (var item in colourStorage)
            {
                ItemRadar(item.Value);
            }
        }

        private void ItemRadar(List<BaoShiPosStruct> list)
        {
            if (list.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                // Skips cells already in the cluster being built or already assigned to an earlier
                // one.
                if (mTemporaryStorage.IndexOf(list[i]) == -1)
                {
                    if (mianJian.IndexOf(list[i]) == -1)
                    {
                        mTemporaryStorage.Add(list[i]);
                        GetAllNeighbor(list, list[i]);
                        // With standard 4, a 2x2 block starting at (0,0) collects (0,1), (1,0) and
                        // (1,1) through recursion, reaches 4 and is reported; a lone pair is not.
                        if (mTemporaryStorage.Count >= standard)
                        {
                            List<BaoShiPos> storage = new List<BaoShiPos>();
                            for (int j = 0; j < mTemporaryStorage.Count; j++)
                            {
                                mianJian.Add(mTemporaryStorage[j]);
                                BaoShiPos data = new BaoShiPos();
                                data.Row = mTemporaryStorage[j].Row;
                                data.Column = mTemporaryStorage[j].Column;
                                storage.Add(data);
                            }

                            mTemporaryStorage.Clear();
                            resultStorage.Add(storage);
                        }
                        else
                        {
                            // Small clusters are still marked in mianJian, so their cells are not
                            // flooded again from a later member.
                            for (int j = 0; j < mTemporaryStorage.Count; j++)
                            {
                                mianJian.Add(mTemporaryStorage[j]);
                            }

                            mTemporaryStorage.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first flood: each neighbor above, left, below and right that is in the same color
        /// list and not yet in mTemporaryStorage is added, then explored recursively.
        /// </summary>
        private void GetAllNeighbor(List<BaoShiPosStruct> list, BaoShiPosStruct data)
        {
            BaoShiPos mRowColumnNum = Singleton<BaoShiMiChengModel>.Instance.GetPlayingRowColumnNum();
            int i = data.i;
            int j = data.j;

            if (mianJian.IndexOf(data) == -1)
            {
                if (i - 1 >= 0)
                {
                    BaoShiPosStruct temp = GetData(i - 1, j, list);
                    if (temp.i != 1000000 && mTemporaryStorage.IndexOf(temp) == -1)
                    {
                        mTemporaryStorage.Add(temp);
                        GetAllNeighbor(list, temp);
                    }
                }

                if (j - 1 >= 0)
                {
                    BaoShiPosStruct temp = GetData(i, j - 1, list);
                    if (temp.i != 1000000 && mTemporaryStorage.IndexOf(temp) == -1)
                    {
                        mTemporaryStorage.Add(temp);
                        GetAllNeighbor(list, temp);
                    }
                }

                // The outer index i is bounded by the model's Column count and the inner index j
                // by its Row count.
                if (i + 1 <= mRowColumnNum.Column - 1)
                {
                    BaoShiPosStruct temp = GetData(i + 1, j, list);
                    if (temp.i != 1000000 && mTemporaryStorage.IndexOf(temp) == -1)
                    {
                        mTemporaryStorage.Add(temp);
                        GetAllNeighbor(list, temp);
                    }
                }

                if (j + 1 <= mRowColumnNum.Row - 1)
                {
                    BaoShiPosStruct temp = GetData(i, j + 1, list);
                    if (temp.i != 1000000 && mTemporaryStorage.IndexOf(temp) == -1)
                    {
                        mTemporaryStorage.Add(temp);
                        GetAllNeighbor(list, temp);
                    }
                }
            }
        }

        /// <summary>
        /// Searches one color list linearly by grid index and returns a struct with i = 1000000
        /// when no cell of this color sits at (i, j); callers treat that value as not found.
        /// </summary>
        private BaoShiPosStruct GetData(int i, int j, List<BaoShiPosStruct> list)
        {
            BaoShiPosStruct temp = new BaoShiPosStruct();
            temp.i = 1000000;
            for (int k = 0; k < list.Count; k++)
            {
                if (i == list[k].i && j == list[k].j)
                {
                    return list[k];
                }
            }

            return temp;
        }
    }
}
