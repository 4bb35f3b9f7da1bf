/*
 * In-game version of the arena menu. Back only hides this panel. The 8Ren and DaJiang buttons each
 * send a leave-table request, record which hall panel to open next, and report the click through
 * UserCommitBtn. The rmb object follows the SDK flag at Start.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.View
{
    public class JingJiChangPanelInGame : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject Button8Ren;
        public GameObject ButtonDaJiang;

        public GameObject rmb;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(Button8Ren).onClick = on8Ren;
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
            gameObject.SetActive(false);
        }

        void on8Ren(GameObject go)
        {   
            // The leave request is sent first. needShowPanel then records where the hall should
            // land for the 8-player mode.
            GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
            HallController.needShowPanel = ShowPanel.ShowPanel_JJC8Ren;
            UserCommitBtn.CommitCheckBtn(CommitButtonType.EightPeopleBtn, 1);
        }

        void onPk2DanTou(GameObject go)
        {
            MessageToast.Show("暂未开放");
        }

        void onDaJiang(GameObject go)
        {
            // Same sequence as on8Ren, but it targets the grand-prix panel and reports a different
            // button type.
            GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
            HallController.needShowPanel = ShowPanel.ShowPanel_DaJiangSai;
            UserCommitBtn.CommitCheckBtn(CommitButtonType.GrandPrixBtn, 1);
        }
    }
}
