/*
 * Pops up a panel showing a single number, such as the reward gold passed from WorldBossTitle, and
 * closes it automatically. Show creates the panel only once; while it exists, further calls just
 * raise its depth and leave the number unchanged.
 */
using SOLMEREN;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.WorldBoss
{
    public class ZhuanFanLePanel : MonoBehaviour
    {
        public static GameObject instance = null;
        public UILabel mLabel_Num;

        void Start()
        {
        }

        public static ZhuanFanLePanel GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<ZhuanFanLePanel>();
        }

        public static void Show(long type)
        {
            if (instance == null)
            {
                GameObject go = ResManager.Load(ResPrefabEnum.ZhuanFanLePanel);
                instance = Instantiate<GameObject>(go);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                GetOne().SetInfo(type);

            }
            instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();

        }

        public void SetInfo(long type)
        {
            mLabel_Num.text = type.ToString();
            // Queues Close with a 4f delay; the Unity null check skips Close if the panel was
            // already destroyed.
            GlobalTaskQueue.AddTask(() => { if (this) { Close(); } }, 4f, string.Empty);
        }


        /// <summary>
        /// Resetting instance lets a later Show create a fresh panel.
        /// </summary>
        private void Close()
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
