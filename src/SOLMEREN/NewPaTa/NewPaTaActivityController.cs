/*
 * Singleton that owns the activities window reference and a cache of child activity panels keyed
 * by activity id. DoOpenActivityPanel finds the window under the main NewPaTa panel, pushes it,
 * runs its Init and activates it. Init then calls ShowChildUI, which reuses the cached panel for
 * the id or clones the "KillBoss" template. ReSet drops the window reference and the cache, so
 * GetChildActivityPanel returns null until a panel is created again.
 */
using System;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;

using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class NewPaTaActivityController : Singleton<NewPaTaActivityController>
    {
        public int NewPaTaActivitiesPanelDepth = 0;
        private NewPaTaActivitiesPanel activitiesPanel = null;

        public NewPaTaActivitiesPanel ActivitiesPanelInstance
        {
            get { return activitiesPanel; }
            set { activitiesPanel = value; }
        }

        private Dictionary<int, NewPaTaBasePanel> dicChildActivityPanel = null;

        /// <summary>
        /// Lazily creates the cache, unlike GetChildActivityPanel and RemoveIdPanel, which read the
        /// field and treat null as empty.
        /// </summary>
        public Dictionary<int, NewPaTaBasePanel> DicChildActivityPanel
        {
            get
            {
                if (dicChildActivityPanel == null)
                {
                    dicChildActivityPanel = new Dictionary<int, NewPaTaBasePanel>();
                }
                return dicChildActivityPanel;
            }
            set { dicChildActivityPanel = value; }
        }


        public void ReSet()
        {
            activitiesPanel = null;
            if (dicChildActivityPanel != null)
            {
                dicChildActivityPanel.Clear();
                dicChildActivityPanel = null;
            }
        }

        /// <summary>
        /// Reads the field directly, so this does nothing if the cache is null, as it is after ReSet.
        /// </summary>
        public void RemoveIdPanel(int Id)
        {
            if(dicChildActivityPanel != null && dicChildActivityPanel.ContainsKey(Id))
            {
                UnityEngine.Object.Destroy(dicChildActivityPanel[Id].gameObject);
                dicChildActivityPanel.Remove(Id);
            }
        }

   

        private void ShowActivityPanel(int activityId = 0)
        {
            activitiesPanel = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("Activity").GetComponent<NewPaTaActivitiesPanel>();
            
            UIManager.GetInstance.OnlyPushBasePanel(activitiesPanel);

            // Init runs before the window is activated, so the child panel is set up by then.
            SetActivityUI(activityId);

            activitiesPanel.gameObject.SetActive(true);
        }

        public void SetActivityUI(int activityId = 0)
        {
            if (activitiesPanel != null)
            {
                // Does nothing when the window has not been found yet or after ReSet.
                activitiesPanel.Init(activityId);
            }
        }

        public NewPaTaBasePanel GetChildActivityPanel(int activityId)
        {
            
            if (dicChildActivityPanel == null)
            {
                // Returns null after ReSet and for ids with no panel; SetUserData relies on this
                // to skip refreshing.
                return null;
            }
            if (dicChildActivityPanel.ContainsKey(activityId))
            {
                return dicChildActivityPanel[activityId];
            }
            return null;

        }

        private NewPaTaBasePanel GetOrCreateChildActivityPanel(int activityId)
        {
            if (dicChildActivityPanel == null)
            {
                dicChildActivityPanel = new Dictionary<int, NewPaTaBasePanel>();
            }
            NewPaTaBasePanel childActivitiPanel = null;
            // TryGetValue leaves the out value null when the id is not cached.
            dicChildActivityPanel.TryGetValue(activityId, out childActivitiPanel);

            if (childActivitiPanel == null)
            {
                NewPaTaActivitiesType type = Singleton<NewPaTaActivityBaseModel>.Instance.GetTypeById(activityId);
                // None means no stored config for the id; null is returned and ShowChildUI does
                // nothing.
                if (type == NewPaTaActivitiesType.None)
                {
                    SOLMEREN.Lib.YLog.Error("指定活动ID没找到活动type，属于非正常情况");
                    return childActivitiPanel;
                }

                //加载预设

                var activityGameObject = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("KillBoss").gameObject;

                var panelGameObject = GameObject.Instantiate(activityGameObject) as GameObject;
                var panel = panelGameObject.GetComponent<NewPaTaBasePanel>();
                dicChildActivityPanel.Add(activityId, panel);
                return panel;
            }
            return childActivitiPanel;
        }

        private UIPanelTypeEnum GetActivityPanelTypeEnum(NewPaTaActivitiesType aType)
        {
            // Types other than KillBoss fall back to the container panel type.
            UIPanelTypeEnum panelType = UIPanelTypeEnum.NewPaTaActivitiesPanel;
            switch (aType)
            {
                case NewPaTaActivitiesType.KillBoss:
                    panelType = UIPanelTypeEnum.KillBoss;
                    break;
                default:
                    break;
            }
            return panelType;
        }


        public void ShowChildUI(int activityId)
        {
            NewPaTaBasePanel basePanel = GetOrCreateChildActivityPanel(activityId);
            if (null != basePanel)
            {
                // Requires activitiesPanel to be set, which ShowActivityPanel does before calling
                // Init.
                basePanel.Init(activityId, activitiesPanel.RightContentBg.transform);
            }
        }

        public void DoOpenActivityPanel(int activityId = 0)
        {
            // With no configs the id is dropped and 0 is passed, which leads Init to show the
            // empty state.
            if (Singleton<NewPaTaActivityBaseModel>.Instance.GetConfigMap().Count > 0)
            {
                ShowActivityPanel(activityId);
            }
            else
            {
                ShowActivityPanel();
            }
        }

        public void GetActivityCfgList()
        {
            // Starts the request chain; the reply goes to ProcActivityCfgList.
            Singleton<NewPaTaActivityNet>.Instance.Send_Activity_Cfg_List();

            
        }

    }
}
