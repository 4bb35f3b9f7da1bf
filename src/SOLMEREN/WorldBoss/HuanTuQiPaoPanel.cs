/*
 * Shows a bubble effect under the UI resolution root and removes it again. Show instantiates the
 * prefab at the root's origin with unit scale and no rotation. It gives the UIPanel the current
 * maximum depth as both depth and sorting order. Start then destroys the object 3 seconds later.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.WorldBoss
{
    /// <summary>
    /// 环形气泡
    /// </summary>
    public class HuanTuQiPaoPanel : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            GlobalTaskQueue.AddTask(() =>
            {
                if (this != null)
                {
                    Destroy(this.gameObject);
                }
            }, 3f);
        }
        public static void Show()
        {
            var prefab = ResManager.Load(ResPrefabEnum.HuanTuQiPaoPanel);
            var go = Object.Instantiate(prefab);
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
            go.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
        }
    }
}
