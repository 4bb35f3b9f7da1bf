/*
 * Container window for the activities. Init reads the sorted config map, picks an activity, and
 * then either shows the empty state or asks the controller to show that activity's child panel
 * under RightContentBg. Before a child panel is shown, every cached child panel is hidden. Cached
 * panels whose ids are no longer in the config map are dropped from the controller's cache.
 * Closing resets the controller and closes the window.
 */
using System.Collections.Generic;
using SOLMEREN;

using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class NewPaTaActivitiesPanel : BasePanel
    {

        public GameObject BtnClose;

        public GameObject Empty;

        public GameObject RightContentBg;

        /// <summary>
        /// Set by Init; InitActivitesPanel reads it, so Init has to run first.
        /// </summary>
        private Dictionary<int, Activity_Daily_Config> activityCfgDic;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        void SetActivityInfo(int activityId)
        {
            InitActivitesPanel();

            Singleton<NewPaTaActivityController>.Instance.ShowChildUI(activityId);
        }

        /// <summary>
        /// 卸载就得活动界面
        /// </summary>
        public void InitActivitesPanel()
        {
            Dictionary<int, NewPaTaBasePanel> dic = new Dictionary<int, NewPaTaBasePanel>();
            foreach (var item in Singleton<NewPaTaActivityController>.Instance.DicChildActivityPanel)
            {
                item.Value.Hide();
                // Panels for ids missing from the current config are left out of the new
                // dictionary assigned below.
                if (activityCfgDic.ContainsKey(item.Key))
                {
                    dic[item.Key] = item.Value;
                }
            }
            Empty.SetActive(false);
            RightContentBg.SetActive(true);
            Singleton<NewPaTaActivityController>.Instance.DicChildActivityPanel = dic;
        }

        public void Init(int activityId = 0)
        {

            activityCfgDic = Singleton<NewPaTaActivityBaseModel>.Instance.GetConfigMap();
            // Leaves activityId as the id of the last config enumerated, replacing the argument
            // whenever the map is non-empty.
            foreach (var item in activityCfgDic.Values)
            {
                activityId = item.id;
            }

            if(!Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.NewPataActivity)){
				SetEmpty();
				return;
			}

            // Stays 0 only when the map is empty and no id was passed.
            if (activityId == 0)
            {
                //没有活动
                SetEmpty();
            }
            else
            {
                SetActivityInfo(activityId);

                NewPaTaActivitiesType acttiveType = Singleton<NewPaTaActivityBaseModel>.Instance.GetTypeById(activityId);
            }
        }

        public void SetEmpty()
        {
            Empty.SetActive(true);
            RightContentBg.SetActive(false);
        }

        public void OnClose(GameObject button)
        {
            // Clears the controller's window reference and child cache before the window closes.
            Singleton<NewPaTaActivityController>.Instance.ReSet();

            UIManager.GetInstance.CloseWin(this, true);


            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.NewPatTaActivity_close);
        }

    }
}
