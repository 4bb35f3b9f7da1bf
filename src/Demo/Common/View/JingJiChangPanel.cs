/*
 * Lobby hub for the arena modes. Back returns to the main panel and 8Ren opens the JJC type panel.
 * LongGong enters through GameListPanel, and DaJiang opens the DaJiang panel. Both of those record
 * the next hall panel to show. The rmb object is shown or hidden from the SDK flag at Start.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class JingJiChangPanel : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject Button8Ren;
        public GameObject ButtonLongGong;
        public GameObject ButtonDaJiang;

        public GameObject rmb;

        /// <summary>
        /// Resolves through HallController's JingJiChangPanel reference rather than a static
        /// instance, so it depends on HallController being available.
        /// </summary>
        public static JingJiChangPanel GetOne()
        {
            return HallController.GetOne().JingJiChangPanel.GetComponent<JingJiChangPanel>();
        }


        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(Button8Ren).onClick = on8Ren;
            UIEventListener.Get(ButtonLongGong).onClick = onLongGong;
            UIEventListener.Get(ButtonDaJiang).onClick = onDaJiang;

            if (SdkConnect.SdkOthers.isNeedShowRMB())
            {
                rmb.SetActive(true);
            }
            else
            {
                rmb.SetActive(false);
            }

        }

        void onBack(GameObject go)
        {
            HallController.GetOne().ShowMainPanel();
        }

        void on8Ren(GameObject go)
        {
            HallController.GetOne().ShowJJCTypePanel();
        }

        void onLongGong(GameObject go)
        {
            // SelectGame receives this button, so the button must carry whatever game data
            // GameListPanel reads from it.
            GameListPanel.GetOne().SelectGame(go);
            HallController.needShowPanel = ShowPanel.ShowPanel_JingJiChang;
        }

        void onDaJiang(GameObject go)
        {
            HallController.GetOne().ShowDaJiangPanel();
            HallController.needShowPanel = ShowPanel.ShowPanel_DaJiangSai;
        }
    }
}
