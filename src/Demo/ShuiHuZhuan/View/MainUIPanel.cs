/*
 * Drives the slot machine's main menu: button wiring, the fold-out more menu, sound toggling, chip
 * selection and the start flow. RefreshBetList picks four chip values from the player's gold, and
 * onBet turns the chosen chip into totalBetNum at nine times its value. Starting sets the Running
 * state, then a coroutine polls the controller's OnceWorkDone. Once it is set, the coroutine
 * checks the stake against gold, sends the start request, launches the controller's DoIt coroutine
 * and deducts the stake locally. Auto mode is a flag on the controller, set through
 * SetAutoStateUI. Update rewrites a displayed jackpot number every 100 frames.
 */
using Demo.Common.View;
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
    /// 唯一的主菜单界面，所有主要功能按钮入口都通过这里进入
    /// </summary>
    public class MainUIPanel : MonoBehaviour
    {

        /// <summary>
        /// 所有按钮的引用
        /// </summary>
        public GameObject ButtonMall;
        public GameObject ButtonBuy;
        public GameObject ButtonHelp;
        public GameObject ButtonMore;
        public GameObject ButtonMoreClose;
        public GameObject ButtonSound;
        public GameObject ButtonExit;
        public GameObject ButtonAuto;
        public GameObject ButtonStart;
        public GameObject ButtonBet;
        public GameObject ButtonBetClose;
        public GameObject BetList;
        public GameObject[] ButtonBetList;
        public GameObject panelAuto;
        public GameObject fxShoufen;
        /// <summary>
        /// UI上玩家资料的UILabel的引用
        /// </summary>
        public UILabel labelGold;
        public UILabel labelNick;
        public UILabel labelSingleBetNum;
        public UILabel labelFakeSingleBetNum;
        public UILabel labelTotalBetNum;
        public UILabel labelJiangChi;

        /// <summary>
        /// UI上玩家头像的精灵对象
        /// </summary>
        public UISprite spriteAvatar;

        #region UI状态
        public enum UIState
        {
            //初始开始时可进行各种操作
            Normal,
            //游戏进行中
            Running,
            //在游戏进行中点击自动时不能取消
            CanStop
        }

        /// <summary>
        /// onStart checks this and launches a new start coroutine only in Normal.
        /// </summary>
        UIState userState;
        #endregion

        bool isSoundOn;

        /// <summary>
        /// 是否打开了压住下拉框
        /// </summary>
        private bool isShowBetList;

        /// <summary>
        /// Start sets this to false and applies it, so the more menu begins closed.
        /// </summary>
        bool isShowMore = true;

        /// <summary>
        /// 筹码的数值列表
        /// </summary>
        List<long> betDataList = new List<long> { 0L, 0L, 0L, 0L };

        /// <summary>
        /// Set only by onBet, as nine times the chosen chip; it stays 0 until a chip is chosen.
        /// </summary>
        long totalBetNum = 0L;

        void Start()
        {


            UIEventListener.Get(ButtonMall).onClick = onMall;
            UIEventListener.Get(ButtonBuy).onClick = onMall;
            UIEventListener.Get(ButtonHelp).onClick = onHelp;
            UIEventListener.Get(ButtonMore).onClick = onMore;
            UIEventListener.Get(ButtonMoreClose).onClick = onMore;
            UIEventListener.Get(ButtonSound).onClick = onSound;
            UIEventListener.Get(ButtonExit).onClick = onExit;
            UIEventListener.Get(ButtonAuto).onClick = onAuto;
            UIEventListener.Get(panelAuto).onClick = onNotAuto;
            UIEventListener.Get(ButtonStart).onClick = onStart;
            UIEventListener.Get(ButtonBet).onClick = onButtonBet;
            UIEventListener.Get(ButtonBetClose).onClick = onButtonBet;


            //此时要从数据接口获取玩家音效开关值
            this.isSoundOn = Window_Setting.GetMusicSwith();

            // Only the music switch seeds isSoundOn; onSound later writes the same value to both
            // the music and the sound switches.
            setSoundSprite();

            isShowMore = false;
            setMenuState(isShowMore);
            //默认关闭赌注列表
            isShowBetList = false;
            BetList.SetActive(isShowBetList);
        }

        /// <summary>
        /// 充值中心
        /// </summary>
        /// <param name="go"></param>
        void onMall(GameObject go)
        {
            closeMore();
            Window_Mall.show(0);
        }
        void onHelp(GameObject go)
        {
            closeMore();
            ShuiHuZhuanController.Instance.panelHelp.Show();
        }
        #region 更多菜单
        void onMore(GameObject go)
        {
            isShowMore = !isShowMore;
            setMenuState(isShowMore);
        }

        private void closeMore()
        {
            if (isShowMore)
            {
                isShowMore = false;
                setMenuState(isShowMore);
            }
        }

        private void setMenuState(bool isOpen)
        {
            // Visibility follows the isShowMore field, so callers update that field before
            // calling.
            ButtonMoreClose.SetActive(isShowMore);
            ButtonSound.SetActive(isShowMore);
            ButtonExit.SetActive(isShowMore);
        }

        void onSound(GameObject go)
        {
            this.closeMore();
            this.isSoundOn = !this.isSoundOn;
            Window_Setting.SetMusicSwith(this.isSoundOn);
            Window_Setting.SetSoundSwith(this.isSoundOn);
            setSoundSprite();
        }

        private void setSoundSprite()
        {
            if (this.isSoundOn)
            {
                this.ButtonSound.transform.GetComponent<UISprite>().spriteName = "anniu-shengyin";
            }
            else
            {
                this.ButtonSound.transform.GetComponent<UISprite>().spriteName = "anniu-wusheng";
            }
        }

        void onExit(GameObject go)
        {
            Window_Loading.show(0, string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
        }

        


        #endregion

        #region 自动按钮相关
        /// <summary>
        /// 自动开始与取消自动开始的选择
        /// </summary>
        /// <param name="go"></param>
        void onAuto(GameObject go)
        {
            closeMore();
            SetAutoStateUI(true);
            // If the reels are running, only the auto flag and its UI change here. Otherwise the
            // start handler is called with a null sender.
            if (!ShuiHuZhuanController.Instance.IsAllRunning)
            {
                //如果表盘没有在运转则自动触发开始按钮
                onStart(null);
            }
        }

        /// <summary>
        /// panelAuto covers the auto button while auto is on, and clicking it calls this to turn
        /// auto off.
        /// </summary>
        void onNotAuto(GameObject go)
        {
            closeMore();
            SetAutoStateUI(false);
        }
        #endregion
        


        #region 开始按钮

        public void onStart(GameObject go)
        {
            // Clicks arriving in Running or CanStop are ignored, so from here only one
            // waitForStart coroutine can be started until the state returns to Normal.
            if (userState == UIState.Normal)
            {
                StartCoroutine(waitForStart());
            }
        }

        IEnumerator waitForStart()
        {
            // Switching to Running first blocks further starts and the bet and auto buttons while
            // the coroutine waits.
            this.ChangeUIState(UIState.Running);

            // Polls every 0.1 s until the controller reports OnceWorkDone, so a start pressed
            // during a spin waits for it to finish.
            while (true)
            {
                //等待表盘停止
                if (ShuiHuZhuanController.Instance.OnceWorkDone)
                {
                    //先判断赌注是否超过当前金币值
                    if (totalBetNum > User.Role.Gold || totalBetNum < 90)
                    {
                        // The stake must be affordable and at least 90. totalBetNum is 0 when gold
                        // is below 900 and every chip is 0, so that case lands here too. The state
                        // is reset and auto mode is switched off before the toast.
                        this.ChangeUIState(UIState.Normal);
                        SetAutoStateUI(false);
                        MessageToast.Show("金币不足", MessageToast.speed.normal, "[73BDEE]");
                        yield break;
                    }

                    closeMore();
                    // The request, the DoIt coroutine and the local deduction all happen in the
                    // same frame, so gold drops before any reply arrives. For example, 10000 gold
                    // with a 4500 stake shows 5500.
                    RequestSender.Instance.Send_START_SHZ_REQUEST(totalBetNum);
                    StartCoroutine(ShuiHuZhuanController.Instance.DoIt());
                    User.Role.Gold -= totalBetNum;
                    // UpdateUserInfo also reruns RefreshBetList, so the chip tiers follow the
                    // reduced gold.
                    this.UpdateUserInfo();
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        #endregion

        #region 投注列表相关
        void onButtonBet(GameObject go)
        {
            closeMore(); 
            isShowBetList = !isShowBetList;
            BetList.SetActive(isShowBetList);
        }

        public void RefreshBetList()
        {
            //再刷新对应列表
            long gold = User.Role.Gold;
            // The first cascade sets four chip values by gold tier: at least 20,000,000,
            // 5,000,000, 2,000,000 or 500,000, and otherwise 100/500/1000/5000. Only the top tier
            // also rewrites labelGold, here in the ToWan format.
            if (gold >= 20000000)
            {
                betDataList[0] = 10000;
                betDataList[1] = 50000;
                betDataList[2] = 100000;
                betDataList[3] = 500000;
                this.labelGold.text = NumberUtil.ToWan(User.Role.Gold);
            }
            else if (gold >= 5000000)
            {
                betDataList[0] = 5000;
                betDataList[1] = 10000;
                betDataList[2] = 50000;
                betDataList[3] = 100000;
            }
            else if (gold >= 2000000)
            {
                betDataList[0] = 1000;
                betDataList[1] = 5000;
                betDataList[2] = 10000;
                betDataList[3] = 50000;
            }
            else if (gold >= 500000)
            {
                betDataList[0] = 500;
                betDataList[1] = 1000;
                betDataList[2] = 5000;
                betDataList[3] = 10000;
            }
            else
            {
                betDataList[0] = 100;
                betDataList[1] = 500;
                betDataList[2] = 1000;
                betDataList[3] = 5000;
            }

            // The second cascade overrides low balances and moves the list down. At 50000 gold or
            // more the default position is kept.
            this.BetList.transform.localPosition = new Vector3(68F, -170f,0f);
            // Below 900 no chip is offered: all four values become 0.
            if (gold < 900)
            {
                betDataList[0] = 0;
                betDataList[1] = 0;
                betDataList[2] = 0;
                betDataList[3] = 0;
                this.BetList.transform.localPosition = new Vector3(68F, -370f, 0f);
            }
            else if (gold < 5000)
            {
                // For example, 3000 gold gets 100/500/1000/5000 from the first cascade, then all
                // 100 here at y = -320.
                betDataList[0] = 100;
                betDataList[1] = 100;
                betDataList[2] = 100;
                betDataList[3] = 100;
                this.BetList.transform.localPosition = new Vector3(68F, -320f, 0f);
            }
            else if (gold < 50000)
            {
                // For example, 20000 gold ends with 100, 100, 100, 500 at y = -270.
                betDataList[0] = 100;
                betDataList[1] = 100;
                betDataList[2] = 100;
                betDataList[3] = 500;
                this.BetList.transform.localPosition = new Vector3(68F, -270f, 0f);
            }

            for (int i = 0; i < 4; i++)
            {
                // Zero-valued chips get an empty label. Each button stores its index through
                // GameObjectData so onBet can look up the value, and the click handler is
                // reassigned on every refresh.
                ButtonBetList[i].GetComponent<UILabel>().text = betDataList[i] > 0 ? betDataList[i].ToString() : string.Empty;
                GameObjectData.Get(ButtonBetList[i]).SetValue(i);
                UIEventListener.Get(ButtonBetList[i]).onClick = onBet;
            }
        }

        void onBet(GameObject button)
        {
            this.closeMore();
            // The index comes from GameObjectData, so RefreshBetList must have run before any chip
            // is clicked.
            int index = (int)GameObjectData.Get(button).GetValue();
            long gold = betDataList[index];

            labelSingleBetNum.text = gold.ToString();
            labelFakeSingleBetNum.text = gold.ToString();
            labelTotalBetNum.text = NumberUtil.ToWan(gold * 9);
            // The stake is nine times the chip; for example, a 500 chip makes 4500, shown through
            // ToWan.
            totalBetNum = gold * 9;

            this.isShowBetList = false;
            BetList.SetActive(isShowBetList);
        }

        public void AutoBetMax()
        {
            //自动筹码获取最大一档
            for (int i = betDataList.Count-1; i > 0; i--)
            {
                // Walks from the last chip down to index 1 and takes the first whose nine-times
                // stake fits the gold. With 20000 gold and chips 100/100/100/500, 4500 fits, so
                // the 500 chip is chosen. If none fits, nothing changes.
                if (betDataList[i] * 9 <= User.Role.Gold)
                {
                    onBet(ButtonBetList[i]);
                    break;
                }
            }
        }
        #endregion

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
            this.labelGold.text = gold.ToString();
        }

        #endregion

        public void UpdateUserInfo()
        {
            this.labelNick.text = User.Role.Nick;
            this.spriteAvatar.spriteName = User.Role.AvatarId.ToString();
            this.labelGold.text = User.Role.Gold.ToString();
            // Refreshing the chip list first means any onBet below reads the new tier values.
            this.RefreshBetList();
            // Picks the first chip only while no stake has been chosen. When gold is below 900
            // that chip is 0, so totalBetNum stays 0.
            if (totalBetNum == 0)
            {
                onBet(ButtonBetList[0]);
            }
        }




        public void ChangeUIState(UIState state = UIState.Normal)
        {
            // userState is stored first so onStart sees the new state. Running and CanStop apply
            // identical blocking to the auto, bet and start buttons.
            userState = state;
            if (state == UIState.Normal)
            {
                this.ButtonAuto.GetComponent<BoxCollider>().center = Vector3.zero;
                this.ButtonBet.GetComponent<BoxCollider>().center = Vector3.zero;
                this.ButtonStart.GetComponent<BoxCollider>().center = Vector3.zero;

                this.ButtonStart.transform.Find("ButtonFaker").gameObject.SetActive(false);
                this.ButtonBet.transform.Find("ButtonFaker").gameObject.SetActive(false);
                this.ButtonAuto.transform.Find("ButtonFaker").gameObject.SetActive(false);
            }
            else if (state == UIState.Running)
            {
                // Pushing the collider center 10000 units away on each axis takes the button out
                // of click range, while its ButtonFaker child is shown over it.
                this.ButtonAuto.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
                this.ButtonBet.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
                this.ButtonStart.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;

                this.ButtonStart.transform.Find("ButtonFaker").gameObject.SetActive(true);
                this.ButtonBet.transform.Find("ButtonFaker").gameObject.SetActive(true);
                this.ButtonAuto.transform.Find("ButtonFaker").gameObject.SetActive(true);
            }
            else if (state == UIState.CanStop)
            {
                this.ButtonAuto.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
                this.ButtonBet.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;
                this.ButtonStart.GetComponent<BoxCollider>().center = UnityEngine.Vector3.one * 10000;

                this.ButtonStart.transform.Find("ButtonFaker").gameObject.SetActive(true);
                this.ButtonBet.transform.Find("ButtonFaker").gameObject.SetActive(true);
                this.ButtonAuto.transform.Find("ButtonFaker").gameObject.SetActive(true);
            }
        
        }

        public void SetAutoStateUI(bool isAuto)
        {
            // Both the real label and the one under ButtonFaker change, so the text stays right
            // while the button is blocked. With auto on it reads 手动 (manual), otherwise 自动 (auto).
            this.ButtonAuto.transform.Find("Label").GetComponent<UILabel>().text = isAuto ? "手动" : "自动";
            this.ButtonAuto.transform.Find("ButtonFaker/FakeAutoLabel").GetComponent<UILabel>().text = isAuto ? "手动" : "自动";
            // The auto flag lives on the controller, not in this panel.
            ShuiHuZhuanController.Instance.IsAutoState = isAuto;
            this.panelAuto.SetActive(isAuto);
        }

        
        public void onShouFen()
        {
            closeMore();
            this.fxShoufen.SetActive(true);
            SoundSHZ.PlaySound("lingqujiangli",0f);
            // The global task queue hides the effect again after a delay of 1.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                this.fxShoufen.SetActive(false);
            }), 1);
        }

        int frame = 0;
        void Update()
        {
            // On every 100th frame, counting from frame 0, the jackpot label gets a fixed base
            // plus a random int in [10000000, 90000000); the int overload of Range excludes its
            // maximum.
            if (frame++ % 100 == 0)
            {
                long x = 65323220000000L + UnityEngine.Random.Range(10000000, 90000000); 
                SetJiangChi(x);
            }
        }

        public void SetJiangChi(long num)
        {
            this.labelJiangChi.text = num.ToString();
        }

    }
}
