/*
 * Keeps two keyed queues of popups, one for login and one for the lobby. Each entry is a show
 * callback plus a condition checked again just before display. ShowQueueWindows and
 * ShowLobbyQueueWindows only act in the lobby with its panel inactive, wait 0.15 s, and then
 * handle only the first entry the dictionary enumerates. The login queue also uses isQueueWindow,
 * so a second window cannot open until something resets it to Inactivity. When an entry's key is
 * in QueueWindowNet.mRecordList, a date and user stamp is written to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.Common.Model
{
    /// <summary>
    /// 界面弹出依序类型
    /// </summary>
    public enum QueueWindowCondition
    {
        /// <summary>
        /// 非弹状态
        /// </summary>
        Inactivity = 1,
        /// <summary>
        /// 活动状态
        /// </summary>
        Active = 2
    }
    /// <summary>
    /// 弹出窗口管理类
    /// </summary>
    public class QueueWindows : Singleton<QueueWindows>
    {
        /// <summary>
        /// Delay in seconds before ShowWindow or ShowLobbyWindow runs.
        /// </summary>
        float time = 0.15f;
        /// <summary>
        /// 窗口显示的回调
        /// </summary>
        public delegate void ShowQueueWindow();
        /// <summary>
        /// 判断窗口是否应该显示
        /// </summary>
        /// <returns></returns>
        public delegate bool ShowCondition();

        /// <summary>
        /// Active from the moment ShowWindow displays a login window until an outside caller, such
        /// as the QueueWindowEvent listener, sets it back.
        /// </summary>
        public QueueWindowCondition _isQueueWindow = QueueWindowCondition.Inactivity;

        public Dictionary<int, KeyValuePair<ShowQueueWindow, ShowCondition>> dicWindows =
            new Dictionary<int, KeyValuePair<ShowQueueWindow, ShowCondition>>();
        ///<summary>
        /// A patch dic window exclusive to DaJiang
        /// </summary>
        public Dictionary<int, KeyValuePair<ShowQueueWindow, ShowCondition>> dicLobbyWindows =
            new Dictionary<int, KeyValuePair<ShowQueueWindow, ShowCondition>>();

        #region 外部接口
        public QueueWindowCondition isQueueWindow
        {
            get
            {
                return _isQueueWindow;
            }
            set
            {
                _isQueueWindow = value;
            }
        }
        /// <summary>
        /// Empties both queues; queued conditions and callbacks are dropped without being invoked.
        /// </summary>
        public void DicClore()
        {
            dicWindows.Clear();
            dicLobbyWindows.Clear();
        }
        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowQueueWindows()
        {
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Lobby && ManagerRoot.Instance.isLobbyPanelActive == LobbyPanelActive.Inactivity && isQueueWindow == QueueWindowCondition.Inactivity)
            {
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    ShowWindow();
                }, time);
            }
        }

        public void ShowLobbyQueueWindows()
        {
            // Unlike the login path, this does not check or change isQueueWindow.
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Lobby && ManagerRoot.Instance.isLobbyPanelActive == LobbyPanelActive.Inactivity)
            {
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    ShowLobbyWindow();
                }, time);
            }
        }

        /// <summary>
        /// 添加窗口到显示队列中
        /// </summary>
        /// <param name="index">键值</param>
        /// <param name="go">窗口</param>
        /// <param name="isShow">是否应该显示窗口的回调，为空直接调用go</param>
        public void AddWindow(int index, ShowQueueWindow go, ShowCondition isShow, Dictionary<int, KeyValuePair<ShowQueueWindow, ShowCondition>> dic)
        {
            // The first registration for an index wins; a later go or isShow for the same index is
            // discarded.
            if (!dic.ContainsKey(index))
            {
                dic.Add(index, new KeyValuePair<ShowQueueWindow, ShowCondition>(go, isShow));
            }
        }

        #endregion

        /// <summary>
        /// Looks at only the first enumerated entry per call. A null or passing condition shows the
        /// window, marks the queue Active and removes the entry. A failing condition removes the
        /// entry without showing anything and leaves the state Inactivity, so the next call tries
        /// the next entry.
        /// </summary>
        void ShowWindow()
        {
            int index = -1;
            foreach (var get in dicWindows)
            {
                if (get.Value.Value == null || get.Value.Value())
                {
                    get.Value.Key();
                    index = get.Key;
                    this.isQueueWindow = QueueWindowCondition.Active;
                }
                else
                {
                    // Removal happens just before the break, so enumeration does not go on over
                    // the changed dictionary.
                    dicWindows.Remove(get.Key);
                }
                if (Singleton<QueueWindowNet>.Instance.GetIsSetWindow(get.Key))
                {

                    // Writes "yy-MM-dd_userId", the format QueueWindowNet.GetPrefsBool parses, so
                    // the popup is skipped for this user for the rest of the day.
                    PlayerPrefs.SetString(get.Key + string.Empty, DateTime.Now.ToString("yy-MM-dd") + "_" + UserInfoModel.Instance.Id);
                    Singleton<QueueWindowNet>.Instance.mRecordList.Remove(get.Key);
                }
                break;
            }
            if (index != -1)
            {
                dicWindows.Remove(index);
            }
            else
            {
                this.isQueueWindow = QueueWindowCondition.Inactivity;
            }
        }

        /// <summary>
        /// Also handles only the first entry. A failing condition leaves the entry in
        /// dicLobbyWindows, and isQueueWindow is never touched. The key is removed from mRecordList
        /// whether or not anything was shown.
        /// </summary>
        void ShowLobbyWindow()
        {
            int index = -1;
            foreach (var get in dicLobbyWindows)
            {
                if (get.Value.Value == null || get.Value.Value())
                {
                    get.Value.Key();
                    index = get.Key;
                }
                if (Singleton<QueueWindowNet>.Instance.GetIsSetWindow(get.Key))
                {
                    PlayerPrefs.SetString(get.Key + string.Empty, DateTime.Now.ToString("yy-MM-dd") + "_" + UserInfoModel.Instance.Id);
                }
                Singleton<QueueWindowNet>.Instance.mRecordList.Remove(get.Key);
                break;
            }
            if (index != -1)
            {
                dicLobbyWindows.Remove(index);
            }
        }
    }
}
