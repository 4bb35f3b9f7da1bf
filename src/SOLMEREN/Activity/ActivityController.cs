/*
 * Drives the activity centre. DoOpenActivityPanel pushes ActivitiesPanel through UIManager once
 * and reinitialises it with an activity id, and DoShowChildActivityUI swaps the content panel
 * inside it. Content panels are created from prefabs chosen by activity type in panelTypes, cached
 * by activity id, and hidden rather than destroyed when another is shown. ReSet drops both
 * references so the next open pushes a fresh centre, but the panel objects themselves are not
 * destroyed here.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using UnityEngine;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// Opens the activity centre and keeps one content panel per activity id on its right side.
    /// </summary>
    public class ActivityController : Singleton<ActivityController>
    {
        /// <summary>Depth of the activity centre; content panels draw above it.</summary>
        public int ActivitiesPanelDepth = 0;
        private ActivitiesPanel activitiesPanel = null;
        /// <summary>
        /// Created on first use through DicChildActivityPanel. GetChildActivityPanel and ReSet use
        /// the field directly and treat null as empty.
        /// </summary>
        private Dictionary<int, ActivityBasePanel> dicChildActivityPanel = null;

        /// <summary>
        /// An activity type with no entry here cannot show content; DoShowChildActivityUI logs an
        /// error and returns.
        /// </summary>
        private static readonly Dictionary<ActivitiesType, UIPanelTypeEnum> panelTypes = new Dictionary<ActivitiesType, UIPanelTypeEnum>
        {
            { ActivitiesType.KillFish, UIPanelTypeEnum.KillFishPanel },
            { ActivitiesType.TotalRecharge, UIPanelTypeEnum.TotalRechargePanel },
            { ActivitiesType.LoginReward, UIPanelTypeEnum.LoginRewardPanel },
            { ActivitiesType.MagicStore, UIPanelTypeEnum.MagicStorePanel },
            { ActivitiesType.UseSKill, UIPanelTypeEnum.TreasureGiftPanel },
            { ActivitiesType.Lottery, UIPanelTypeEnum.LotteryPanel },
            { ActivitiesType.SuperLotto7Day, UIPanelTypeEnum.SuperLotto7DayPanel },
            { ActivitiesType.RushDaJiang, UIPanelTypeEnum.RushDaJiangPanel },
            { ActivitiesType.baiJinXunBao, UIPanelTypeEnum.BaiJinXunBaoPanel },
            { ActivitiesType.duiHuanMa, UIPanelTypeEnum.DuiHuanMaPanel },
            { ActivitiesType.v6ZhiSheng, UIPanelTypeEnum.V6ZhiShengPanel },
            { ActivitiesType.huoDongYuGao, UIPanelTypeEnum.ActivitesForeshowPanel },
            { ActivitiesType.TimeLimitedGiftBag, UIPanelTypeEnum.TimeLimitedGiftBagPanel },
            { ActivitiesType.ZaJinDan, UIPanelTypeEnum.ZaJinDanPanel },
            { ActivitiesType.RechargeByDay, UIPanelTypeEnum.RechargeByDayPanel },
            { ActivitiesType.SuperCoupon, UIPanelTypeEnum.SuperCouponPanel },
            { ActivitiesType.PaoBeiGiftPanel, UIPanelTypeEnum.PaoBeiGiftPanel },
            { ActivitiesType.UserLevelGiftPanel, UIPanelTypeEnum.UserLevelGiftPanel },
            { ActivitiesType.BuyuRankGiftPanel, UIPanelTypeEnum.BuyuRankGiftPanel },
            { ActivitiesType.JiZi, UIPanelTypeEnum.JiZiPanel },
            { ActivitiesType.ActivityType_JinZhuJiangFu, UIPanelTypeEnum.JInZhuJiangFuPanel },
            { ActivitiesType.ActivityType_ShenMiBaoZang, UIPanelTypeEnum.ShenMiBaoZangPanel },
            { ActivitiesType.ActivityType_KaiXinYingDaJiang, UIPanelTypeEnum.KaiXinYingDaJiangPanel },
            { ActivitiesType.ActivityType_HuanXinQuBuYu, UIPanelTypeEnum.HuanXinQuBuYuPanel },
            { ActivitiesType.ChouDaJiang, UIPanelTypeEnum.ChouDaJiangPanel },
        };

        public ActivitiesPanel ActivitiesPanelInstance
        {
            get { return activitiesPanel; }
            set { activitiesPanel = value; }
        }

        public Dictionary<int, ActivityBasePanel> DicChildActivityPanel
        {
            get
            {
                if (dicChildActivityPanel == null)
                {
                    dicChildActivityPanel = new Dictionary<int, ActivityBasePanel>();
                }
                return dicChildActivityPanel;
            }
            set { dicChildActivityPanel = value; }
        }

        public void ReSet()
        {
            activitiesPanel = null;
            // Clears the cache before dropping it, so any code still holding the old dictionary
            // also sees it empty.
            if (dicChildActivityPanel != null)
            {
                dicChildActivityPanel.Clear();
                dicChildActivityPanel = null;
            }
        }

        /// <summary>Opens the activity centre on the given activity, or on the first one for 0.</summary>
        public void DoOpenActivityPanel(int activityId = 0)
        {
            if (activitiesPanel == null)
            {
                // Pushed only when no centre is held. Its curMaxDepth is copied once into
                // ActivitiesPanelDepth right after creation.
                activitiesPanel = (ActivitiesPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ActivitiesPanel, true, false);
                ActivitiesPanelDepth = activitiesPanel.curMaxDepth;
            }
            SetActivityUI(activityId);
        }

        public void DoLoginOpenActivityPanel()
        {
            DoOpenActivityPanel(0);
        }

        /// <summary>True when some activity has a reward waiting (its red dot).</summary>
        public bool IsOpenRandomRedDotActivityPanel()
        {
            return GetRedDotActivityId() != 0;
        }

        public void DoOpenRandomRedDotActivityPanel()
        {
            DoOpenActivityPanel(GetRedDotActivityId());
        }

        private int GetRedDotActivityId()
        {
            // Returns the first qualifying key in the dictionary's enumeration order, or 0 when
            // none qualifies.
            foreach (KeyValuePair<int, ActivityBaseModel> kv in Singleton<ActivityBaseModel>.Instance.activityModelMap)
            {
                if (kv.Value.canShowRedDot && kv.Value.CanShow())
                {
                    return kv.Key;
                }
            }
            return 0;
        }

        public void SetActivityUI(int activityId = 0)
        {
            // Does nothing when the centre is not open.
            if (activitiesPanel != null)
            {
                activitiesPanel.Init(activityId);
            }
        }

        public ActivityBasePanel GetChildActivityPanel(int activityId)
        {
            ActivityBasePanel panel = null;
            if (dicChildActivityPanel != null)
            {
                // Does not create the dictionary; a missing id or an empty cache gives null.
                dicChildActivityPanel.TryGetValue(activityId, out panel);
            }
            return panel;
        }

        /// <summary>Hides the other content panels and shows (creating it once) this activity's.</summary>
        public void DoShowChildActivityUI(int activityId)
        {
            foreach (KeyValuePair<int, ActivityBasePanel> kv in DicChildActivityPanel)
            {
                // Null entries are skipped. The requested id's own panel is left as it is and set
                // up below.
                if (kv.Key != activityId && kv.Value != null)
                {
                    kv.Value.Hide();
                }
            }
            ActivityBasePanel panel = GetChildActivityPanel(activityId);
            if (panel == null)
            {
                UIPanelTypeEnum type;
                // The type comes from the activity model's lookup by id. The other panels are
                // already hidden when this lookup fails.
                if (!panelTypes.TryGetValue(Singleton<ActivityBaseModel>.Instance.GetTypeById(activityId), out type))
                {
                    SOLMEREN.Lib.YLog.Error("no panel for activity " + activityId);
                    return;
                }
                // For example, an activity whose type is ZaJinDan loads the ZaJinDanPanel prefab
                // from UIManager's path, and the new panel is cached under the activity id, not
                // the type.
                GameObject go = Object.Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(type))) as GameObject;
                // The prefab's root must carry an ActivityBasePanel; otherwise panel is null and
                // the Init below throws.
                panel = go.GetComponent<ActivityBasePanel>();
                DicChildActivityPanel[activityId] = panel;
            }
            // Passes the centre's RightContentBg transform, so activitiesPanel must already be
            // set, as DoOpenActivityPanel ensures.
            panel.Init(activityId, activitiesPanel.RightContentBg.transform);
        }
    }
}
