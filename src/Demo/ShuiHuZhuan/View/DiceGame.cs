/*
 * Runs one dice round using state shared with ShuiHuZhuanController. Begin takes the controller's
 * winGold as the stake and starts delayBegin, which shakes the cup, opens betting and plays an
 * urging sound every six seconds while betting stays open. Kai needs resultData filled beforehand.
 * It reveals the dice, logs the result, writes the win back to the controller, and then either
 * hands a loss to the result panel or plays the win animation. Both paths then re-enable the main
 * UI.
 */
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 内部场景的程序总控器，所有主要界面的逻辑都在这里出发
    /// </summary>
    public class DiceGame : MonoBehaviour
    {
        /// <summary>
        /// 当前类的实例引用，用以静态访问方式
        /// </summary>
        public static DiceGame Instance;

        //Common Game UIPanel
        public RecordPanel panelRecord;
        public ShaiZiPanel panelShaiZi; 
        public HeGuanPanel panelHeGuan;
        public BetPanel panelBet;
        public DiceResultPanel panelResult;
        public DiceMainUIPanel panelMainUI;

        /// <summary>
        /// Stake of the current round. Begin and DiceMainUIPanel.onContinue both set it from the
        /// controller's winGold, and DiceResultPanel shows it as the amount lost.
        /// </summary>
        public long DiceBetNum;

        public long DiceTotalGainNum;

        /// <summary>
        /// DateTime ticks (100 ns each) taken when betting opened; delayBegin measures elapsed time
        /// from it.
        /// </summary>
        public long canBetTicks;

        public bool canBetState = true;

        public UserShaiZiResult resultData = new UserShaiZiResult();

        private void Start()
        {
            // Other panels reach this component through the static Instance, so they depend on
            // this Start having run.
            Instance = this.gameObject.GetComponent<DiceGame>();
            Clear();
        }

        public void Clear()
        {
            panelResult.Hide();
            panelShaiZi.Hide();
            panelBet.yuanBao.SetActive(false);
        }

        public void Begin()
        {
            DiceBetNum = ShuiHuZhuanController.Instance.winGold;
            this.panelMainUI.UpdateUserInfo();
            // Betting stays closed through the shake animation; delayBegin sets it back to true
            // afterwards.
            this.canBetState = false;
            StartCoroutine(delayBegin());
        }

        IEnumerator delayBegin()
        {
            Clear();
            this.panelMainUI.ChangeUIState(DiceMainUIPanel.UIState.Disable);
            this.panelHeGuan.PlayYao();
            yield return new WaitForSeconds(2.9f);
            SoundSHZ.PlaySound("bibei_yaowanshaizi", 0f);
            this.panelHeGuan.PlayMo();

            this.canBetState = true;
            this.canBetTicks = DateTime.Now.Ticks;
            this.panelBet.BeginBetFlash();
            while (true)
            {
                yield return new WaitForSeconds(6f);
                // Integer division by 10,000,000 ticks per second yields whole seconds, e.g.
                // 65,000,000 ticks gives 6.
                float time = (DateTime.Now.Ticks - this.canBetTicks) / 10000000;
                // After each six-second wait the elapsed time already exceeds 2, so the loop keeps
                // urging for as long as canBetState stays true and ends once something clears it.
                if (canBetState && time > 2f)
                {
                    SoundSHZ.PlayCuiCu();
                }
                else
                {
                    break;
                }
            }
    
        }
      
        public void Kai()
        {
            StartCoroutine(delayKai());
        }

        IEnumerator delayKai()
        {
            panelShaiZi.SetValue(this.resultData.shaizi1, this.resultData.shaizi2);
            panelShaiZi.ShowShangShai();
            this.panelHeGuan.PlayDaKai();
            yield return new WaitForSeconds(1f);
 
            this.panelRecord.AddRecord((SzTypeEnum)resultData.betType);
            this.panelShaiZi.ShowQianShai((SzTypeEnum)resultData.betType);

            // The round's win becomes the controller's winGold, which onContinue later reuses as
            // the next stake.
            ShuiHuZhuanController.Instance.winGold = this.resultData.winGold;
            this.DiceTotalGainNum =  this.resultData.winGold;
            this.panelMainUI.UpdateUserInfo();
            
            // Zero counts as a loss. Only this branch sets OnceWorkDone, and DiceResultPanel.Show
            // queues the slot-machine return for it.
            if (this.resultData.winGold <= 0)
            {
                this.panelHeGuan.PlayKaiXin();
                this.panelResult.Show(resultData.winGold);
                ShuiHuZhuanController.Instance.OnceWorkDone = true;
                yield return new WaitForSeconds(2f);
            }
            else
            {
                this.panelResult.Show(resultData.winGold);
                // CalcUtil.isRandomDo(50) chooses which of the two dealer reactions plays on a
                // win.
                if (CalcUtil.isRandomDo(50))
                {
                    this.panelHeGuan.PlayNu();
                }
                else
                {
                    this.panelHeGuan.PlayKu();
                }
                this.panelBet.WinAnimate(resultData.betType, resultData.beishu);
                yield return new WaitForSeconds(2f);
                this.panelHeGuan.PlayMo();
            }
            this.panelMainUI.ChangeUIState(DiceMainUIPanel.UIState.Normal);
            
        }
    }
}
