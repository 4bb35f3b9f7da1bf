/*
 * Spawns a one-off effect prefab under the Water node at a given local position and destroys it
 * 2.5 seconds later. ShowShanDianQiu instantiates and places the object, then calls Start1 by
 * hand. Start1 is not a Unity message, so only that call schedules the removal.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.View
{
    public class ShanDianQiu : MonoBehaviour
    {
        void Start1()
        {
            // The delayed destroy goes through GlobalTaskQueue rather than a coroutine on this
            // object.
            GlobalTaskQueue.AddTask(delegate() { lateDestroy(); }, 2.5f);
        }

        void lateDestroy()
        {
            Object.Destroy(this.gameObject);
        }

        public static void ShowShanDianQiu(Vector3 pos)
        {
            GameObject temp =
                ResManager.getOne().Load(ResKey.Buyu_FX_ShaDianQiu) as GameObject;
            GameObject go = GameObject.Instantiate(temp) as GameObject;
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = pos;
            go.GetComponent<ShanDianQiu>().Start1();
        }
    }
}
