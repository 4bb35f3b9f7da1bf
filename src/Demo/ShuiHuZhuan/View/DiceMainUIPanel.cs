/*
 * Handles the dice game's two buttons and its user-info labels. Gain sends the gain-gold and
 * user-info requests, hides the result, blocks the buttons and queues the return to the slot
 * machine after 0.3. Continue stakes the last win again: it copies resultData.winGold into the
 * controller and the dice game's DiceBetNum, then calls DiceGame.Begin. ChangeUIState blocks or
 * restores both buttons, and the dice game calls it around each round.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 唯一的主菜单界面，所有主要功能按钮入口都通过这里进入
    /// </summary>
    public class DiceMainUIPanel : MonoBehaviour
    {

        /// <summary>
        /// 所有按钮的引用
        /// </summary>
        public GameObject ButtonGain;
        public GameObject ButtonContinue;
        /// <summary>
        /// UI上玩家资料的UILabel的引用
        /// </summary>
        public UILabel labelGold;
        public UILabel labelNick;
        public UILabel labelTotalGainNum;
        public UILabel labelTotalBetNum;

        /// <summary>
        /// UI上玩家头像的精灵对象
        /// </summary>
        public UISprite spriteAvatar;

        #region UI状态
        public enum UIState
        {
            Normal,
            Disable
        }
     
        #endregion

        void Start()
        {
            // Both handlers reach DiceGame.Instance, which DiceGame.Start assigns.
            UIEventListener.Get(ButtonGain).onClick = onGain;
            UIEventListener.Get(ButtonContinue).onClick = onContinue ;
        }

        void onGain(GameObject go)
        {
            DiceGame.Instance.panelHeGuan.PlayMo();
            RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();

            DiceGame.Instance.panelResult.Hide();
            this.labelTotalGainNum.text = "0";
            ChangeUIState(UIState.Disable);
            // ShowLaoHuJi runs from the global task queue after a 0.3 delay rather than
            // immediately.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(ShuiHuZhuanController.Instance.ShowLaoHuJi), 0.3f);

           
        }

        void onContinue(GameObject go)
        {
            // Order matters because Begin reads winGold back into DiceBetNum. For example, a win
            // of 3000 becomes the next stake of 3000, shown on both labels.
            ShuiHuZhuanController.Instance.winGold = DiceGame.Instance.resultData.winGold;
            ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().DiceBetNum = ShuiHuZhuanController.Instance.winGold;
            this.labelTotalGainNum.text = NumberUtil.ToWan(ShuiHuZhuanController.Instance.winGold);
            this.labelTotalBetNum.text = NumberUtil.ToWan(ShuiHuZhuanController.Instance.winGold);

            DiceGame.Instance.panelResult.Hide();
            ChangeUIState(UIState.Disable);
            DiceGame.Instance.Begin();
           
        }

        #region 设置玩家基本信息相关

        public void SetUserNick(string nick)
        {
            this.labelNick.text = nick;
        }

        public void SetUserAvatar(int avatarId = 1)
        {
            this.spriteAvatar.spriteName = avatarId.ToString();
        }

        public void SetUserGold(long gold)
        {
            this.labelGold.text = NumberUtil.ToWan(gold);
        }

        #endregion

        /// <summary>
        /// Reads the stake and the gain through the controller's panelDiceGame component rather
        /// than through DiceGame.Instance.
        /// </summary>
        public void UpdateUserInfo()
        {
            this.labelNick.text = User.Role.Nick;
            this.spriteAvatar.spriteName = User.Role.AvatarId.ToString();
            this.labelGold.text = NumberUtil.ToWan(User.Role.Gold);
            this.labelTotalBetNum.text = NumberUtil.ToWan(ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().DiceBetNum);
            this.labelTotalGainNum.text = NumberUtil.ToWan(ShuiHuZhuanController.Instance.panelDiceGame.GetComponent<DiceGame>().DiceTotalGainNum);
        }
        
        /// <summary>
        /// Both states touch only the two buttons; the default argument is Normal.
        /// </summary>
        public void ChangeUIState(UIState state = UIState.Normal)
        {
            if (state == UIState.Normal)
            {

                ButtonGain.GetComponent<BoxCollider>().center = Vector3.zero;
                ButtonContinue.GetComponent<BoxCollider>().center = Vector3.zero;
        
                ButtonGain.transform.Find("ButtonGainFaker").gameObject.SetActive(false);
                ButtonContinue.transform.Find("ButtonContinueFaker").gameObject.SetActive(false);
            }
            else if (state == UIState.Disable)
            {
                // Moving each BoxCollider center 10000 units out on every axis keeps clicks from
                // reaching the button while its Faker child covers it. Normal puts the center back
                // at zero.
                ButtonGain.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
                ButtonContinue.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
        
                ButtonGain.transform.Find("ButtonGainFaker").gameObject.SetActive(true);
                ButtonContinue.transform.Find("ButtonContinueFaker").gameObject.SetActive(true);
            }
        }
   
    }
}
