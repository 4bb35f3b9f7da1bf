/*
 * Shows one of three animated messages when the world boss leaves and closes the panel after 5 s.
 * Show creates the panel once and stores its GameObject in the static instance. On every call it
 * puts the panel at the top depth and passes type to SetSpineAimInfo. Close clears instance so the
 * next Show builds a new panel.
 */
using SOLMEREN.Lib;
using UnityEngine;
using DevelopEngine;
using Demo.Common.Model;

namespace SOLMEREN.WorldBoss
{
    public class WorldBossLeavePanel : BasePanel
    {
        public static GameObject instance = null;

        void Start()
        {
        }

        public static WorldBossLeavePanel GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<WorldBossLeavePanel>();
        }

        public static void Show(int type)
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.WorldBossLeavePanel, true, true).gameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();

            GetOne().SetSpineAimInfo(type);
        }

        void SetSpineAimInfo(int type) {
            // type 3 picks "henyihan", 5 picks "yibeibuhuo", and any other value picks
            // "2fenzhonghou". The child is switched off and on again so it restarts even if
            // already active. Every call queues its own 5 s close, so the earliest pending one
            // closes the panel.
            string name = type == 3 ? "henyihan" : (type == 5 ? "yibeibuhuo" : "2fenzhonghou");
            GameObject aim = transform.Find(name).gameObject;
            aim.SetActive(false);
            aim.SetActive(true);

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    Close();
                }
            }), 5f);
        }
        private void Close()
        {
            instance = null;
            Destroy(gameObject);
        }

    }


}
