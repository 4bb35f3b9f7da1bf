/*
 * Removes its own game object 3 seconds after Start. The this != null check skips Destroy if the
 * component is already gone when the task runs.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.WorldBoss
{
    /// <summary>
    /// 掉血特效
    /// </summary>
    public class DiaoXuePanel : MonoBehaviour 
    {
        // Use this for initialization
        void Start () 
        {
            GlobalTaskQueue.AddTask(() =>
            {
                if (this != null)
                {
                    Destroy(this.gameObject);
                }
            }, 3f);
        }
    }
}
