/*
 * Manages stacked UI panels through one lazily created instance. Panel prefabs are loaded from
 * Resources under "Panel/" plus the path listed in UIPanelTypeData.dicPanelPath, and are cached by
 * type in panelPool. Each panel is instantiated under "UI Root/Resolution" and recorded in
 * dicPanelBase for singleton reuse. It is also appended to BasePanelList, whose last live entry
 * counts as the top. Each new panel's UIPanel depths and renderer sorting orders are offset to sit
 * above the current top's curMaxDepth, starting at lowDepth when the list is empty. Pushing or
 * closing through PushPanel or CloseWin posts ChangeTopPanelType with the new top's type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using SOLMEREN.Lib;

namespace SOLMEREN
{
    public class UIManager
    {

        /// <summary>
        /// 2d UGUI 下的默认标准分辨率UI图深度值
        /// </summary>
        private const int lowDepth = 1000;

        /// <summary>
        /// Created on first access of GetInstance; the private constructor leaves that as the only
        /// way to get an instance.
        /// </summary>
        private static UIManager manager;

        /// <summary>
        /// 记录UI的Canvas的Transform组件 
        /// </summary>
        private Transform canvasTransform;

        /// <summary>
        /// 记录大UI的Canvas的Transform组件
        /// </summary>
        private Transform buyuCanvasTransform;
        /// <summary>
        /// 单例UI面板字典
        /// </summary>
        private Dictionary<UIPanelTypeEnum, BasePanel> dicPanelBase = new Dictionary<UIPanelTypeEnum, BasePanel>();

        /// <summary>
        /// ui 压栈数组
        /// </summary>
        private List<BasePanel> BasePanelList = new List<BasePanel>();
        /// <summary>
        /// ui panel 缓存
        /// </summary>
        private Dictionary<UIPanelTypeEnum, GameObject> panelPool = new Dictionary<UIPanelTypeEnum, GameObject>();
        private UIManager()
        {
        }
        #region properity  
        /// <summary>
        /// Creates the instance on first read and returns the same one afterwards.
        /// </summary>
        public static UIManager GetInstance
        {
            get
            {
                if (manager == null)
                {
                    manager = new UIManager();
                }
                return manager;
            }
        }
        #endregion


        /// <summary>
        /// 预先加载
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isinPool">是否加载到_pool中</param>
        /// <returns></returns>
        public IEnumerator PreLoad(string path, bool isinPool = true)
        {
            DateTime beforDT = System.DateTime.Now;
            foreach (var item in UIPanelTypeData.dicPanelPath)
            {
                // This line writes the pool entry itself, so every listed type ends up cached
                // whatever isinPool is.
                panelPool[item.Key] = GetPanelPrefab(item.Key, isinPool);
                // Loads one panel prefab per frame instead of all of them in a single frame.
                yield return null;
            }
            TimeSpan ts = System.DateTime.Now.Subtract(beforDT);
            YLog.Log(string.Format("预制件缓存加载完毕！总共花费{0}秒", ts.TotalSeconds));
        }
        /// <summary>
        /// 获得面板的预制体
        /// </summary>
        /// <param name="panelType">ui 类型 _pool的Key</param>
        /// <param name="isinPool">是否加载到_pool中</param>
        /// <returns></returns>
        private GameObject GetPanelPrefab(UIPanelTypeEnum panelType, bool isinPool = true)
        {

            GameObject obj;

            // A cached entry is returned as stored, even if an earlier load produced null.
            if (panelPool.ContainsKey(panelType))
            {
                obj = panelPool[panelType];
            }
            else
            {
                // The path is "Panel/" followed by the value listed in
                // UIPanelTypeData.dicPanelPath.
                string value = GetPanelPath(panelType);  //解析出来的是预制体的 路径名

                //自身的实现
                obj = (GameObject)Resources.Load(value);
                //如果是加载到_pool中
                if (isinPool)
                {
                    panelPool[panelType] = obj;
                }
            }


            return obj;

        }


        /// <summary>
        /// 获得UI的Canvas的Transform组件
        /// </summary>
        public Transform CanvasTransform
        {
            get {
                if (canvasTransform == null)
                {
                    // GameObject.Find only sees active objects, and a missing object makes
                    // .transform throw. A destroyed cached transform compares equal to null, so it
                    // is looked up again.
                    canvasTransform = GameObject.Find("UI Root/Resolution").transform;
                }
                return canvasTransform;
            }
        }
        /// <summary>
        /// 获得UI的Canvas的Transform组件
        /// </summary>
        public Transform BuyuCanvasTransform
        {
            get
            {
                if (buyuCanvasTransform == null)
                {
                    // Uses the same lookup as CanvasTransform but keeps its own cached field.
                    buyuCanvasTransform = GameObject.Find("UI Root/Resolution").transform;
                }
                return buyuCanvasTransform; 
            }
        }

        /// <summary>
        /// 压栈打开新窗口
        /// </summary>
        /// <param name="panelType">ui 类型 _pool的Key</param>
        /// <param name="IsSingleton">是否是单例</param>
        /// <param name="isinPool">是否加载到_pool中</param>
        /// <returns></returns>
        public BasePanel PushPanel(UIPanelTypeEnum panelType, bool IsSingleton = true, bool isinPool = true)
        {
            // A reused singleton panel is not appended to the list again and keeps its depths;
            // only new instances are stacked.
            BasePanel basePanel = GetPanel(panelType, IsSingleton, isinPool);
            basePanel.OnShow();
            PostTopPanelTypeChange();
            return basePanel;
        }

        /// <summary>
        /// 获得面板的路径
        /// </summary>
        /// <param name="panelType"></param>
        public string GetPanelPath(UIPanelTypeEnum panelType)
        {
            string value;
            // For an unlisted type the value stays null, and the result is just "Panel/".
            UIPanelTypeData.dicPanelPath.TryGetValue(panelType, out value);   //根据传入的 ui的类型 得到了 UI路径

            return "Panel/" + value;
        }

        /// <summary>
        /// 把所有要打开的UI界面，依次压到栈中
        /// </summary>
        /// <param name="panelType">ui 类型 _pool的Key</param>
        /// <param name="IsSingleton">是否是单例</param>
        /// <param name="isinPool">是否加载到_pool中</param>
        /// <returns></returns>
        private BasePanel GetPanel(UIPanelTypeEnum panelType, bool IsSingleton = true, bool isinPool = true)
        {
            BasePanel basePanel = null;//基类引用
            bool isGenerate = true;

            if (IsSingleton)
            {
                // Singleton requests reuse the registered instance of this type, if there is one.
                dicPanelBase.TryGetValue(panelType, out basePanel); //根据UI类 得到对应的 UIBase
                if (basePanel != null)
                {
                    isGenerate = false;
                }
            }
            if (isGenerate)
            {
                // Instantiate throws when the prefab failed to load.
                GameObject go = GameObject.Instantiate(GetPanelPrefab(panelType,isinPool)) as GameObject;

                //把克隆体 预设体 设置为 画布下的子物体
                go.transform.parent = CanvasTransform;

                // Assigning parent keeps the world pose, so the local position, rotation and scale
                // are reset to sit exactly at the canvas.
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = panelType.ToString();

                //克隆体挂载对应的UI脚本
                basePanel = go.GetComponent<BasePanel>();
                // The prefab root must carry a BasePanel component, or this line throws.
                basePanel.panelType = panelType;
                // Non-singleton instances also overwrite this entry, so the dictionary holds the
                // latest instance of each type.
                dicPanelBase[panelType] = basePanel;

                // Runs before the Add below, so getCurrMaxDepth still reads the previous top. With
                // an empty list the offset is 1000, and a panel with depths 0 and 5 becomes 1000
                // and 1005, storing 1005. The next panel then starts at 1006.
                basePanel.curMaxDepth = RChangeSortOrder(basePanel.transform);
                BasePanelList.Add(basePanel);
            }
            return basePanel;
        }


        /// <summary>
        /// Stacks a panel created elsewhere, without registering it in dicPanelBase or posting the
        /// change event. A curMaxDepth of -1 marks depths that have not been offset yet; offsetting
        /// again would shift them a second time.
        /// </summary>
        public void OnlyPushBasePanel(BasePanel basePanel)
        {
            BasePanel t = basePanel;
            // 如果需要
            if (t.curMaxDepth == -1)
            {
                t.curMaxDepth = RChangeSortOrder(t.transform);
            }
            BasePanelList.Add(t);
        }

        public void OnlyPopBasePanel(BasePanel basePanel)
        {
            // Removes only the first occurrence, and posts no event.
            int index = BasePanelList.IndexOf(basePanel);
            if (index != -1)
            {
                BasePanelList.RemoveAt(index);
            }
        }
        /// <summary>
        /// 关闭指定窗口，并释放内存
        /// </summary>
        /// <param name="window"></param>
        public void CloseWin(BasePanel window, bool isHide = false)
        {
            if (window == null) return;

            // Removes the entry for the window's type, whichever instance is registered there.
            if (dicPanelBase.ContainsKey(window.panelType))
            {
                dicPanelBase.Remove(window.panelType);
            }

            // Repeats until every occurrence of this window has left the list.
            while (BasePanelList.IndexOf(window) != -1)
            {
                int index = BasePanelList.IndexOf(window);
                // With isHide, the object is only deactivated, not destroyed.
                if (isHide)
                {
                    BasePanelList[index].gameObject.SetActive(false);
                }
                else
                {

                    GameObject.Destroy(BasePanelList[index].gameObject);
                }
                BasePanelList.RemoveAt(index);
            }
            PostTopPanelTypeChange();
        }

        /// <summary>
        /// 关闭指定类型的所有窗口，并释放内存
        /// </summary>
        /// <param name="windowName"></param>
        public void CloseWin(UIPanelTypeEnum windowName)
        {
            // Walks backwards so that RemoveAt does not shift entries that have not been visited
            // yet.
            for (int i = BasePanelList.Count; i > 0; i--)
            {
                // Destroyed panels compare equal to null and are skipped here, so they stay in the
                // list.
                if (BasePanelList[i - 1] != null && BasePanelList[i - 1].panelType == windowName)
                {
                    GameObject.Destroy(BasePanelList[i - 1].gameObject);
                    BasePanelList.RemoveAt(i - 1);
                }
            }



            if (dicPanelBase.ContainsKey(windowName))
            {
                dicPanelBase.Remove(windowName);
            }
            PostTopPanelTypeChange();
        }


        /// <summary>
        /// 把pool ( 字典集合ui窗体) 中的ui对象清空 
        /// </summary>
        public void ClearPanel()
        {
            // Destroys every live panel and empties the list and dictionary. panelPool keeps its
            // prefabs, and no change event is posted.
            for (int i = BasePanelList.Count; i > 0; i--)
            {
                if (BasePanelList[i - 1] != null)
                {
                    GameObject.Destroy(BasePanelList[i - 1].gameObject);
                }

            }

            dicPanelBase.Clear();
            BasePanelList.Clear();
        }
        #region 根据ui界面的顺序关系来调整ui的界面的深度值
        /// <summary>
        /// 递归调整子物体的的深度顺序
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static int RChangeSortOrder(Transform t)
        {
            // Uses the current top's curMaxDepth + 1, or lowDepth, as the offset.
            return RChangeSortOrder(t, GetInstance.getCurrMaxDepth());
        }
        /// <summary>
        /// 递归调整子物体的深度顺序
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public static int RChangeSortOrder(Transform t, int d)
        {
            // Adds the same offset d to every node in the subtree, not a cumulative one, and
            // returns the largest resulting value, or d if that is larger.
            int max = d;
            max = compareInt(max, ChangeSortOrder(t, d));
            if (t.childCount > 0)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform childT = t.transform.GetChild(i);
                    max = compareInt(max, RChangeSortOrder(childT, d));
                }
            }
            return max;
        }

        /// <summary>
        /// 设置渲染层级
        /// </summary>
        /// <param name="t"></param>
        /// <param name="d"></param>
        public static int ChangeSortOrder(Transform t, int d)
        {
            int max = d;
            //先判断有没有 UIPanle 组件 （区分渲染先后顺序）
            if (t.GetComponent<UIPanel>())
            {
                // The offset is added to the depth already set in the prefab, and sortingOrder is
                // then made equal to it.
                t.GetComponent<UIPanel>().depth += d;
                t.GetComponent<UIPanel>().sortingOrder = t.GetComponent<UIPanel>().depth;
                if (max < t.GetComponent<UIPanel>().depth)
                {
                    max = t.GetComponent<UIPanel>().depth;//image 会遮住子类的renderer
                }
            }

            // A Renderer on the same node has its sortingOrder shifted by the same offset.
            if (t.GetComponent<Renderer>())
            {
                t.GetComponent<Renderer>().sortingOrder += d;
                if (max < t.GetComponent<Renderer>().sortingOrder)
                {
                    max = t.GetComponent<Renderer>().sortingOrder;
                }
            }
            return max;
        }

        /// <summary>
        /// Returns the larger of the two values.
        /// </summary>
        private static int compareInt(int A, int B)
        {
            if (A < B)
            {
                return B;
            }
            return A;
        }
        #endregion
        /// <summary>
        /// 获取现在栈上最高层级UI
        /// </summary>
        /// <returns></returns>
        public int getCurrMaxDepth()
        {
            // Destroyed or null entries at the top are removed from the list while searching for
            // the live top panel.
            while (BasePanelList.Count > 0)
            {
                if (BasePanelList[BasePanelList.Count - 1] == null)
                {
                    BasePanelList.RemoveAt(BasePanelList.Count - 1);
                }
                else
                {
                    // The + 1 places the next panel strictly above every depth of the current top.
                    return BasePanelList[BasePanelList.Count - 1].curMaxDepth + 1;
                }
            }
            // When no live panel remains, stacking starts from lowDepth, which is 1000.
            return lowDepth;
        }

        /// <summary>
        /// 获取现在栈上最高层级UI的类型
        /// </summary>
        /// <returns></returns>
        public UIPanelTypeEnum getTopPanelType()
        {
            while (BasePanelList.Count > 0)
            {
                if (BasePanelList[BasePanelList.Count - 1] == null)
                {
                    BasePanelList.RemoveAt(BasePanelList.Count - 1);
                }
                else
                {
                    return BasePanelList[BasePanelList.Count - 1].panelType;
                }
            }
            // When no live panel remains, the top type is UIPanelTypeEnum.None.
            return UIPanelTypeEnum.None;
        }
        /// <summary>
        /// 获取现在栈上最高层级UI
        /// </summary>
        /// <returns></returns>
        public BasePanel getTopPanel()
        {
            while (BasePanelList.Count > 0)
            {
                if (BasePanelList[BasePanelList.Count - 1] == null)
                {
                    BasePanelList.RemoveAt(BasePanelList.Count - 1);
                }
                else
                {
                    return BasePanelList[BasePanelList.Count - 1];
                }
            }
            // When no live panel remains, the result is null.
            return null;
        }
        /// <summary>
        /// 在栈中发生变化时触发该事件 传值为当前最高层级的面板类型
        /// </summary>
        private void PostTopPanelTypeChange()
        {
            // Sends the current top panel's type, or None, to listeners through MessageCenter.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.ChangeTopPanelType, getTopPanelType());
        }

    }
}
