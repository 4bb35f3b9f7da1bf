/*
 * Manages the expanded betting board: a grid of normal animal/color cells (BetItemInfo) and a row
 * of zxh cells (ZXHObjInfo, colorType 9). SetDetail builds and resets the cells, and setMyBetGolds
 * and setAllBetGolds route server bet data to them by color and animal. The panel also records
 * this round's bets so ChipsPanel's auto bet can replay them later. It slides itself and a
 * click-to-close mask in and out, keeping ChipsPanel.isBet in step with the board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.ForestBall.Network;
using Demo.ForestBall.Model;


namespace Demo.ForestBall.View
{
    public class BetBigPanel : MonoBehaviour
    {
        public GameObject[] normalBet;
        public GameObject[] zxhBet;
        public GameObject zheZhaoBtn;
        public GameObject cloBtn;
        public long thisBetAll;

        /// <summary>
        /// Holds the last full list passed to setAllBetGolds and its split into normal and zxh
        /// entries.
        /// </summary>
        private List<SLWHUserBet> lstAll = new List<SLWHUserBet>();
        private List<SLWHUserBet> lstAllNormal = new List<SLWHUserBet>();
        private List<SLWHUserBet> lstAllZXH = new List<SLWHUserBet>();
        /// <summary>
        /// lstLastBet is what auto bet replays; lstThisBet collects the current round.
        /// </summary>
        public List<SLWHUserBet> lstLastBet = new List<SLWHUserBet>();
        public List<SLWHUserBet> lstThisBet = new List<SLWHUserBet>();
     

        void Start()
        {
            UIEventListener.Get(zheZhaoBtn).onClick = onClose;
            UIEventListener.Get(cloBtn).onClick = onClose;
        }


        /// <summary>
        /// Call this before any bets are routed. It adds the info components where missing, assigns
        /// their keys and clears their counters.
        /// </summary>
        public void SetDetail()
        {
            for (int i = 0; i < normalBet.Length; i++)
            {
                BetItemInfo info;
                if (normalBet[i].GetComponent<BetItemInfo>() == null)
                {
                    info = normalBet[i].AddComponent<BetItemInfo>();
                }
                else
                {
                    info = normalBet[i].GetComponent<BetItemInfo>();
                }
                // Grid position maps to keys with four animal types per color row; for example,
                // index 6 becomes type 2, color 1. GetValueByKey needs these keys set first.
                info.type = i % 4;
                info.color = i / 4;
                normalBet[i].GetComponent<BetItemInfo>().ClearData();
                normalBet[i].GetComponent<BetItemInfo>().GetValueByKey();
                normalBet[i].GetComponent<BetItemInfo>().SetFixedInfo();
            }
            for (int i = 0; i < zxhBet.Length; i++)
            {
                ZXHObjInfo info;
                if (zxhBet[i].GetComponent<ZXHObjInfo>() == null)
                {
                    info = zxhBet[i].AddComponent<ZXHObjInfo>();
                }
                else
                {
                    info = zxhBet[i].GetComponent<ZXHObjInfo>();
                }
                // ZXHRate is indexed by cell position, so it needs one entry per zxh cell.
                info.rate = ForestBallController.ZXHRate[i];
                info.type = i;
                info.color = 9;
                zxhBet[i].GetComponent<ZXHObjInfo>().ClearData();
                zxhBet[i].GetComponent<ZXHObjInfo>().SetFixedInfo();
            }
        }
        //对下注信息进行分发
        public void setMyBetGolds(SLWHUserBet data)
        {
            // Adds the bet to every cell whose keys match. A colorType of 9 selects the zxh row,
            // where only animalType is compared.
            SoundForestBall.PlayAddGold();
            if (data.colorType == 9)
            {
                for (int i = 0; i < zxhBet.Length; i++)
                {
                    if (zxhBet[i].GetComponent<ZXHObjInfo>().type == data.animalType)
                    {
                        zxhBet[i].GetComponent<ZXHObjInfo>().SetMyBetGold(data);
                    }
                }
            }
            else
            {
                for (int i = 0; i < normalBet.Length; i++)
                {
                    if (normalBet[i].GetComponent<BetItemInfo>().color == data.colorType &&
                        normalBet[i].GetComponent<BetItemInfo>().type == data.animalType)
                    {
                        normalBet[i].GetComponent<BetItemInfo>().SetMyBetGold(data);
                    }
                }
            }
        }

        public void setAllBetGolds(List<SLWHUserBet> data)
        {
            lstAll = data;
            lstAllNormal.Clear();
            lstAllZXH.Clear();

            //分离数据
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].colorType == 9)
                {
                    lstAllZXH.Add(data[i]);
                }
                else
                {
                    lstAllNormal.Add(data[i]);
                }

            }

            // Pairs cell i with the i-th entry of its group and updates only when the keys match.
            // The server list must therefore come in the same order as SetDetail's layout and hold
            // at least one entry per cell.
            for (int i = 0; i < zxhBet.Length; i++)
            {
                if (zxhBet[i].GetComponent<ZXHObjInfo>().type == lstAllZXH[i].animalType)
                {
                    zxhBet[i].GetComponent<ZXHObjInfo>().SetAllBetGold(lstAllZXH[i]);
                }
            }
            for (int i = 0; i < normalBet.Length; i++)
            {
                if (normalBet[i].GetComponent<BetItemInfo>().color == lstAllNormal[i].colorType)
                {
                    if (normalBet[i].GetComponent<BetItemInfo>().type == lstAllNormal[i].animalType)
                    {
                        normalBet[i].GetComponent<BetItemInfo>().SetAllBetGold(lstAllNormal[i]);
                    }
                }
            }
        }

        public void AddValueToThisBet(SLWHUserBet thisBet)
        {
            lstThisBet.Add(thisBet);
            thisBetAll += thisBet.betGold;
        }
        public void CopyThisBet()
        {
            // An empty round keeps the previous last bet. lstLastBet takes the same list object,
            // not a copy.
            if (lstThisBet.Count == 0)
            {
                return;
            }
            lstLastBet = lstThisBet;
        }
        public void ClearThisBet()
        {
            // Making a new list instead of calling Clear() keeps the entries that CopyThisBet just
            // shared with lstLastBet.
            lstThisBet = new List<SLWHUserBet>();
            thisBetAll = 0;
        }

        public void AutoBetContent(SLWHUserBet data)
        {
            RequestSender.Instance.Send_BET_REQUEST(data.colorType, data.animalType, data.betGold);
        }

        /// <summary>
        /// Opening plays the tween forward and fades in the mask after a delay. Closing reverses
        /// the tween, hides the mask at once and makes the clock timer visible again.
        /// </summary>
        public void MoveUpBetPanel(bool isOpen)
        {
            if (isOpen)
            {
                this.gameObject.GetComponent<TweenPosition>().PlayForward();
                this.gameObject.GetComponent<TweenPosition>().enabled = true;
                StartCoroutine(ZheZhaoUp());

            }
            else
            {
                this.gameObject.GetComponent<TweenPosition>().PlayReverse();
                this.gameObject.GetComponent<TweenPosition>().enabled = true;
                zheZhaoBtn.SetActive(false);
                ForestBallController.GetOne().clockPanel[1].transform.Find("timer").GetComponent<UILabel>().color = new Color(255, 255, 255, 255);
            }
        }


        IEnumerator ZheZhaoUp()
        {
            // Alpha 0 hides the clock timer while the board is open.
            ForestBallController.GetOne().clockPanel[1].transform.Find("timer").GetComponent<UILabel>().color = new Color(255, 255, 255, 0);
            // The mask appears only 0.3 s after the slide starts.
            yield return new WaitForSeconds(0.3f);
            zheZhaoBtn.SetActive(true);
            zheZhaoBtn.GetComponent<TweenAlpha>().PlayForward();
            zheZhaoBtn.GetComponent<TweenAlpha>().enabled = true;
        }

        public void onClose(GameObject go)
        {
            // The mask and the close button both toggle ChipsPanel.isBet and move the board to
            // match, so the flag and the board position stay in step.
            ForestBallController.GetOne().chipsPanel.isBet = !ForestBallController.GetOne().chipsPanel.isBet;
            MoveUpBetPanel(ForestBallController.GetOne().chipsPanel.isBet);
        }
      
    }
}
