/*
 * Drives a ranking panel that shows the player's score and rank, the previous top three, an
 * entry-cost hint and a paged list of reward rows. It also handles the rule, tab, close and enter
 * buttons. Each time it is enabled, it sets the avatar and sends a base-info request. setOtherInfo
 * fills the labels from a BigRaceBaseInfoNew, and setReward rebuilds one cloned row per entry and
 * resets to page 1. The arrow buttons step through pages of three rows by moving the scroll view
 * with a SpringPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Buyu.Network;
using System;

namespace Demo.Common.View
{
    public class DaJiangPanel : MonoBehaviour
    {
        public UILabel labelCurJiFen;
        public UILabel labelCurRank;
        public UILabel labelOpenTime;
        public UILabel labelLastNo1Nick;
        public UILabel labelLastNo2Nick;
        public UILabel labelLastNo3Nick;
        public UILabel labelLastNo1Score;
        public UILabel labelLastNo2Score;
        public UILabel labelLastNo3Score;
        public UILabel labelLastNo1JiFen;
        public UISprite MyAvatar;
        public UILabel labelMonth;
        public UILabel labelDay;

        public GameObject labelSubmit1;
        public GameObject labelSubmit2;
        public GameObject labelSubmit3;
        public UILabel labelSubmit3Num;
        public UILabel labelCurPage;
        public UILabel labelTotalPage;
        public GameObject buttonStart;
        public GameObject buttonRule;
        public GameObject buttonClose;
        public GameObject buttonLeft;
        public GameObject buttonRight;
        public GameObject scrollView;
        public GameObject Grid;
        public GameObject PaimingItem;

        public GameObject dantouGo;
        public GameObject rmbGo;

        public GameObject leftBtn;
        public GameObject centerBtn;
        public GameObject rightBtn;
        public GameObject closeBtn;
        public GameObject DaJiangSaiRuleExplainPanel;

        /// <summary>
        /// page is 1-based; totalPage stays 0 until GetTotalPage first computes it.
        /// </summary>
        private int page=1;
        private int totalPage;

        public static bool BRIsDayReward = false;

        /// <summary>
        /// Rows cloned by setReward; they are destroyed and replaced on each call, and their count
        /// drives the page total.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(leftBtn).onClick = SetActiveLeft;
            UIEventListener.Get(centerBtn).onClick = SetActiveCenter;
            UIEventListener.Get(rightBtn).onClick = SetActiveRight;

            UIEventListener.Get(buttonRule).onClick = OnRaceRule;
            UIEventListener.Get(buttonClose).onClick = close;
            UIEventListener.Get(buttonStart).onClick = enterGame;
            UIEventListener.Get(buttonLeft).onClick = TrunLeft;
            UIEventListener.Get(buttonRight).onClick = TrunRight;

            // SYSTIME is read as DateTime ticks, and month and day are shown without zero padding,
            // for example 3 and 7.
            this.labelMonth.text = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME).Month.ToString();
            this.labelDay.text = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME).Day.ToString();

            // Exactly one of rmbGo and dantouGo is shown, chosen by the SDK check.
            if(SdkConnect.SdkOthers.isNeedShowRMB() == true)
            {
                this.rmbGo.SetActive(true);
                this.dantouGo.SetActive(false);
            }
            else
            {
                this.rmbGo.SetActive(false);
                this.dantouGo.SetActive(true);
            }
        }

        private void OnEnable()
        {
            // Runs on every enable, so reopening the panel refreshes the avatar and sends a fresh
            // request.
            MyAvatar.spriteName = UserInfo.Role.Avatar.ToString();

            PackSender.Send_CMD_BIGRACE_BASEINFONew_REQ();
        }

        public static void setInfo1(BigRaceBaseInfoNew data)
        {
            // Stored statically so it outlives the panel instance.
            BRIsDayReward = data.BRIsDayReward;
        }
        public static void setInfo2(List<BigRaceBaseInfo2> data)
        {
        }

        /// <summary>
        /// Expects entries like nick:score separated by '|' and fills at most three places, with
        /// nicks cut to 6 characters. With "abcdefgh:120|xy:90" the labels become abcdef/120 and
        /// xy/90, and the third place keeps its previous text.
        /// </summary>
        void setRankTopThree(String data)
        {
            // Returns early on null or empty input, leaving the previous labels in place.
            if (data == string.Empty || data == null)
            {
                return;
            }

            string[] roleInfo = data.Split('|');
            if (roleInfo.Length > 0)
            {
                string[] role = roleInfo[0].Split(':');
                labelLastNo1Nick.text = role[0].Substring(0, role[0].Length > 6 ? 6 : role[0].Length);
                labelLastNo1Score.text = role[1].ToString();
            }
            if (roleInfo.Length > 1)
            {
                string[] role = roleInfo[1].Split(':');
                labelLastNo2Nick.text = role[0].Substring(0, role[0].Length > 6 ? 6 : role[0].Length);
                labelLastNo2Score.text = role[1].ToString();
            }
            if (roleInfo.Length > 2)
            {
                string[] role = roleInfo[2].Split(':');
                labelLastNo3Nick.text = role[0].Substring(0, role[0].Length > 6 ? 6 : role[0].Length);
                labelLastNo3Score.text = role[1].ToString();
            }
        }
        
        void setOtherInfo(BigRaceBaseInfoNew data)
        {
            labelCurJiFen.text = data.score.ToString();
            labelCurRank.text = data.rank.ToString();
            labelOpenTime.text = data.startTime + "~" + data.endTime;
            setRankTopThree(data.weekWinnerNick);
            labelLastNo1JiFen.text = data.weekWinnerScore.ToString();
            // Exactly one submit label is shown. labelSubmit3 shows the cost for a new match with
            // a positive cost, labelSubmit1 is shown for a new free match, and labelSubmit2 is
            // shown otherwise.
            if (data.newMatch == true)
            {
                if (data.matchCost > 0)
                {
                    this.labelSubmit1.SetActive(false);
                    this.labelSubmit2.SetActive(false);
                    this.labelSubmit3.SetActive(true);
                    labelSubmit3Num.text = data.matchCost.ToString();
                }
                else
                {
                    this.labelSubmit1.SetActive(true);
                    this.labelSubmit2.SetActive(false);
                    this.labelSubmit3.SetActive(false);
                }
            }
            else
            {
                this.labelSubmit1.SetActive(false);
                this.labelSubmit2.SetActive(true);
                this.labelSubmit3.SetActive(false);
            }
        }

        void setReward(List<BigRaceBaseInfo2> data)
        {
            // Old rows are destroyed first, so repeated calls do not stack rows.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                UnityEngine.Object.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(PaimingItem) as GameObject;
                go.transform.parent = PaimingItem.transform.parent;
                // The far-off start position keeps each new row out of view until the grid
                // repositions it below.
                go.transform.localPosition = new Vector3(4000, 2000, 0);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                cloneGameObject.Add(go);
                go.GetComponent<Widget_DaJiangRankItem>().setInfo(data[i]);
                 
            }
            // The template is hidden, so only the clones are shown.
            this.PaimingItem.SetActive(false);
            Grid.GetComponent<UIGrid>().repositionNow = true;
            // Each rebuild returns the view to page 1.
            TrunFirst();
        }
         
        void enterGame(GameObject go)
        {
            GameListPanel.enterGame(300);
        }

        /// <summary>
        /// Leaving sends the server request first, then shows a waiting window while HallController
        /// switches to the JingJiChang panel.
        /// </summary>
        void close(GameObject go)
        {

            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            Window_Waiting.Show(0.7f, string.Empty, 0.5f, true);
            HallController.GetOne().ShowJingJiChangPanel();
        }

        void TrunFirst()
        {
            page = 1;
            TrunScrollView();
        }
        void TrunLeft(GameObject go)
        {
            // Clamped at 1, so pressing left on page 1 stays on page 1.
            page = (page > 1) ? page - 1 : 1;
            TrunScrollView();
            UpdateLeftRightButtons();
        }
        void TrunRight(GameObject go)
        {
            // Clamped to the total page count, so pressing right on the last page stays there.
            page = (page < GetTotalPage()) ? page + 1 : GetTotalPage();
            TrunScrollView();
            UpdateLeftRightButtons();
        }
        void UpdateLeftRightButtons()
        {
            if (page == 1)
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = false;
                buttonLeft.transform.Find("Sprite").gameObject.SetActive(false);
            }
            else
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = true;
                buttonLeft.transform.Find("Sprite").gameObject.SetActive(true);
            }

            // Compares with the cached totalPage field, which GetTotalPage filled during paging.
            if (page == totalPage)
            {
                buttonRight.GetComponent<BoxCollider>().enabled = false;
                buttonRight.transform.Find("Sprite").gameObject.SetActive(false);
            }
            else
            {
                buttonRight.GetComponent<BoxCollider>().enabled = true;
                buttonRight.transform.Find("Sprite").gameObject.SetActive(true);
            }
        }
        int GetTotalPage()
        {
            if (totalPage == 0)
            {
                // Three rows per page, rounded up: 7 rows give 6/3+1 = 3 pages, 3 rows give 1, and
                // 0 rows give 1 because -1/3 truncates to 0. Once the value is nonzero, it is
                // cached and not recomputed.
                totalPage = (cloneGameObject.Count - 1) / 3 + 1;
            }
            return totalPage;
        }

        void TrunScrollView()
        {
            // Each page is three cells wide, so the target x is -(page-1) times three cell widths,
            // keeping the current y; page 3 with cellWidth 200 targets x = -1200. Enabling the
            // SpringPanel animates the scroll view toward that target.
            scrollView.GetComponent<SpringPanel>().target = new Vector3(-(page - 1) * Grid.GetComponent<UIGrid>().cellWidth * 3, scrollView.transform.localPosition.y);
            scrollView.GetComponent<SpringPanel>().enabled = true;

            setPage();
        }

        void setPage()
        {
            labelCurPage.text = page.ToString();
            labelTotalPage.text = GetTotalPage().ToString();
        }


        void OnRaceRule(GameObject button)
        {
            DaJiangSaiRuleExplainPanel.SetActive(true);
        }

        /// <summary>
        /// Each of the three tab buttons owns a child named Content; the clicked button's Content
        /// is shown and the other two are hidden.
        /// </summary>
        public void SetActiveLeft(GameObject go)
        {
            SetTrue(leftBtn);
            SetFalse(rightBtn);
            SetFalse(centerBtn);
        }
        public void SetActiveCenter(GameObject go)
        {
            SetTrue(centerBtn);
            SetFalse(rightBtn);
            SetFalse(leftBtn);
        }
        public void SetActiveRight(GameObject go)
        {
            SetTrue(rightBtn);
            SetFalse(leftBtn);
            SetFalse(centerBtn);
        }

        public void SetTrue(GameObject temp)
        {
            temp.transform.Find("Content").gameObject.SetActive(true);
        }

        public void SetFalse(GameObject temp)
        {
            temp.transform.Find("Content").gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides only the rule panel opened by OnRaceRule; close handles leaving the panel.
        /// </summary>
        void OnClose(GameObject go)
        {
            DaJiangSaiRuleExplainPanel.SetActive(false);
        }
    }
}
