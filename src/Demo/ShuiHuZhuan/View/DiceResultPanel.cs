/*
 * Shows the outcome of a dice round and, on a loss, sends play back to the slot machine. Show
 * picks the win or lose label by the sign of winGold. A loss queues gotoLaoHuJi and Hide after 2,
 * while a win leaves the panel up.
 */
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 游戏结束界面的显示与隐藏控制
    /// </summary>
    public class DiceResultPanel : MonoBehaviour
    {
        /// <summary>
        /// 当前界面自身的实例引用
        /// </summary>
        static DiceResultPanel Instance;

        /// <summary>
        /// 界面显示的输赢结果UILabel
        /// </summary>
        public GameObject labelWin;
        public GameObject labelLose;

        // Use this for initialization
        void Start()
        {
            Instance = this.gameObject.GetComponent<DiceResultPanel>();
        }

        /// <summary>
        /// 当前界面的显示触发接口
        /// </summary>
        /// <param name="winGold">安照服务器下发输赢数额来显示结果</param>
        public void Show(long winGold)
        {
            this.gameObject.SetActive(true);
            // Zero is treated as a loss.
            if (winGold > 0)
            {
                this.labelLose.SetActive(false);
                this.labelWin.SetActive(true);
                this.labelWin.GetComponent<UILabel>().text = "+" + winGold;
            }
            else
            {
                this.labelWin.SetActive(false);
                this.labelLose.SetActive(true);
                // A loss shows the round's stake rather than winGold, e.g. a DiceBetNum of 5000
                // shows "-5000".
                this.labelLose.GetComponent<UILabel>().text = "-" + ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().DiceBetNum;
                //如果是输则系统判断已下注金额进入随机小游戏
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(gotoLaoHuJi), 2f);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(Hide), 2f);

            }

        }

        public void gotoLaoHuJi()
        {
            ShuiHuZhuanController.Instance.ShowLaoHuJi();
            DiceGame.Instance.panelHeGuan.PlayMo();
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
