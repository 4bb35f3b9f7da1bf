/*
 * Keeps the need-score and reward labels in step with DaoDanDuoBaoModel. Start fills them once and
 * subscribes to UpdateNeedScore events, and OnDestroy removes the same handler.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using GalveDor;

namespace SOLMEREN.DaoDanDuoBao
{
    public class DuoBaoProgressPanel : MonoBehaviour
    {
        public UISprite sptIcon;
        public UILabel lblRewardNum;
        public UILabel lblNeedScore;
        public GameObject btnEnd;

        void Start()
        {
            // Marks DaoDanDuoBao as the hall's pending panel. DaoDanDuoBaoPanel's close resets
            // this value to None.
            HallController.needShowPanel = ShowPanel.DaoDanDuoBao;
            UIEventListener.Get(btnEnd).onClick = OnEndGame;
            // Passes null because the handler ignores its argument and reads both values from the
            // model.
            UpdateNeedData(null);
            sptIcon.spriteName = Singleton<CfgModel>.Instance.GetCfgItem((int)Singleton<DaoDanDuoBaoModel>.Instance.curType).PicID.ToString();
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UpdateNeedScore, UpdateNeedData);
        }

        private void UpdateNeedData(object o)
        {
            lblNeedScore.SetText(Singleton<DaoDanDuoBaoModel>.Instance.CalCurTargeNeedScore().ToString());
            lblRewardNum.SetText("x" + Singleton<DaoDanDuoBaoModel>.Instance.GetCurTargeCanRewardNum().ToString());
        }

        //退出炸金蛋
        private void OnEndGame(GameObject go)
        {
            // Asks for confirmation with message 17001021. The give-up request is sent only from
            // the confirm callback, so backing out sends nothing.
            MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17001021), MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, null, null, null, null, null, null, null, (g2) =>
            {
                Singleton<DaoDanDuoBaoNet>.Instance.SendDaoDanDuoBaoGiveUpReq();
            }
            );
        }

        void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UpdateNeedScore, UpdateNeedData);
        }
    }
}
