/*
 * Offers two ways to go on after a win: collect the score, or switch to the DiceGame panel. show
 * fills the gold label, and in auto state it schedules autoNextRound through GlobalTaskQueue one
 * second later. That call collects the score and starts the next round without input.
 */
using Demo.ShuiHuZhuan.Network;
using UnityEngine;
using Demo.Lib;
using static Demo.ShuiHuZhuan.Model.User;

namespace Demo.ShuiHuZhuan.View
{
    public class RewardScorePanel : MonoBehaviour
    {
        public GameObject ButtonGetScore;
        public GameObject ButtonGetScore1;
        public GameObject ButtonDice;

        public UILabel labelGold;
	
        void Start () {
            UIEventListener.Get(ButtonGetScore).onClick = onGetScore;
            UIEventListener.Get(ButtonGetScore1).onClick = onGetScore;
            UIEventListener.Get(ButtonDice).onClick = onDice;
        }

        private void onGetScore(GameObject go)
        {
            ShuiHuZhuanController.Instance.panelUI.onShouFen();
            ShuiHuZhuanController.Instance.panelLine.TurnOffAllLight();
            // The gold is added locally and shown at once; the server is told afterwards by the
            // gain request.
            Role.Gold += ShuiHuZhuanController.Instance.winGold;
            ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
            RequestSender.Instance.Send_GAIN_GOLD_REQUEST();

            this.gameObject.SetActive(false);
        }

        private void onDice(GameObject go)
        {
            // Hides the slot panel, shows the DiceGame panel and switches off the auto-state UI
            // before Begin starts that game.
            ShuiHuZhuanController.Instance.panelShuiHuZhuan.SetActive(false);
            ShuiHuZhuanController.Instance.panelDiceGame.SetActive(true);
            ShuiHuZhuanController.Instance.panelUI.SetAutoStateUI(false);
            ShuiHuZhuanController.Instance.panelLine.TurnOffAllLight();
            this.gameObject.SetActive(false);

            ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().Begin();
        }

        public void show(long gold)
        {
            // NumberUtil.ToWan formats the amount before the panel becomes visible.
            labelGold.text = NumberUtil.ToWan(gold);
            this.gameObject.SetActive(true);
            if (ShuiHuZhuanController.Instance.IsAutoState)
            {
                GlobalTaskQueue.AddTask(autoNextRound, 1f);
            }
        }

        public void autoNextRound()
        {
            // Checked again because during the one-second delay the player may have pressed a
            // button, which hides the panel, or left auto state.
            if (gameObject.activeSelf && ShuiHuZhuanController.Instance.IsAutoState)
            {
                // onGetScore never reads its argument, so null is passed.
                onGetScore(null);
                ShuiHuZhuanController.Instance.panelUI.onStart(null);
            }
        }
    }
} 
