/*
 * Shows the guild upgrade panel from a GuildUpdLevelInfoRep. It displays current contribution
 * against the upgrade cost and the guild name. It also shows, from the level config, the member
 * cap, storage cells and boss value for the current and next levels. Show opens or reuses the
 * single panel kept in instance, clears GuildModel's needShowGuild flag and fills the content. The
 * upgrade button only sends a GuildNet request. Closing clears instance so the next Show pushes a
 * new panel.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using Msg;
using UnityEngine;

namespace SOLMEREN.Guild
{
    /// <summary>   
    /// 公会升级
    /// </summary>
    public class GuildUpLevel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnUpLevel;
        public GameObject BtnRule;

        public GameObject NowLevel;
        public GameObject NextLevel;
        public GameObject GuildName;

        public GameObject progressBar;

        /// <summary>
        /// Level shown in the next-level column when the current level's config has NextLevel 0.
        /// </summary>
        int maxLevel = 5;

        private static GuildUpLevel instance = null;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnUpLevel).onClick = OnUpLevel;
            UIEventListener.Get(BtnRule).onClick = OnRule;
        }

        /// <summary>
        /// 打开
        /// </summary>
        public static void Show( GuildUpdLevelInfoRep data)
        {
            if (instance == null)
            {
                instance = (GuildUpLevel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildUpLevel, true, true);
            }

            Singleton<GuildModel>.Instance.needShowGuild = false;
            GetOne().SetContent(data);
        }

        private void SetContent( GuildUpdLevelInfoRep data)
        {
            int level = data.GuildLevel;
            long gongXian = data.CurGongXian;

            //当前等级
            Cfg_Guild_Level now = Singleton<CfgModel>.Instance.GetCfg_Guild_Level(level);
            //下一等级
            int nextLevel = now.NextLevel;
            // A NextLevel of 0 means the config names no following level, so the next column uses
            // maxLevel instead; with maxLevel 5 it shows level 5's values.
            if (nextLevel == 0)
            {
                nextLevel = maxLevel;
            }
            Cfg_Guild_Level next = Singleton<CfgModel>.Instance.GetCfg_Guild_Level(nextLevel);
            //升级所需
            long gongXianNeed = now.UpdCostGongXian;
            progressBar.GetComponent<ProgressBar>().SetProgress(gongXian * 1.0f / gongXianNeed);
            progressBar.transform.Find("Num").GetComponent<UILabel>().text = gongXian + "/" + gongXianNeed;
         
            // The name comes from GuildModel's stored guild info, not from the reply.
            GuildName.GetComponent<UILabel>().text = Singleton<GuildModel>.Instance.guildInfoRep.GuildName;

            NowLevel.transform.Find("Info/Level").GetComponent<UILabel>().text = level.ToString();
            NowLevel.transform.Find("Info/MaxNum").GetComponent<UILabel>().text = now.MaxPlayerNum.ToString();
            NowLevel.transform.Find("Info/MaxGoodsNum").GetComponent<UILabel>().text = now.MaxGoodsCell.ToString();
            NowLevel.transform.Find("Info/Boss").GetComponent<UILabel>().text = now.AvailableBoss.ToString();

            NextLevel.transform.Find("Info/Level").GetComponent<UILabel>().text = nextLevel.ToString();
            NextLevel.transform.Find("Info/MaxNum").GetComponent<UILabel>().text = next.MaxPlayerNum.ToString();
            NextLevel.transform.Find("Info/MaxGoodsNum").GetComponent<UILabel>().text = next.MaxGoodsCell.ToString();
            NextLevel.transform.Find("Info/Boss").GetComponent<UILabel>().text = next.AvailableBoss.ToString();

        }

        void OnUpLevel(GameObject go)
        {
            Singleton<GuildNet>.Instance.Send_GuildUpdLevelReq();
        }

        void OnRule(GameObject go)
        {
            GuildRule.Show(RuleType.upLevel);
        }

        public static GuildUpLevel GetOne()
        {
            return instance;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        /// <summary>
        /// Clears instance before closing so a later Show does not reuse this closing panel.
        /// </summary>
        private void Close(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this, false);
        }
    }
}
