/*
 * Removes its own GameObject 2 s after Start; the check skips the Destroy if the object is already
 * gone.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.WorldBoss{
    public class ShouJiPanel:MonoBehaviour {

        void Start() {
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                if (this) {
                    Destroy(gameObject);
                }
            }),2);
        }
        
    }
}
