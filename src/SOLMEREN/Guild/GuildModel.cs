/*
 * Holds guild data received as message objects (warehouse, config, info, rankings and safe) along
 * with the guild red-dot flags. CanUpLevel, HasNewApply and HasTaskReward each store their value,
 * update tip markers on GuildPanel, and set GuildRedDotStatus. The GuildRedDotStatus setter folds
 * all three flags into one value and posts GuildRedDotStatusChange. Warehouse items are kept both
 * as the raw reply and as a dictionary of totals per item.
 */
namespace SOLMEREN.Guild
{
    using SOLMEREN.Common;
    using Msg;
    using System.Collections.Generic;

    public class GuildModel : Singleton<GuildModel>
    {
        private bool _CanUpLevel;
        private bool _GuildRedDotStatus;
        private bool _HasNewApply;
        private bool _HasTaskReward;
        /// <summary>
        /// Maps item id to summed count; SetCangKuItems rebuilds it.
        /// </summary>
        public Dictionary<int, long> CangKuItemsDic = new Dictionary<int, long>();
        public GuildCangkuRep CangKuItems = new GuildCangkuRep();
        public GuildConfigRep guildConfigRep = new GuildConfigRep();
        public GuildInfoRep guildInfoRep = new GuildInfoRep();
        public GuildRankRep guildCaiHuRankRepList = new GuildRankRep();
        public GuildRankRep guildRankRepList = new GuildRankRep();
        public GuildSafeRep guildSafeData = new GuildSafeRep();
        public bool needShowGuild;

        /// <summary>
        /// Uses only the first config entry. With no entries it returns a new default Cfg_Guild
        /// rather than null.
        /// </summary>
        public Cfg_Guild GetGuildConfig()
        {
            if (Singleton<CfgData>.Instance.Cfg_Guilds.Count > 0)
            {
                return Singleton<CfgData>.Instance.Cfg_Guilds[0];
            }
            return new Cfg_Guild();
        }

        /// <summary>
        /// An item id that is not present reads as 0.
        /// </summary>
        public long GetCangKuItemNum(int itemId)
        {
            if (this.CangKuItemsDic.ContainsKey(itemId))
            {
                return this.CangKuItemsDic[itemId];
            }
            return 0L;
        }

        public void SetCangKuItems(GuildCangkuRep CangKuItems)
        {
            this.CangKuItems = CangKuItems;
            // Cleared before the rebuild, so items missing from the new reply drop out. Entries
            // with the same item id are added together: entries of 10 and 3 for id 5 give 13.
            this.CangKuItemsDic.Clear();
            for (int i = 0; i < CangKuItems.GuildCangkuList.Count; i++)
            {
                if (this.CangKuItemsDic.ContainsKey(CangKuItems.GuildCangkuList[i].ItemId))
                {
                    this.CangKuItemsDic[CangKuItems.GuildCangkuList[i].ItemId] += CangKuItems.GuildCangkuList[i].ItemNum;
                }
                else
                {
                    this.CangKuItemsDic[CangKuItems.GuildCangkuList[i].ItemId] = CangKuItems.GuildCangkuList[i].ItemNum;
                }
            }
        }

        public void SetGuildSafeItems(GuildSafeRep data)
        {
            this.guildSafeData = data;
        }

        public bool CanUpLevel
        {
            get
            {
                return this._CanUpLevel;
            }
            set
            {
                // The field is set before GuildRedDotStatus, so the red-dot check sees the new
                // value.
                this._CanUpLevel = value;
                if (this._CanUpLevel)
                {
                    this.GuildRedDotStatus = true;
                }
                else
                {
                    this.GuildRedDotStatus = false;
                }
                // Tip markers change only when GuildPanel.GetOne returns a panel; the flag and the
                // red-dot event are updated either way.
                if (GuildPanel.GetOne() != null)
                {
                    GuildPanel.GetOne().ContentInfo.transform.Find("Left/BtnUpLevel/Tips").gameObject.SetActive(this._CanUpLevel);
                    // The info button tip shows when there is a new application or an upgrade is
                    // possible. Task rewards do not count toward it.
                    if (this._HasNewApply)
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(true);
                    }
                    else if (this._CanUpLevel)
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(true);
                    }
                    else
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(false);
                    }
                }
            }
        }

        public bool GuildRedDotStatus
        {
            get
            {
                return this._GuildRedDotStatus;
            }
            set
            {
                // Any set flag forces the status to true whatever value is passed; the value is
                // used only when all three flags are false. For example, setting CanUpLevel to
                // false while HasTaskReward is true still posts 1.
                if ((!this._CanUpLevel && !this._HasTaskReward) && !this._HasNewApply)
                {
                    this._GuildRedDotStatus = value;
                }
                else
                {
                    this._GuildRedDotStatus = true;
                }
                // The event is posted on every set, even when the status did not change.
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GuildRedDotStatusChange, this._GuildRedDotStatus ? 1 : 0);
            }
        }

        public bool HasNewApply
        {
            get
            {
                return this._HasNewApply;
            }
            set
            {
                this._HasNewApply = value;
                if (this._HasNewApply)
                {
                    this.GuildRedDotStatus = true;
                }
                else
                {
                    this.GuildRedDotStatus = false;
                }
                if (GuildPanel.GetOne() != null)
                {
                    GuildPanel.GetOne().ContentInfo.transform.Find("Leader/ButtonApplyList/Tips").gameObject.SetActive(this._HasNewApply);
                    if (this._HasNewApply)
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(true);
                    }
                    else if (this._CanUpLevel)
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(true);
                    }
                    else
                    {
                        GuildPanel.GetOne().BtnChooseInfo.transform.Find("Tip").gameObject.SetActive(false);
                    }
                }
            }
        }

        public bool HasTaskReward
        {
            get
            {
                return this._HasTaskReward;
            }
            set
            {
                // Only the task button tip depends on this flag. The field is set before both the
                // tip and the red dot read it.
                this._HasTaskReward = value;
                if (GuildPanel.GetOne() != null)
                {
                    GuildPanel.GetOne().BtnChooseTask.transform.Find("Tip").gameObject.SetActive(this._HasTaskReward);
                }
                if (this._HasTaskReward)
                {
                    this.GuildRedDotStatus = true;
                }
                else
                {
                    this.GuildRedDotStatus = false;
                }
            }
        }
    }
}
