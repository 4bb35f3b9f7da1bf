/*
 * Runs the gold pig panel as a small state machine. changeAction hides every sub-view, then shows
 * the one for the chosen ACTION_TYPE and fills it from GoldPigModel. The public methods refresh
 * and hitCallBack pick the next state from GoldPigModel.hitStatus, together with prizeId or
 * hitAction. A round starts in the bank view, where btnHitStartClick checks fragments and asks for
 * confirmation before it enters the hit view. Each tap on the pig runs the hitHit coroutine, and
 * the third swing sends ZaJinZhuOperationReq through GoldPigNet. The tap handlers and the
 * coroutine share isHit and hitCount so that only one swing runs at a time.
 */
namespace SOLMEREN
{
    using SOLMEREN.Bag;
    using SOLMEREN.Common;
    using SOLMEREN.Common.Model;
    using SOLMEREN.Common.View;
    using SOLMEREN.Lib;
    using SOLMEREN.UserInfo;
    using Spine.Unity;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class GoldPigPanel : BasePanel
    {
        /// <summary>
        /// The current sub-view. Only changeAction sets it.
        /// </summary>
        private ACTION_TYPE curActionType;
        public GameObject BtnClose;
        public Transform eftHit;
        public Transform eftHitOk;
        /// <summary>
        /// Swings taken in the current round, from 0 to 3. onConfirm raises it before the coroutine
        /// starts, and hitHit sets it back to 0 after the third swing.
        /// </summary>
        private int hitCount;
        /// <summary>
        /// True while a swing coroutine is running. Both tap paths return early while it is set,
        /// and hitHit clears it as its last step.
        /// </summary>
        private bool isHit;
        public Transform pigBank;
        public Transform pigHit;
        public Transform pigRule;
        public Transform pigTouch;
        public static bool test = false;
        public Transform hitAgin;
        public Transform hitFinish;
        public Transform hitResult;
        public SkeletonAnimation spineHammer;
        public SkeletonAnimation spinePig;

        private void btnHitAginClick(GameObject go)
        {
            this.changeAction(ACTION_TYPE.PIG_HIT);
        }

        private void btnHitClick(GameObject go)
        {
            if (this.isHit)
            {
                return;
            }
            // Only the first tap of a round goes through the FCM message box; later taps start the
            // swing directly. isHit and hitCount change only once the swing is confirmed.
            if (this.hitCount == 0)
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(new UIEventListener.VoidDelegate(this.onConfirm), null);
            }
            else
            {
                this.onConfirm(go);
            }
        }

        private void btnHitFinishClick(GameObject go)
        {
            this.changeAction(ACTION_TYPE.PIG_HIT_RESULT);
        }

        private void btnHitResultClick(GameObject go)
        {
            this.OnClose(null);
        }

