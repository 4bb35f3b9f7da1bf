/*
 * Holds the deep-sea treasure mode's shared client state: the bundle copy used to build the match
 * panel, the latest server messages for start, end, reset and wheel results, the match cost, and
 * the lobby bubble flags. ShenHaiXunBaoNet writes these as replies arrive, and
 * ShenHaiXunBaoController and the network code read them back, so each message property is null
 * until its message has been received once. The start-info reply is the only message processed
 * here, and it also decides whether the room-choice panel is created or refreshed.
 */
using UnityEngine;
using SOLMEREN.Common;
namespace SOLMEREN.ShenHaiXunBao
{
    public class ShenHaiXunBaoModel : Singleton<ShenHaiXunBaoModel>
    {

        #region 字段

        /// <summary>
        /// The persistent bundle copy. ShenHaiXunBaoController.ShowSHXBChooseRoomPanel sets it, and
        /// it is cloned when the match panel is built.
        /// </summary>
        public GameObject abSourceSave;

        /// <summary>
        /// 比赛消耗金币数
        /// </summary>
        public long MatchCostGoldNum;

        /// <summary>
        /// (大厅内的)是否显示左上角气泡提示
        /// </summary>
        public bool IsShowQiPaoInLobbyPanel = false;

        /// <summary>
        /// 是否显示弹窗
        /// </summary>
        public bool IsShowTanChuang = true;
        /// <summary>
        /// 开场奖励广播
        /// </summary>
        private Msg.ShenHaiXunBaoGameStartInfo gameStartInfoData;
        /// <summary>
        /// 结束奖励广播
        /// </summary>
        private Msg.ShenHaiXunBaoGameEndInfo gameEndInfoData;

        /// <summary>
        /// 积分重置广播
        /// </summary>
        private Msg.ShenHaiXunBaoResetInfoRep resetInfoRep;
        /// <summary>
        /// 积分转盘广播
        /// </summary>
        private Msg.ShenHaiXunBaoZhuanPanRep zhuanPanRepData;
        /// <summary>
        /// 进入场景返回的数据
        /// </summary>
        private Msg.ShenHaiXunBaoStartInfoRep startInfoRepData;

        #endregion

        #region 属性

        public Msg.ShenHaiXunBaoGameStartInfo GameStartInfoData
        {
            get
            {
                return gameStartInfoData;
            }

            set
            {
                gameStartInfoData = value;
            }
        }

        public Msg.ShenHaiXunBaoGameEndInfo GameEndInfoData
        {
            get
            {
                return gameEndInfoData;
            }

            set
            {
                gameEndInfoData = value;
            }
        }

        public Msg.ShenHaiXunBaoResetInfoRep ResetInfoRep
        {
            get
            {
                return resetInfoRep;
            }

            set
            {
                resetInfoRep = value;
            }
        }

        public Msg.ShenHaiXunBaoZhuanPanRep ZhuanPanRepData
        {
            get
            {
                return zhuanPanRepData;
            }

            set
            {
                zhuanPanRepData = value;
            }
        }

        /// <summary>
        /// 进入场景返回的数据
        /// </summary>
        public Msg.ShenHaiXunBaoStartInfoRep StartInfoRepData
        {
            get
            {
                return startInfoRepData;
            }

            set
            {
                startInfoRepData = value;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 处理收到进入深海寻宝之前的返回信息
        /// </summary>
        /// <param name="tempRep"></param>
        public void ProcShenHaiXunBaoStartInfoRep(Msg.ShenHaiXunBaoStartInfoRep tempRep)
        {
            // The reply and its cost are stored before the panel is shown or refreshed, so both
            // are already in the model when the panel is touched.
            startInfoRepData = tempRep;
            MatchCostGoldNum = tempRep.MatchCostNum;
            // The first reply builds the choice panel from the bundle; later replies refresh the
            // existing panel instead of loading the bundle again.
            if (null == ShenHaiXunBaoController.Instance.SHXBChooseRoomPanelInstance)
            {
                ShenHaiXunBaoController.Instance.ShowSHXBChooseRoomPanel();
            }
            else
            {
                ShenHaiXunBaoController.Instance.SHXBChooseRoomPanelInstance.ReFreshPanel();
            }
        }
        #endregion
    }
}
