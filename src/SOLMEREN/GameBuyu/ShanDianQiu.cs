/*
 * Spawns a lightning ball effect at a local position under the Water node and removes it 1.8
 * seconds later through GlobalTaskQueue rather than a coroutine.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class ShanDianQiu : MonoBehaviour
    {
        private void Start1()
        {
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(lateDestroy),1.8f);
        }

        void lateDestroy()
        {
            Object.Destroy(gameObject);
        }

        /// <summary>
        /// Start1 is private and is reached only through this method, after the position is set.
        /// </summary>
        public static void ShowShanDianQiu(Vector3 pos)
        {
            var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_ShanDianQiu);
            var instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
            instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = pos;
            instance.GetComponent<ShanDianQiu>().Start1();        
        }
    }
}