        private void btnHitStartClick(GameObject go)
        {
            // A hitStatus of -1 blocks the start here. Each failed check shows a toast from the
            // config message table and leaves the view as it is.
            int hitStatus = Singleton<GoldPigModel>.Instance.hitStatus;
            if (hitStatus == -1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000039), MessageToast.speed.normal, "FFFFFF");
            }
            else if (Singleton<GoldPigModel>.Instance.goldCount == 0L)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000044), MessageToast.speed.normal, "FFFFFF");
            }
            else
            {
                // Compares the owned fragment items (SUI_PIAN_ID) with needCount. For example,
                // owning 2 with needCount 5 shows the shortage toast with the item name and 5
                // filled in.
                int countById = Singleton<UserItemsModel>.Instance.GetCountById(Singleton<GoldPigModel>.Instance.SUI_PIAN_ID);
                int needCount = Singleton<GoldPigModel>.Instance.needCount;
                string itemName = Singleton<CfgModel>.Instance.GetCfgItem(Singleton<GoldPigModel>.Instance.SUI_PIAN_ID).ItemName;
                if (countById < needCount)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000040, new string[] { itemName, needCount + string.Empty }), MessageToast.speed.normal, "FFFFFF");
                }
                else
                {
                    // Only the confirm button's callback moves on to PIG_HIT; the other buttons
                    // are given no callback.
                    MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000041, new string[] { needCount + string.Empty, itemName }), MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", gogo => this.changeAction(ACTION_TYPE.PIG_HIT), null);
                }
            }
        }

        private void btnRuleCloseClick(GameObject go)
        {
            this.pigRule.gameObject.SetActive(false);
        }

        private void btnRuleClick(GameObject go)
        {
            this.pigRule.gameObject.SetActive(true);
        }

        private void btnTouchClick(GameObject go)
        {
            // Only sends the request; this handler changes no view itself.
            Singleton<GoldPigNet>.Instance.ZaJinZhuOperationReq();
        }

        private void changeAction(ACTION_TYPE at)
        {
            // The skin is reapplied on every state change, because showPigHitAgin can switch a
            // gold pig to the plain skin.
            this.checkPigSkin();
            this.curActionType = at;
            // Every sub-view, the rule popup included, is hidden first, so after the switch only
            // the view for the chosen state is shown.
            this.pigRule.gameObject.SetActive(false);
            this.pigBank.gameObject.SetActive(false);
            this.pigHit.gameObject.SetActive(false);
            this.pigTouch.gameObject.SetActive(false);
            this.hitAgin.gameObject.SetActive(false);
            this.hitFinish.gameObject.SetActive(false);
            this.hitResult.gameObject.SetActive(false);
            switch (this.curActionType)
            {
                case ACTION_TYPE.PIG_BANK:
                    this.pigBank.gameObject.SetActive(true);
                    this.showPigBank();
                    return;

                case ACTION_TYPE.PIG_HIT:
                    this.pigHit.gameObject.SetActive(true);
                    this.showPigHit();
                    return;

                case ACTION_TYPE.PIG_TOUCH:
                    this.pigTouch.gameObject.SetActive(true);
                    this.showPigTouch();
                    return;

                case ACTION_TYPE.PIG_HIT_AGIN:
                    this.hitAgin.gameObject.SetActive(true);
                    this.showPigHitAgin();
                    return;

                case ACTION_TYPE.PIG_HIT_FINISH:
                    this.hitFinish.gameObject.SetActive(true);
                    this.showPigFinish();
                    return;

                case ACTION_TYPE.PIG_HIT_RESULT:
                    this.hitResult.gameObject.SetActive(true);
                    this.showPigResult();
                    return;
            }
        }

        private void checkPigSkin()
        {
            if (Singleton<GoldPigModel>.Instance.isGoldPig())
            {
                // These skin names must match skins in the pig's Spine skeleton asset.
                this.spinePig.skeleton.SetSkin("Golden Pig");
            }
            else
            {
                this.spinePig.skeleton.SetSkin("Pig");
            }
        }

        /// <summary>
        /// Plays one swing: the hammer runs for 0.5 s and the hit effect for 0.4 s. Then comes
        /// either a 0.8 s success effect on the third swing or a 0.6 s pause before the hammer goes
        /// idle. With hitCount 1 the pig plays "Pig-ZaJinZhu-1" and sound 2. With hitCount 3 it
        /// plays "Pig-ZaJinZhu-3", then "Pig-ZaJinZhu-4", and the request goes out.
        /// </summary>
        private IEnumerator hitHit()
        {
            this.spineHammer.gameObject.SetActive(true);
            this.spineHammer.AnimationName = "Hammer";
            yield return new WaitForSeconds(0.5f);
            this.eftHit.gameObject.SetActive(true);
            SoundCommon.playGoldPig(this.hitCount + 1);
            this.spinePig.AnimationName = "Pig-ZaJinZhu-" + this.hitCount;
            yield return new WaitForSeconds(0.4f);
            this.eftHit.gameObject.SetActive(false);
            if (this.hitCount >= 3)
            {
                this.spinePig.AnimationName = "Pig-ZaJinZhu-4";
                this.spineHammer.gameObject.SetActive(false);
                this.eftHitOk.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.8f);
                this.eftHitOk.gameObject.SetActive(false);
                // Reset before the request, so the first tap of the next round again goes through
                // the message box in btnHitClick.
                this.hitCount = 0;
                Singleton<GoldPigNet>.Instance.ZaJinZhuOperationReq();
            }
            else
            {
                yield return new WaitForSeconds(0.6f);
                this.spineHammer.AnimationName = "Hammer-Stop";
            }
            // Cleared only after all the waits, so taps made during any part of the animation are
            // ignored.
            this.isHit = false;
        }

        /// <summary>
        /// Routes on hitStatus: -1 goes to the finish view, 0 to the hit-again view and any other
        /// value to the touch view. When hitStatus is -1 and hitAction is 2, the pig first plays
        /// "Pig-No" once, and the finish view appears 1 second later.
        /// </summary>
        public void hitCallBack()
        {
            this.checkPigSkin();
            int hitStatus = Singleton<GoldPigModel>.Instance.hitStatus;
            if (hitStatus == -1)
            {
                if (Singleton<GoldPigModel>.Instance.hitAction == 2)
                {
                    this.spinePig.loop = false;
                    this.spinePig.AnimationName = "Pig-No";
                    // The hit view stays on screen while "Pig-No" plays, until the delayed task
                    // switches views.
                    DelayedTask.Instance.AddDelayedTask(() => this.changeAction(ACTION_TYPE.PIG_HIT_FINISH), 1f);
                }
                else
                {
                    this.changeAction(ACTION_TYPE.PIG_HIT_FINISH);
                }
            }
            else if (hitStatus == 0)
            {
                this.changeAction(ACTION_TYPE.PIG_HIT_AGIN);
            }
            else
            {
                this.changeAction(ACTION_TYPE.PIG_TOUCH);
            }
        }

        /// <summary>
        /// Both tap paths end here. The repeated isHit check covers the message box path, where the
        /// confirm can arrive after a swing has already started.
        /// </summary>
        private void onConfirm(GameObject go)
        {
            if (this.isHit)
            {
                return;
            }
            this.isHit = true;
            this.hitCount++;
            // The coroutine is started by its name as a string, so renaming hitHit breaks this
            // call with no compile error.
            base.StartCoroutine("hitHit");
        }

        private void OnClose(GameObject go)
        {
            // Closes the window first and then requests info with false.
            UIManager.GetInstance.CloseWin(this, false);
            Singleton<GoldPigNet>.Instance.ZaJinZhuInfoReq(false);
        }

        private void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }

        public override void OnExit()
        {
            Singleton<GoldPigController>.Instance.CancelPanel();
        }

        /// <summary>
        /// Chooses the starting view from the model. hitStatus -1 gives the bank view. hitStatus 0
        /// gives the bank view when prizeId is 1 and the hit view otherwise. hitStatus 1 gives the
        /// touch view, and any other value keeps the current view. In every case the hammer is
        /// hidden and set not to loop.
        /// </summary>
        public void refresh()
        {
            this.spineHammer.loop = false;
            this.spineHammer.gameObject.SetActive(false);
            int hitStatus = Singleton<GoldPigModel>.Instance.hitStatus;
            int prizeId = Singleton<GoldPigModel>.Instance.prizeId;
            if (hitStatus == -1)
            {
                this.changeAction(ACTION_TYPE.PIG_BANK);
            }
            else if (hitStatus == 0)
            {
                if (prizeId == 1)
                {
                    this.changeAction(ACTION_TYPE.PIG_BANK);
                }
                else
                {
                    this.changeAction(ACTION_TYPE.PIG_HIT);
                }
            }
            else if (hitStatus == 1)
            {
                this.changeAction(ACTION_TYPE.PIG_TOUCH);
            }
        }

        /// <summary>
        /// Binds each button by its child path. If a child is renamed in the prefab, Find returns
        /// null and the binding throws here.
        /// </summary>
        public void Start()
        {
            UIEventListener.Get(this.BtnClose).onClick = new UIEventListener.VoidDelegate(this.OnClose);
            UIEventListener.Get(this.pigRule.Find("btnClose").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnRuleCloseClick);
            UIEventListener.Get(this.pigBank.Find("btnHitStart").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnHitStartClick);
            UIEventListener.Get(this.pigBank.Find("btnRule").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnRuleClick);
            UIEventListener.Get(this.pigHit.Find("pigIcon").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnHitClick);
            UIEventListener.Get(this.pigTouch.Find("btnTouch").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnTouchClick);
            UIEventListener.Get(this.hitAgin.Find("btnHitAgin").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnHitAginClick);
            // The hit-again button is hidden, so that view is left only through the 3-second
            // delayed switch in showPigHitAgin.
            this.hitAgin.Find("btnHitAgin").gameObject.SetActive(false);
            UIEventListener.Get(this.hitFinish.Find("btnHitFinish").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnHitFinishClick);
            UIEventListener.Get(this.hitResult.Find("btnHitResult/btnHitResult").gameObject).onClick = new UIEventListener.VoidDelegate(this.btnHitResultClick);
            this.spinePig.AnimationName = "Pig-Stop";
            this.spinePig.gameObject.SetActive(true);
        }

        private void showPigBank()
        {
            this.spinePig.AnimationName = "Pig-Stop";
            long cfgId = Singleton<GoldPigModel>.Instance.goldCount;
            UILabel component = this.pigBank.Find("txtGoldBg/txtGold").GetComponent<UILabel>();
            component.text = cfgId + string.Empty;
            int countById = Singleton<UserItemsModel>.Instance.GetCountById(Singleton<GoldPigModel>.Instance.SUI_PIAN_ID);
            int needCount = Singleton<GoldPigModel>.Instance.needCount;
            UILabel label = this.pigBank.Find("txtCount").GetComponent<UILabel>();
            // Shown as owned/needed, for example "2/5".
            label.text = countById + "/" + needCount;
        }

        private void showPigFinish()
        {
            // A hitAction of 1 shows the success node with the getGold amount; any other value
            // shows the fail node.
            if (Singleton<GoldPigModel>.Instance.hitAction == 1)
            {
                this.hitFinish.Find("success").gameObject.SetActive(true);
                this.hitFinish.Find("fail").gameObject.SetActive(false);
                long gold = Singleton<GoldPigModel>.Instance.getGold();
                this.hitFinish.Find("success/itemNum").GetComponent<UILabel>().text = gold + string.Empty;
            }
            else
            {
                this.hitFinish.Find("success").gameObject.SetActive(false);
                this.hitFinish.Find("fail").gameObject.SetActive(true);
            }
        }

        private void showPigHit()
        {
            this.spinePig.loop = false;
            this.spinePig.AnimationName = "Pig-Stop";
            this.spineHammer.gameObject.SetActive(true);
            this.spineHammer.AnimationName = "Hammer-Stop";
            // The star count is prizeId minus one, so prizeId 1 shows no stars.
            int numStar = Singleton<GoldPigModel>.Instance.prizeId - 1;
            this.showStar(this.pigHit, numStar);
        }

        private void showPigHitAgin()
        {
            this.spinePig.loop = false;
            if (Singleton<GoldPigModel>.Instance.isGoldPig())
            {
                this.spinePig.skeleton.SetSkin("Pig");
                this.spinePig.AnimationName = "Pig-Yes-2";
            }
            else
            {
                this.spinePig.AnimationName = "Pig-Yes-1";
            }
            UILabel component = this.hitAgin.Find("txtPigName").GetComponent<UILabel>();
            component.text = Singleton<CfgModel>.Instance.GetErrMsg(15000043, new string[] { Singleton<GoldPigModel>.Instance.pigName + string.Empty });
            int numStar = Singleton<GoldPigModel>.Instance.prizeId - 1;
            this.showStar(this.hitAgin, numStar);
            // For a plain pig, showStar has just shown the grid. Hiding it and showing it again
            // 0.5 seconds later delays the stars.
            if (!Singleton<GoldPigModel>.Instance.isGoldPig())
            {
                this.hitAgin.Find("XingGrid").gameObject.SetActive(false);
                DelayedTask.Instance.AddDelayedTask(() => this.hitAgin.Find("XingGrid").gameObject.SetActive(true), 0.5f);
            }
            // Moves on to the hit view by itself after 3 seconds.
            DelayedTask.Instance.AddDelayedTask(() => this.changeAction(ACTION_TYPE.PIG_HIT), 3f);
        }

        /// <summary>
        /// One reward uses the onlyOne layout; any other count uses five slots plus a total. For
        /// example, rewards of 10, 20 and 30 fill itemOne1 to itemOne3, hide itemOne4 and itemOne5,
        /// and show 60. With no rewards all slots are hidden and the total is 0; past five rewards,
        /// only the first five are shown and summed.
        /// </summary>
        private void showPigResult()
        {
            this.spinePig.gameObject.SetActive(false);
            string prizeRewardList = Singleton<GoldPigModel>.Instance.prizeRewardList;
            List<ItemReward> listByString = ViewUtil.getListByString(prizeRewardList);
            Transform transform = this.hitResult.Find("onlyOne");
            Transform transform2 = this.hitResult.Find("grid");
            Transform transform3 = this.hitResult.Find("gridCount");
            int count = listByString.Count;
            if (count == 1)
            {
                transform.gameObject.SetActive(true);
                transform2.gameObject.SetActive(false);
                transform3.gameObject.SetActive(false);
                // Icon sprite names are item ids written as text.
                transform.Find("itemNum/itemIcon").GetComponent<UISprite>().spriteName = listByString[0].itemId + string.Empty;
                transform.Find("itemNum").GetComponent<UILabel>().text = listByString[0].itemNum + string.Empty;
            }
            else
            {
                transform.gameObject.SetActive(false);
                transform2.gameObject.SetActive(true);
                transform3.gameObject.SetActive(true);
                long num2 = 0L;
                for (int i = 1; i <= 5; i++)
                {
                    transform = transform2.Find("itemOne" + i);
                    if (i <= count)
                    {
                        transform.gameObject.SetActive(true);
                        transform.Find("itemIcon").GetComponent<UISprite>().spriteName = listByString[i - 1].itemId + string.Empty;
                        transform.Find("itemNum").GetComponent<UILabel>().text = listByString[i - 1].itemNum + string.Empty;
                        num2 += listByString[i - 1].itemNum;
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
                transform3.Find("itemNum").GetComponent<UILabel>().text = num2 + string.Empty;
            }
        }

        private void showPigTouch()
        {
            this.spinePig.AnimationName = "Pig-ZaJinZhu-4";
            long gold = Singleton<GoldPigModel>.Instance.getGold();
            // The success node is shown only when gold is above 0, but its label is filled either
            // way.
            if (gold > 0L)
            {
                this.pigTouch.Find("success").gameObject.SetActive(true);
            }
            else
            {
                this.pigTouch.Find("success").gameObject.SetActive(false);
            }
            this.pigTouch.Find("success/itemNum").GetComponent<UILabel>().text = gold + string.Empty;
        }

        /// <summary>
        /// Shows stars Xing1 up to star and hides the rest, up to MAX_PIG_ID - 1. With MAX_PIG_ID 5
        /// and star 2, Xing1 and Xing2 show while Xing3 and Xing4 are hidden; a star of 0 or less
        /// hides them all. The whole grid is hidden for a gold pig.
        /// </summary>
        private void showStar(Transform tf, int star)
        {
            for (int i = 1; i <= (Singleton<GoldPigModel>.Instance.MAX_PIG_ID - 1); i++)
            {
                if (i <= star)
                {
                    tf.Find("XingGrid/Xing" + i).gameObject.SetActive(true);
                }
                else
                {
                    tf.Find("XingGrid/Xing" + i).gameObject.SetActive(false);
                }
            }
            // Asks the UIGrid to lay out its children again after stars were shown or hidden.
            tf.Find("XingGrid").GetComponent<UIGrid>().repositionNow = true;
            if (Singleton<GoldPigModel>.Instance.isGoldPig())
            {
                tf.Find("XingGrid").gameObject.SetActive(false);
            }
            else
            {
                tf.Find("XingGrid").gameObject.SetActive(true);
            }
        }

        private enum ACTION_TYPE
        {
            PIG_BANK,
            PIG_HIT,
            PIG_TOUCH,
            PIG_HIT_AGIN,
            PIG_HIT_FINISH,
            PIG_HIT_RESULT
        }
    }
}
