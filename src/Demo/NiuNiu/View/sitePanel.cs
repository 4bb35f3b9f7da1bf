/*
 * Runs the card dealing and reveal animation for every seat and routes per-seat bet and result
 * data to the matching siteItem. setPokers stores each seat's cards keyed by userId and starts a
 * coroutine that calls the animation stages in a fixed order. Each stage retargets the NGUI tweens
 * on every card, starting from the card's current position. Seat index i is paired with userId i +
 * 1, both in the card lookup and in the three routing methods at the end, so the sites array must
 * be ordered by userId starting at 1. clearSites hides all cards and zeroes each seat's bet state
 * between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
namespace Demo.NiuNiu.View
{
    public class sitePanel : MonoBehaviour
    {
        /// <summary>
        /// Hides every card and resets each seat's labels and bet totals.
        /// </summary>
        public void clearSites()
        {
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    sites[i].GetComponent<siteItem>().pais[j].SetActive(false);
                }
                sites[i].GetComponent<siteItem>().clearBetInfo();
            }
        }
        public GameObject[] sites;
        public UIAtlas niuniuAtlas;
        public UIAtlas paiAtlas;

        /// <summary>
        /// Horizontal gap, in local units, between neighbouring cards in the spread stage.
        /// </summary>
        int SufferingOffset = 10;
        float SufferingWaitTime = 1.5f;
        float SufferingTime = 0.5f;
        float closeingWaitTime = 0.0f;
        float closeingTime = 0.5f;
        float pushingWaitTime = 0.5f;
        /// <summary>
        /// Total span of the deal stage; it is cut into 25 slots, one per card movement.
        /// </summary>
        float pushingTime = 5.0f;
        float opening1AWaitTime = 0;
        float opening1ATime = 0.5f;
        float opening1BWaitTime = 0f;
        float opening1BTime = 0.5f;


        float opening2AWaitTime = 0.0f;
        float opening2ATime = 0.5f;
        float opening2BWaitTime = 0.0f;
        float opening2BTime = 0.5f;

        /// <summary>
        /// Card data keyed by userId; entries are overwritten but never removed, so a userId
        /// missing from a later round keeps its older cards.
        /// </summary>
        Dictionary<int, SysUserPokers> PokerData = new Dictionary<int, SysUserPokers>();
        void Start()
        {

        }

        public void setPokers(List<SysUserPokers> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // A later entry with the same userId replaces an earlier one.
                PokerData[data[i].userId] = data[i];
            }
            StartCoroutine(PokerAnimationController());
        }
        /// <summary>
        /// With the current values, the stages start as follows: back faces at 0 s, spread at 1.5
        /// s, gather at 2.0 s, deal at 3.0 s, move to the origin at 8.0 s, return and reveal at 8.5
        /// s, and the per-seat reveal at 9.0 s. Each wait covers the previous stage's tween time
        /// plus the next stage's wait, so a stage starts only after the tweens before it have
        /// finished.
        /// </summary>
        IEnumerator PokerAnimationController()
        {
            PokerAnimationShowBack();
            yield return new WaitForSeconds(SufferingWaitTime);
            PokerAnimationSuffering();
            yield return new WaitForSeconds(SufferingTime + closeingWaitTime);
            PokerAnimationCloseing();
            yield return new WaitForSeconds(closeingTime + pushingWaitTime);
            PokerAnimationPushing();
            yield return new WaitForSeconds(pushingTime + opening1AWaitTime);
            PokerAnimationOpening1A();
            yield return new WaitForSeconds(opening1ATime + opening1BWaitTime);
            PokerAnimationOpening1B();
            yield return new WaitForSeconds(opening1BTime);
            PokerAnimationOpening2A();
            yield return new WaitForSeconds((opening2AWaitTime + opening2ATime + opening2BWaitTime + opening2BTime) * 5);
        }

        void PokerAnimationShowBack()//显示背面牌，并切换到默认位置
        {
            // The depth counter runs across all seats, so while the cards are stacked, those of
            // later seats and later slots draw above earlier ones.
            int depth = 0;
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    depth++;
                    sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>().atlas = niuniuAtlas;
                    sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>().spriteName = "pai-beimianhong";
                    sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>().depth = depth;
                    // Every card starts stacked on its seat's zeroPos.
                    sites[i].GetComponent<siteItem>().pais[j].transform.localPosition = sites[i].GetComponent<siteItem>().zeroPos;
                    sites[i].GetComponent<siteItem>().pais[j].SetActive(true);
                }
            }

        }
        void PokerAnimationSuffering()//整理动画（扇形排开，没有缩小）
        {
            // paiIndex counts cards across all seats, not within one seat, so the spread covers
            // every card on the table. With 25 cards in all, index 0 ends 120 units left of
            // zeroPos, index 12 sits on it and index 24 ends 120 units right.
            int paiIndex = 0;
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    // Starting each tween from the card's current position lets the stages chain
                    // without jumps.
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    tp.to = sites[i].GetComponent<siteItem>().zeroPos - new Vector3((12 - paiIndex) * SufferingOffset, 0, 0);
                    tp.delay = 0;
                    tp.duration = SufferingTime;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();
                    paiIndex++;
                }
            }
        }
        void PokerAnimationCloseing()//收牌动画
        {
            int paiIndex = 0;
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    // All cards return to their seat's zeroPos, undoing the spread.
                    tp.to = sites[i].GetComponent<siteItem>().zeroPos;
                    tp.delay = 0;
                    tp.duration = closeingTime;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();
                    paiIndex++;
                }
            }
        }
        void PokerAnimationPushing()//派发中间区域
        {
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    // Card j of every seat goes out in round j, with seats 0.2 s apart inside a
                    // round: with pushingTime 5, delay = i * 0.2 + j * 1.0. For example, seat 2
                    // card 3 starts at 3.4 s and takes 0.2 s.
                    float delay = i * (pushingTime / 25) + j * pushingTime / 5;
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    tp.to = sites[i].GetComponent<siteItem>().getPaiPos(j);
                    tp.delay = delay;
                    tp.duration = pushingTime / 25;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();

                    TweenRotation tr = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenRotation>();
                    tr.from = Vector3.zero;
                    // Each card spins one full turn while it travels.
                    tr.to = new Vector3(0, 0, 360);
                    tr.delay = delay;
                    tr.duration = pushingTime / 25;
                    tr.ResetToBeginning();
                    tr.enabled = true;
                    tr.PlayForward();
                    // One coroutine per card fires the deal sound when that card's movement
                    // starts.
                    StartCoroutine(pokerPushEnd(delay));

                }
            }
        }

        IEnumerator pokerPushEnd(float delay)
        {
            yield return new WaitForSeconds(delay);
            SoundNiuNiu.PlayFPSound();
        }

        void PokerAnimationOpening1A()
        {
            SoundNiuNiu.PlayKPSound();
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    // Cards gather at the panel's local origin, not at zeroPos.
                    tp.to = Vector3.zero;
                    tp.delay = 0;
                    tp.duration = opening1ATime;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();


                }
            }
        }
        void PokerAnimationOpening1B()
        {
            for (int i = 0; i < sites.Length; i++)
            {
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    tp.to = sites[i].GetComponent<siteItem>().getPaiPos(j);
                    tp.delay = 0;
                    tp.duration = opening1BTime;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();
                    // Every slot except index 3 is turned face up here; slot 3 stays on its back
                    // until PokerAnimationOpening2B.
                    if (j != 3)//前四张牌亮出来；
                    {
                        sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>().atlas = paiAtlas;
                        // PokerData must hold an entry for userId i + 1 with at least as many
                        // cards as the seat has slots, or the lookup throws.
                        NiuNiuData.setPaiImg(sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>(), PokerData[(i + 1)].pokers[j]);
                    }
                }

            }
        }
        void PokerAnimationOpening2A()
        {
            for (int i = 0; i < sites.Length; i++)
            {
                // Seat 0 shifts its cards by 100 units, the other seats by 50.
                int offset = i == 0 ? 100 : 50;
                for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
                {
                    TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                    tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                    // Slots 0 to 2 move right by the offset, slot 4 moves left by it, and slot 3
                    // stays still.
                    if (j < 3)//1-3号牌右移一点；
                    {
                        tp.to = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition + new Vector3(offset, 0, 0);
                    }
                    else if (j == 3)
                    {
                        tp.to = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                        // Schedules this seat's final reveal for the moment its slide ends, 0.5 +
                        // i * 1.0 s after this stage begins.
                        StartCoroutine(PokerAnimationOpening2B(i, opening2AWaitTime + opening2ATime + opening2BWaitTime + i * (
                        opening2AWaitTime + opening2ATime + opening2BWaitTime + opening2BTime)));
                    }
                    else
                    {
                        tp.to = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition - new Vector3(offset, 0, 0);
                    }
                    // Seats slide one after another, 1.0 s apart with the current values, so seat
                    // i starts at i seconds.
                    tp.delay = opening2AWaitTime + i * (
                        opening2AWaitTime + opening2ATime + opening2BWaitTime + opening2BTime);



                    tp.duration = opening2ATime;
                    tp.ResetToBeginning();
                    tp.enabled = true;
                    tp.PlayForward();
                }
            }
        }
        /// <summary>
        /// Plays the flip sound 0.5 s before waitTime, when this seat's slide starts. After the
        /// slide, it moves all cards back to their rest positions and reveals slot 3, and once that
        /// tween ends it shows the hand type and this client's reward. For seat 1 this puts the
        /// sound at 1.0 s, the reveal at 1.5 s and the result at 2.0 s after the stage starts.
        /// </summary>
        IEnumerator PokerAnimationOpening2B(int i, float waitTime)
        {
            yield return new WaitForSeconds(waitTime - 0.5f);
            SoundNiuNiu.PlayKPSound();
            yield return new WaitForSeconds(0.5f);
            for (int j = 0; j < sites[i].GetComponent<siteItem>().pais.Length; j++)
            {
                TweenPosition tp = sites[i].GetComponent<siteItem>().pais[j].GetComponent<TweenPosition>();
                tp.from = sites[i].GetComponent<siteItem>().pais[j].transform.localPosition;
                tp.to = sites[i].GetComponent<siteItem>().getPaiPos(j);
                tp.delay = 0;
                tp.duration = opening2BTime;
                tp.ResetToBeginning();
                tp.enabled = true;
                tp.PlayForward();

                if (j == 3)
                {
                    sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>().atlas = paiAtlas;
                    NiuNiuData.setPaiImg(sites[i].GetComponent<siteItem>().pais[j].GetComponent<UISprite>(), PokerData[(i + 1)].pokers[j]);
                }
            }
            yield return new WaitForSeconds(opening2BTime);
            // showMyReward only makes the label visible, so setSelfResultArray must have filled it
            // before this point for this round's value to appear.
            sites[i].GetComponent<siteItem>().setBetInfo(PokerData[(i + 1)]);
            sites[i].GetComponent<siteItem>().showMyReward();


        }
        public void setSelfResultArray(List<SelfBetResult> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // betUserId 1 maps to sites[0]; an id outside 1 to sites.Length throws.
                sites[data[i].betUserId - 1].GetComponent<siteItem>().setMyReward(data[i]);
            }
        }
        public void setAllBetGolds(List<SysUserBet> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Each reported seat total goes to the seat at userId - 1, where siteItem works
                // out how much of it is new.
                sites[data[i].userId - 1].GetComponent<siteItem>().setAllBetGold(data[i]);
            }
        }
        public void setMyBetGolds(NNUserBet data)
        {
            // Routes this client's own bet reply to its seat by the same userId - 1 mapping.
            sites[data.userId - 1].GetComponent<siteItem>().setMyBetGold(data);
        }

    }

}
