/*
 * Runs a pick-a-card prize draw for the BaoShiMiCheng mode. show lays the model's prize list onto
 * the card slots and plays ShowCardItem: the cards appear, turn, turn back, gather, shuffle and
 * spread out. RunTime then enables clicks and counts down nine seconds, picking a card itself on
 * timeout. A pick stores the card and sends the reward request. OnTrun then shows that card with
 * the won prize, and TrunAll shows the rest before the panel closes by timer or by the Close
 * button. show, a pick, OnTrun and OnClose each call StopAllCoroutines, so an earlier timer or
 * animation can't fire afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using SOLMEREN.BaoShiMiCheng;
using SOLMEREN.Lib;
using Msg;

namespace SOLMEREN.BaoShiMiCheng
{
    public class GemCityChouJiangPanel : BasePanel
    {
        public GameObject TimeNum;
        public GameObject Bg;
        public List<GameObject> CardItems;
        /// <summary>
        /// Card the player picked; OnTrun does nothing while this is null.
        /// </summary>
        private GameObject card;
        public GameObject Waitting;
        public GameObject Tips;
        public GameObject XiPai;
        public GameObject Close;
        /// <summary>
        /// Countdown deadline measured in DateTime ticks.
        /// </summary>
        private long endtime;
        /// <summary>
        /// Left-most slot position; slot i sits i × 258 units to the right of it.
        /// </summary>
        Vector3 StartPoint=new Vector3(-513,42,0);
        /// <summary>
        /// Card slots keyed by PrizeID, filled by SetCardItem.
        /// </summary>
        Dictionary<int, GameObject> DicCardItems = new Dictionary<int, GameObject>();
        public static GemCityChouJiangPanel Show() 
        {
            // If the controller already holds a panel, that one is returned. Otherwise the
            // component comes from the template on baoshiPanel with its transform and sort order
            // reset; it is not activated here, because show does that.
            if (Singleton<BaoShiMiChengController>.Instance.chouJiangPanel == null)
            {
                GemCityChouJiangPanel p = Singleton<BaoShiMiChengController>.Instance.
                    baoshiPanel.mGemCityChouJiangPanel.GetComponent<GemCityChouJiangPanel>();
                p.transform.localPosition = Vector3.zero;
                p.transform.localScale = Vector3.one;
                p.transform.localEulerAngles = Vector3.zero;

                UIManager.RChangeSortOrder(p.transform, 600);
                return p;
            }
            else
            {
                return Singleton<BaoShiMiChengController>.Instance.chouJiangPanel;
            }
            
        }

        public void show()
        {
            // Clicks are cleared so nothing can be picked or closed during the intro; RunTime
            // binds the cards again and OnTrun binds Close.
            UIEventListener.Get(Close).onClick = null;
            foreach (var card in CardItems)
            {
                UIEventListener.Get(card).onClick = null;
            }
            gameObject.SetActive(true);
            TweenPosition tweenP = Bg.GetComponent<TweenPosition>();
            tweenP.ResetToBeginning();
            tweenP.enabled = true;
            tweenP.PlayForward();

            Waitting.SetActive(false);
            XiPai.SetActive(false);
            Tips.SetActive(false);
            SetCardItem();
            // Stops coroutines left over from a previous run before the intro starts.
            StopAllCoroutines();

            StartCoroutine(ShowCardItem());
        }
     
        //初始化卡牌
        void SetCardItem()
        {
            Dictionary<int, BaoShiMiChengFinalPrizeInfo> dicPrize = Singleton<BaoShiMiChengModel>.Instance.DicPrizeList;
            DicCardItems.Clear();
            // With no prize list, the cards keep whatever info and positions they already had.
            if (dicPrize!=null)
            {
                int index = 0;
                foreach (var itemP in dicPrize)
                {
                    // Prizes beyond the slot count are dropped, and the rest of the loop is
                    // skipped.
                    if (index >= CardItems.Count)
                    {
                        Debug.LogError("CardItems  索引超界=========================      "+CardItems.Count);
                        return;
                    }
                    CardItems[index].GetComponent<CardInfo>().SetInfo(itemP.Value);
                    CardItems[index].GetComponent<CardInfo>().hideAll();
                    CardItems[index].SetActive(false);
                    // Slot layout example: index 2 lands at x = -513 + 2 × 258 = 3.
                    CardItems[index].transform.localPosition= StartPoint+new Vector3(index*258,0,0);
                    CardItems[index].transform.localScale = Vector3.one;
                    DicCardItems[itemP.Value.PrizeID] =CardItems[index];
                    // Stores the slot index on the card so OnTrun can find the picked card's
                    // position in CardItems.
                    SOLMEREN.Lib.GameObjectData.Get(CardItems[index]).SetValue(index);
                    index++;
                }
               
            }
            
        }


        //显示卡牌
        IEnumerator ShowCardItem()
        {
           
            yield return new WaitForSeconds(0.9f);


            for (int i = 0; i < CardItems.Count; i++)
            {
                yield return new WaitForSeconds(0.1f);
                BaoShiMiCheng_SoundList.PlayShow_Card();
                CardItems[i].SetActive(true);
                yield return null;
                CardItems[i].GetComponent<CardInfo>().ShowItem.SetActive(true);
            }
            yield return new WaitForSeconds(1);
            for (int i = 0; i < CardItems.Count; i++)
            {
                BaoShiMiCheng_SoundList.PlayFan();
                CardItems[i].GetComponent<CardInfo>().ShowItem.SetActive(false);
                // Turns each card to 180 degrees, half a second apart, with a sound per card.
                TRPlay1(CardItems[i],i);
                yield return new WaitForSeconds(0.5f);
            }

            yield return new WaitForSeconds(1.75f);

            for (int i = 0; i < CardItems.Count; i++)
            {
                // All cards turn back to 0 degrees together, starting from their current angle.
                TRPlay2(CardItems[i]);
            }

            yield return new WaitForSeconds(1);
            List<Transform> aaa=new List<Transform>();
            aaa.Clear();
            for (int i = 0; i < CardItems.Count; i++)
            {
                aaa.Add(CardItems[i].transform);
                TweenPosition tweenP = CardItems[i].GetComponent<TweenPosition>();
                
                tweenP.from = CardItems[i].transform.localPosition;
                // Gathers every card on the middle slot. Count/2 is integer division, so five
                // cards meet at slot 2, x = 3.
                tweenP.to = StartPoint + new Vector3((CardItems.Count/2)*258, 0, 0);
                tweenP.ResetToBeginning();
                tweenP.enabled = true;
                tweenP.PlayForward();
            }
            yield return new WaitForSeconds(0.5f);
            BaoShiMiCheng_SoundList.PlayCuo_Card();
            XiPai.SetActive(true);
            // The shuffle wait scales with card count: 2.5 s for five cards.
            yield return new WaitForSeconds(CardItems.Count*0.5f);
            for (int i = 0; i < CardItems.Count; i++)
            {
                TweenPosition tweenP = CardItems[i].GetComponent<TweenPosition>();
                tweenP.from= StartPoint + new Vector3((CardItems.Count / 2) * 258, 0, 0);
                // Cards spread back from the centre to their own slots in CardItems order, so each
                // card's stored slot index still matches.
                tweenP.to = StartPoint + new Vector3(i * 258, 0, 0);
                tweenP.ResetToBeginning();
                tweenP.enabled = true;
                tweenP.PlayForward();
            }
            Waitting.SetActive(true);
            // Cards only become clickable here, after the spread has started.
            StartCoroutine(RunTime(9));
        }



        IEnumerator RunTime(int s)
        {
            for (int i = 0; i < CardItems.Count; i++)
            {
                UIEventListener.Get(CardItems[i]).onClick = OnTrunRecord;
            }
            // There are 10,000,000 ticks per second, so s = 9 puts the deadline nine seconds
            // ahead.
            endtime = System.DateTime.Now.Ticks + s * 10000000L;
            while (endtime >= System.DateTime.Now.Ticks)
            {
                // Shows the remaining whole seconds, rounded down: with 8.7 s left the sprite is
                // count_8.
                TimeNum.GetComponent<UISprite>().spriteName = "count_" + (endtime - System.DateTime.Now.Ticks) / 10000000;
                yield return new WaitForSeconds(1);
            }
            TimeNum.GetComponent<UISprite>().spriteName = "count_" +0;
            // On timeout the card at index 0 to 4 is picked; the integer max is excluded.
            OnTrunRecord(CardItems[Random.Range(0,5)]);
        }


        void TRPlay1(GameObject go,int i)
        {
            TweenRotation tr = go.GetComponent<TweenRotation>();
            tr.from = go.transform.localEulerAngles;
            tr.to = new Vector3(0, 180, 0);
            tr.ResetToBeginning();
            tr.enabled = true;
            tr.PlayForward();
        }

        void TRPlay2(GameObject go)
        {
            TweenRotation tr = go.GetComponent<TweenRotation>();
            tr.to = Vector3.zero;
            tr.from = go.transform.localEulerAngles;
            tr.ResetToBeginning();
            tr.delay = 0;
            tr.enabled = true;
            tr.PlayForward();
        }
        //抽卡回调
        void OnTrunRecord(GameObject go)
        {
            // Clicks are disabled and the countdown is stopped, so only one request is sent per
            // pick. OnTrunFailed rebinds the clicks but does not restart the countdown.
            card = go;
            foreach (var item in CardItems)
            {
                UIEventListener.Get(item).onClick = null;
            }
            StopAllCoroutines();
            Singleton<BaoShiMiChengController>.Instance.SendFinalRewardGetReq();
        }

        /// <summary>
        /// After a rejected reward request the cards can be picked again.
        /// </summary>
        public void OnTrunFailed()
        {
            foreach (var item in CardItems)
            {
                UIEventListener.Get(item).onClick = OnTrunRecord;
            }
        }

        //翻牌
        public void OnTrun()
        {
            if (card != null)
            {
                Waitting.SetActive(false);
                Tips.SetActive(true);
                UIEventListener.Get(Close).onClick = OnClose;
                // Slot index stored by SetCardItem; it selects which CardItems entry turns and
                // scales up.
                int num = (int)GameObjectData.Get(card).GetValue();
                
                BaoShiMiChengFinalRewardGetRep reward = Singleton<BaoShiMiChengModel>.Instance.FinalReward;
                Dictionary<int, BaoShiMiChengFinalPrizeInfo> dicPrize = Singleton<BaoShiMiChengModel>.Instance.DicPrizeList;
                // The won prize is looked up here, before TrunAll removes it from the model's
                // dictionary. Swapping that order would throw KeyNotFoundException.
                card.GetComponent<CardInfo>().SetInfo(dicPrize[reward.PrizeID]);


                BaoShiMiCheng_SoundList.PlayOpenCard();

                TRPlay1(CardItems[num], 0);
                TweenScale tweenS = CardItems[num].GetComponent<TweenScale>();
                tweenS.to = new Vector3(1.1f, 1.1f, 1.1f);
                tweenS.ResetToBeginning();
                tweenS.enabled = true;
                tweenS.PlayForward();

                // Ends any earlier coroutines so TrunAll is the only one running.
                StopAllCoroutines();

                StartCoroutine(TrunAll(num,reward.PrizeID));

                foreach (var card in DicCardItems)
                {
                    UIEventListener.Get(card.Value).onClick = null;
                }
            }
        }

        IEnumerator TrunAll(int num ,int PrizeID)
        {
            Dictionary<int, BaoShiMiChengFinalPrizeInfo> dicPrizeList = Singleton<BaoShiMiChengModel>.Instance.DicPrizeList;
            // Removes the won prize from the shared model dictionary itself. The remaining prizes
            // then go to the other cards in dictionary order, so at least CardItems.Count - 1
            // prizes must be left.
            dicPrizeList.Remove(PrizeID);
            List<BaoShiMiChengFinalPrizeInfo> listPrize=new List<BaoShiMiChengFinalPrizeInfo>();
            foreach (var item in dicPrizeList)
            {
                listPrize.Add(item.Value);
            }
            yield return new WaitForSeconds(0.5f);
            //翻牌
            CardItems[num].GetComponent<CardInfo>().Finish.SetActive(true);
            //翻牌动画
            yield return new WaitForSeconds(0.2f);
            // index walks listPrize separately from i, so skipping the picked slot leaves no prize
            // unused.
            int index = 0;
            for (int i = 0; i < CardItems.Count; i++)
            {
                if (i == num)
                    continue;
                CardItems[i].GetComponent<CardInfo>().SetInfo(listPrize[index]);
                TRPlay1(CardItems[i], 0);
                index++;
            }


            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < CardItems.Count; i++)
            {
                if (i ==num)
                    continue;
                CardItems[i].GetComponent<CardInfo>().Black.SetActive(true);
            }
            // Closes on its own nine seconds after the reveal if Close isn't pressed.
            yield return new WaitForSeconds(9f);
            OnClose(null   );
        }

        void OnClose(GameObject go)
        {
            Singleton<BaoShiMiChengController>.Instance.ShowUpgradeLoadingPanel();
            // Stopping coroutines here cancels TrunAll's pending close, so pressing Close does not
            // close twice.
            StopAllCoroutines();
            StartCoroutine(CloseThis());
        }

        IEnumerator CloseThis()
        {
            // After one second, requests fresh user and BaoShiMiCheng start info, refreshes the
            // main UI and hides the panel. The object is kept, so show can run it again.
            yield return new WaitForSeconds(1);
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<BaoShiMiChengNet>.Instance.Send_BaoShiMiChengStartInfoReqId();
            Singleton<BaoShiMiChengController>.Instance.RefreshBaoShiUI();
            gameObject.SetActive(false);
            
        }

        void Update()
        {
        }
    }
}
