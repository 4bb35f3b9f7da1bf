/*
 * Plays a timed card round for the tier in ChouJiangModel.caiJinType over the children of
 * transPai. Start shows every front, then chouJiangBefore schedules before1, before2 and before3
 * on DelayedTask to turn the cards over, play the shuffle animation and open picking with a
 * countdown. btnPaiClick records the pick and sends GetTicketReq, or in test mode fakes a prize
 * and calls chouJiangAfter itself. chouJiangAfter flips the chosen card and chains after1 and
 * after2, which reveal every front and show the claim button. The claim button, or the end of the
 * countdown, runs after3, which shows the reward through OpenGift and, on close, shuts the panel,
 * requests ticket info and posts CaiJinChouJiangFinish.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Spine.Unity;
using UnityEngine;
using GalveDor;

namespace SOLMEREN
{
    public class ChouJiangAnimPanel : BasePanel
    {
        public static bool test = false;
        /// <summary>
        /// Static flag, true from Start until OnClose.
        /// </summary>
        public static bool isChouJiang = false;
        public GameObject BtnClose;
        public Transform transPai;
        public SkeletonAnimation spineXiPai;
        public SkeletonAnimation spineFanPai;
        public Transform selectBg;
        public UILabel timerSprite;
        public GameObject btnLingQu;
        public GameObject lingQuDesc;
        /// <summary>
        /// False until before3 opens picking, and cleared by the first pick, so only one card is
        /// taken.
        /// </summary>
        private bool canClick = false;
        private int before;
        /// <summary>
        /// Picked card number, 1-based, read from a name such as "pai3".
        /// </summary>
        private int type = 1;
        /// <summary>
        /// Full flip time in seconds; half of it, 0.2 s, is the point where faces are swapped.
        /// </summary>
        private float xuanZhuanTime = 0.4f;

        /// <summary>
        /// Every card starts front up, with its back and the back's "eft" child hidden and the back
        /// sprite set to "image_cardback".
        /// </summary>
        public void Start()
        {
            isChouJiang = true;
            btnLingQu.SetActive(false);
            timerSprite.gameObject.SetActive(false);
            spineXiPai.gameObject.SetActive(false);
            spineFanPai.gameObject.SetActive(false);
            selectBg.gameObject.SetActive(false);
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(btnLingQu).onClick = OnBtnLingQu;
            foreach (Transform item in transPai)
            {
                UIEventListener.Get(item.gameObject).onClick = btnPaiClick;
                item.Find("zheng").gameObject.SetActive(true);
                item.Find("fan").gameObject.SetActive(false);
                item.Find("fan/eft").gameObject.SetActive(false);
                item.Find("fan").GetComponent<UISprite>().spriteName = "image_cardback";
                spineXiPai.AnimationName = "Youzi";
            }
            chouJiangBefore();
        }

        /// <summary>
        /// Runs however the panel is destroyed, requesting user info and the bag again.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<UserInfoNet>.Instance.Send();
            Singleton<BagNet>.Instance.Send_GetUserBagReq();
        }

        private void OnClose(GameObject go)
        {
            isChouJiang = false;
            UIManager.GetInstance.CloseWin(this, false);
        }

        public override void OnExit()
        {
            Singleton<ChouJiangController>.Instance.CancelPanel2();
        }

        //洗牌
        private void chouJiangBefore()
        {
            lingQuDesc.gameObject.SetActive(false);
            List<Cfg_Ticket> cfgBytype = Singleton<ChouJiangModel>.Instance.getCfgByType(Singleton<ChouJiangModel>.Instance.caiJinType);
            showItem(cfgBytype);
            // Delays count from this call, not from each other (1 s, 1.5 s and 4.2 s), so the
            // shuffle animation runs for 2.7 s. The fronts have already been filled with the
            // tier's items.
            DelayedTask.Instance.AddDelayedTask(before1, 1f);
            DelayedTask.Instance.AddDelayedTask(before2, 1.5f);
            DelayedTask.Instance.AddDelayedTask(before3, 1.5f + 2.7f);
        }

        private void before1()
        {
            // Unity's equality reports a destroyed component as null, so a task that fires after
            // the panel is gone stops here.
            if (this == null) return;
            foreach (Transform item in transPai)
            {
                item.Find("fan").gameObject.SetActive(true);
            }

            // Backs are shown first and fronts are hidden 0.05 s later.
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                if (this == null) return;
                foreach (Transform item in transPai)
                {
                    item.Find("zheng").gameObject.SetActive(false);
                }
            }, 0.05f);
        }

        private void before2()
        {
            if (this == null) return;
            transPai.gameObject.SetActive(false);
            spineXiPai.gameObject.SetActive(true);
            SoundCommon.playXiPai();
        }

        private void before3()
        {
            if (this == null) return;
            lingQuDesc.gameObject.SetActive(true);
            transPai.gameObject.SetActive(true);
            spineXiPai.gameObject.SetActive(false);
            foreach (Transform item in transPai)
            {
                item.Find("fan/eft").gameObject.SetActive(true);
            }

            StartCoroutine("daoJiShi");

            canClick = true;
        }

        /// <summary>
        /// The number is read after the three-letter prefix, so "pai3" gives type 3 and selectIndex
        /// 2. The countdown is stopped so it cannot pick again.
        /// </summary>
        private void btnPaiClick(GameObject go)
        {
            if (!canClick) return;
            BuryingPointManager.instance.GuildAddBuryingPointMsg(BuryingPointType.Guide_NewPlayer7, "GuidePaiButton",
                string.Empty);
            canClick = false;
            StopCoroutine("daoJiShi");
            timerSprite.gameObject.SetActive(false);
            type = int.Parse(go.name.Substring(3));
            Singleton<ChouJiangModel>.Instance.selectIndex = type - 1;
            if (test)
            {
                // Test mode sets a fixed prize id and reward string locally and skips the request.
                Singleton<ChouJiangModel>.Instance.setPrizeId(101, "4:1000");
                chouJiangAfter()
                    ;
            }
            else
            {
                Singleton<ChouJiangNet>.Instance.GetTicketReq();
            }
        }

        //翻出选中牌  翻转牌 隐藏其他牌
        public void chouJiangAfter()
        {
            List<Cfg_Ticket> selectData = Singleton<ChouJiangModel>.Instance.selectData;
            showItem(selectData);

            spineFanPai.transform.localPosition = new Vector3(-743 + (type - 1) * 301, 0, 0);
            spineFanPai.gameObject.SetActive(true);
            spineFanPai.AnimationState.SetAnimation(0, "animation", false);
            DelayedTask.Instance.AddDelayedTask(() => { spineFanPai.gameObject.SetActive(false); }, 1f);
            DelayedTask.Instance.AddDelayedTask(after1, xuanZhuanTime / 2f);


            // selectBg becomes a child of the chosen card, so it turns with that card.
            selectBg.SetParent(transPai.Find("pai" + type));
            selectBg.localPosition = Vector3.zero;
            TweenRotation tr = transPai.Find("pai" + type).GetComponent<TweenRotation>();
            tr.duration = xuanZhuanTime;
            tr.from = new Vector3(0, 0, 0);
            tr.to = new Vector3(0, 180, 0);
            tr.ResetToBeginning();
            tr.PlayForward();
            EventDelegate.Add(tr.onFinished, () =>
            {
                tr.duration = 0;
                tr.PlayReverse();
            });
        }

        /// <summary>
        /// At the midpoint the chosen card's faces are hidden and selectBg is shown. The other
        /// cards start the same flip now, so after2, 0.2 s later, lands on their midpoint.
        /// </summary>
        private void after1()
        {
            Transform pai = transPai.Find("pai" + type);
            pai.Find("zheng").gameObject.SetActive(false);
            pai.Find("fan").gameObject.SetActive(false);
            selectBg.gameObject.SetActive(true);
            DelayedTask.Instance.AddDelayedTask(after2, xuanZhuanTime / 2f);

            foreach (Transform item in transPai)
            {
                if (item != pai)
                {
                    TweenRotation tr1 = item.GetComponent<TweenRotation>();
                    tr1.duration = xuanZhuanTime;
                    tr1.from = new Vector3(0, 0, 0);
                    tr1.to = new Vector3(0, 180, 0);
                    tr1.ResetToBeginning();
                    tr1.PlayForward();
                    EventDelegate.Add(tr1.onFinished, () =>
                    {
                        tr1.duration = 0;
                        tr1.PlayReverse();
                    });
                }
            }
        }

        /// <summary>
        /// All fronts are shown, then the claim button. The restarted countdown now ends in after3,
        /// because that button is active.
        /// </summary>
        private void after2()
        {
            foreach (Transform item in transPai)
            {
                item.Find("zheng").gameObject.SetActive(true);
                item.Find("fan").gameObject.SetActive(false);
            }

            lingQuDesc.gameObject.SetActive(false);
            btnLingQu.SetActive(true);
            StartCoroutine("daoJiShi");
        }


        private void OnBtnLingQu(GameObject go)
        {
            BuryingPointManager.instance.GuildAddBuryingPointMsg(BuryingPointType.Guide_NewPlayer8,
                "GuideChouJiangLingQuButton", string.Empty);
            btnLingQu.SetActive(false);
            // The countdown is stopped first so its end does not run after3 a second time.
            StopCoroutine("daoJiShi");
            timerSprite.gameObject.SetActive(false);
            after3();
        }

        private void after3()
        {
            string prizeRewardList = Singleton<ChouJiangModel>.Instance.prizeRewardList;
            OpenGift.Show(prizeRewardList, OpenGift.EndPosBag, OpenGift.TitleType.normol, string.Empty, 0, () =>
            {
                OnClose(null);
                Singleton<ChouJiangNet>.Instance.GetTicketInfoReq(false); //更新池信息
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.CaiJinChouJiangFinish, null);
            }, "领 取", false, 0, true, false);
        }

        /// <summary>
        /// Children of transPai are paired in hierarchy order with cfgs[0], cfgs[1] and onward, so
        /// the list needs at least as many entries as there are cards.
        /// </summary>
        public void showItem(List<Cfg_Ticket> cfgs)
        {
            int i = 0;
            Cfg_Ticket Cfg_Ticket;
            foreach (Transform item in transPai)
            {
                Cfg_Ticket = cfgs[i];
                item.Find("zheng/icon").GetComponent<UISprite>()
                    .Load("Things_Icon", ViewUtil.GetItemImage(Cfg_Ticket.ItemId, false, false));
                item.Find("zheng/txtNum").GetComponent<UILabel>().SetText(NumberUtil.ToWan(Cfg_Ticket.ItemNum, 1));
                Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(Cfg_Ticket.ItemId);
                item.Find("zheng/txtName").GetComponent<UILabel>().SetText(cfgItem.ItemName);


                if (Cfg_Ticket.PrizeId == Singleton<ChouJiangModel>.Instance.prizeId)
                {
                    selectBg.Find("icon").GetComponent<UISprite>()
                        .Load("Things_Icon", ViewUtil.GetItemImage(Cfg_Ticket.ItemId, false, false));
                    selectBg.Find("txtNum").GetComponent<UILabel>().SetText(NumberUtil.ToWan(Cfg_Ticket.ItemNum, 1));
                    selectBg.Find("txtName").GetComponent<UILabel>().SetText(cfgItem.ItemName);
                }

                i++;
            }
        }

        /// <summary>
        /// Counts 9 down to 0 one second apart, then after 0.5 s more (9.5 s in all) acts for the
        /// player. The label is checked before each write.
        /// </summary>
        private IEnumerator daoJiShi()
        {
            timerSprite.gameObject.SetActive(true);
            timerSprite.text = "9";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "8";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "7";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "6";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "5";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "4";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "3";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "2";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "1";
            yield return new WaitForSeconds(1f);
            if (timerSprite != null)
                timerSprite.text = "0";
            yield return new WaitForSeconds(0.5f);
            if (timerSprite != null)
            {
                timerSprite.gameObject.SetActive(false);
                if (btnLingQu.activeInHierarchy)
                {
                    after3();
                }
                else
                {
                    // Next(1, 6) excludes 6, so one of "pai1" to "pai5" is picked. btnPaiClick
                    // still ignores it unless canClick is set.
                    System.Random se = new System.Random();
                    int ran = se.Next(1, 6);
                    btnPaiClick(transPai.Find("pai" + ran).gameObject);
                }
            }
        }
    }
}
