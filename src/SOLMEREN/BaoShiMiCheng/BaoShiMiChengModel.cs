/*
 * Holds the client state of one BaoShiMiCheng session as a singleton: server round data, board
 * values, UI flags and the live sound sources. The board goes through three steps. FixGewList
 * spreads the flat GewList into GewRowList, keyed by column and row. SetPlayGewList picks the
 * cells in play for each column plus one waiting cell, and ClacBombList and ClacPlayingGewList
 * read that selection. ClearKilledGewList zeroes cleared cells, so the next SetPlayGewList refills
 * each column from later rows. Board width follows MissionID, which must be set before these
 * calls.
 */
using Google.Protobuf.Collections;
using Google.Protobuf;
using Msg;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class BaoShiMiChengModel : Singleton<BaoShiMiChengModel>
    {
        /// <summary>
        /// Sprite names by gem type: GetBaoShiImg uses BaoShiImg for mission 1 and BaoShiImg2 for
        /// every other mission.
        /// </summary>
        private Dictionary<BaoShiType, string> BaoShiImg = new Dictionary<BaoShiType, string>();
        private Dictionary<BaoShiType, string> BaoShiImg2 = new Dictionary<BaoShiType, string>();
        public BaoShiMiChengModel()
        {
            // Both image tables are filled once, here, when the singleton is first created.
            InitBaoShiImg();
        }
        private void InitBaoShiImg()
        {
            BaoShiImg[BaoShiType.None] = string.Empty;
            BaoShiImg[BaoShiType.Green] = "gem_green_1";
            BaoShiImg[BaoShiType.Blue] = "gem_blue_1";
            BaoShiImg[BaoShiType.Yellow] = "gem_yellow_1";
            BaoShiImg[BaoShiType.Red] = "gem_red_1";
            BaoShiImg[BaoShiType.Purple] = "gem_purple_1";
            BaoShiImg[BaoShiType.Bomb] = "image_boom";

            BaoShiImg2[BaoShiType.None] = string.Empty;
            BaoShiImg2[BaoShiType.Green] = "gem_green_2";
            BaoShiImg2[BaoShiType.Blue] = "gem_blue_2";
            BaoShiImg2[BaoShiType.Yellow] = "gem_yellow_2";
            BaoShiImg2[BaoShiType.Red] = "gem_red_2";
            BaoShiImg2[BaoShiType.Purple] = "gem_purple_2";
            BaoShiImg2[BaoShiType.Bomb] = "image_boom";
        }

        private List<long> _ButNums = new List<long>();
        public List<long> ButNums
        {
            get { return _ButNums; }
            set { _ButNums = value; }
        }
        private int _MissionID;
        public int MissionID
        {
            get { return _MissionID; }
            set { _MissionID = value; }
        }
        private int _RemainBrickNum;
        public int RemainBrickNum
        {
            get { return _RemainBrickNum; }
            set { _RemainBrickNum = value; }
        }
        private int _RoundID;
        public int RoundID
        {
            get { return _RoundID; }
            set { _RoundID = value; }
        }
        private List<int>_GewList = new List<int>();
        public List<int> GewList
        {
            get { return _GewList; }
            set { _GewList = value; }
        }
        private List<BaoShiMiChengFinalPrizeInfo> _FinalPrizeList = new List<BaoShiMiChengFinalPrizeInfo>();
        public List<BaoShiMiChengFinalPrizeInfo> FinalPrizeList
        {
            get { return _FinalPrizeList; }
            set { _FinalPrizeList = value; }
        }
        private int _BombNum;
        public int BombNum
        {
            get { return _BombNum; }
            set { _BombNum = value; }
        }

        /// <summary>
        /// 根据关卡获取宝石图片名
        /// </summary>
        public string GetBaoShiImg(int MissionID, BaoShiType baoShiType)
        {
            // The MissionID parameter hides the property of the same name, so the caller's value
            // picks the table. A type missing from the table returns an empty string.
            string imgName = string.Empty;
            if (MissionID == 1)
            {
                if (BaoShiImg.ContainsKey(baoShiType))
                {
                    imgName = BaoShiImg[baoShiType];
                }
            }
            else if (BaoShiImg2.ContainsKey(baoShiType))
            {
                imgName = BaoShiImg2[baoShiType];
            }
            return imgName;
        }

        /// <summary>
        /// 一场宝石米诚游戏记录
        /// Key为roundID
        /// </summary>
        public Dictionary<int, BaoShiMiChengRemoveLogInfo> DicLogList = new Dictionary<int, BaoShiMiChengRemoveLogInfo>();
        /// <summary>
        /// 终极大奖中奖记录,Key为轮数，Value为对应中奖记录信息
        /// </summary>
        public Dictionary<int, BaoShiMiChengFinalPrizeInfo> DicPrizeList = new Dictionary<int, BaoShiMiChengFinalPrizeInfo>();

        /// <summary>
        ///  终极大奖信息
        /// </summary>
        public BaoShiMiChengFinalRewardGetRep FinalReward;
        public BaoShiMiChengFinalRewardListRep FinalRewarRep = new BaoShiMiChengFinalRewardListRep();
        /// <summary>
        /// 记录下标和是一行里面的数据
        /// </summary>
        public Dictionary<BaoShiPos,int> GewRowList = new Dictionary<BaoShiPos,int>();

     
        ///<summary>
        /// 计算出当前游戏场地最大行数
        /// </summary>
        public int MaxRowNum;

        /// <summary>
        /// 统计正在参与运算的格子
        /// </summary>
        public List<List<BaoShiPos>> PlayingGewList = new List<List<BaoShiPos>>();
        /// <summary>
        /// 待插入到战场的格子
        /// </summary>
        public List<BaoShiPos> WaitingGewList = new List<BaoShiPos>();

        /// <summary>
        /// 统计出当前炸弹的位置
        /// </summary>
        public List<BaoShiPos> ClacBombList()
        {
            // Only positions picked by SetPlayGewList are checked, so bombs in waiting or deeper
            // cells are not listed.
            var bombList= new List<BaoShiPos>();
            for (int i = 0; i < PlayingGewList.Count; i++)
            {
                for (int ii = 0; ii < PlayingGewList[i].Count; ii++)
                {
                    // A stored value of 9 marks a bomb. The positions came from GewRowList keys,
                    // so the indexer finds them unless FixGewList has rebuilt the map since.
                    if (GewRowList[PlayingGewList[i][ii]] == 9)
                    {
                        bombList.Add(PlayingGewList[i][ii]);
                    }
                }
            }
            return bombList; 
        }

        /// <summary>
        /// 统计出要被消除的宝石位置
        /// </summary>
        public List<List<BaoShiPos>> ClacPlayingGewList()
        {
            List<List<BaoShiPos>> killData = new List<List<BaoShiPos>>();
            BaoShiPos worldGewRowNum = GetPlayingRowColumnNum();
            // Int Random.Range(0, 3) gives 0, 1 or 2 groups, so the result can be empty. Each
            // group makes four random picks, which may repeat a cell.
            int combo = UnityEngine.Random.Range(0, 3);
            for (int i = 0; i < combo; i++)
            {
                List<BaoShiPos> comboGews = new List<BaoShiPos>();
                for (int ii = 0; ii < 4; ii++)
                {
                    // Picks a random column of PlayingGewList, then a random cell within the
                    // entries that column actually holds; an empty column yields no cell.
                    var columnGews = PlayingGewList[UnityEngine.Random.Range(0, PlayingGewList.Count)];
                    if (columnGews.Count == 0)
                    {
                        continue;
                    }
                    var posData = columnGews[UnityEngine.Random.Range(0, columnGews.Count)];
                    comboGews.Add(posData);
                }
                // A group is added even when every pick hit an empty column, so a group can hold
                // zero positions.
                killData.Add(comboGews);
            }
            return killData;
        }

        /// <summary>
        /// 以BaoShiPos格式 统计场上多少格子 [Column,Row]
        /// </summary>
        public BaoShiPos GetPlayingRowColumnNum()
        {
            // Missions 1 to 3 give square boards of 4, 5 and 6. Any other MissionID keeps the 4 by
            // 4 default.
            BaoShiPos worldGewRowNum = new BaoShiPos(4, 4);
            switch (MissionID)
	        {
		        case 1:
                    worldGewRowNum.Column = 4;
                    worldGewRowNum.Row = 4;
                    break;
                case 2:
                    worldGewRowNum.Column = 5;
                     worldGewRowNum.Row = 5;
                    break;
                case 3:
                    worldGewRowNum.Column = 6;
                     worldGewRowNum.Row = 6;
                    break;
                default:
                    break;
	        }
            return worldGewRowNum;
        }

        
        /// <summary>
        /// 统计范围列表
        /// </summary>
        public void SetPlayGewList()
        {
            // Both lists are rebuilt from GewRowList, so FixGewList must have filled the map and
            // set MaxRowNum first.
            PlayingGewList.Clear();
            WaitingGewList.Clear();
            var gewRowNum = GetPlayingRowColumnNum();
            for (int i = 0; i < gewRowNum.Column; i++)
            {
                PlayingGewList.Add(new List<BaoShiPos>());
                int num = 0;
                for (int ii = 0; ii < MaxRowNum; ii++)
                {
                    BaoShiPos pos = new BaoShiPos(i, ii);
					if (!GewRowList.ContainsKey (pos)) {
                        continue;
                    }
                    // For each column, the first Row non-zero cells in row order are played, the
                    // next non-zero cell waits, and the column stops there. Zero cells are
                    // skipped. Example on a 4 by 4 board where column 0 holds 3,0,5,1,2,4: rows 0,
                    // 2, 3 and 4 play, and row 5 waits.
                    if (num < gewRowNum.Row && GewRowList[pos] != 0)
                    {
                        PlayingGewList[i].Add(pos);
                        num++;
                    }
                    else if (num < gewRowNum.Row + 1 && GewRowList[pos] != 0)
                    {
                        WaitingGewList.Add(pos);
                        break;
                    }


                    
                }
               
            }


        }

        /// <summary>
        /// 重新校正服务器反送来的格子数据
        /// </summary>
        public void FixGewList()
        {
            GewRowList.Clear();
            var gewRowNum = GetPlayingRowColumnNum();
            for (int i = 0; i < GewList.Count; i++)
            {
                // Indexes are row-major: column i % Column, row i / Column. Example with Column 5:
                // i = 12 lands at column 2, row 2. MaxRowNum counts full rows only, so 23 values
                // give 4.
                var pos = new BaoShiPos(i % gewRowNum.Column, i / gewRowNum.Column);
                GewRowList[pos] = GewList[i];
            }
            MaxRowNum = GewList.Count / gewRowNum.Column;
        }

        /// <summary>
        /// 置空开奖宝石
        /// </summary>
        public void ClearKilledGewList(List<List<BaoShiPos>> data)
        {
            // Cleared cells are set to 0 rather than removed, and SetPlayGewList treats 0 as
            // empty. Positions not in the map are ignored, and a repeated position just zeroes the
            // same cell again.
            for (int i = 0; i < data.Count; i++)
            {
                for (int ii = 0; ii < data[i].Count; ii++)
                {
                    if (GewRowList.ContainsKey(data[i][ii]))
                    {                 
                        GewRowList[data[i][ii]] = 0;                         
                    }
                }
            }
        }

        public bool isAuto = false;
        public bool isPlay = false;
        public bool isPlayBomb = false;
		public long userButNum = 1000;
        public long userAwardGold = 0;
        //保存播放的音效
        public List<AudioSource> mAudioSourceList = new List<AudioSource>();

        public bool flag = true;
        /// <summary>
        /// 获取是否开启声音
        /// </summary>
        /// <returns></returns>
        public bool GetIsMusic()
        {
            // A missing key is first stored as 1, so sound defaults to on. The existence check
            // reads PlayerPrefs directly, while writing and reading go through YStorage.
            if (!PlayerPrefs.HasKey("BaoShiMiCheng_Music"))
            {
                SOLMEREN.Lib.YStorage.SetInt("BaoShiMiCheng_Music", 1);
            }
            return SOLMEREN.Lib.YStorage.GetInt("BaoShiMiCheng_Music") == 1 ? true : false;
        }


        public bool isPlayResult = false;
    }

}
