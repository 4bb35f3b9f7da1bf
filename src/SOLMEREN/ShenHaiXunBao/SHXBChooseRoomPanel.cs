/*
 * Drives the room choosing panel of the ShenHaiXunBao match, which shows the player's score, rank,
 * open times, entry cost and a paged list of ranking rewards, all read from ShenHaiXunBaoModel's
 * StartInfoRepData. Init wires the buttons and builds everything, and ReFreshPanel rebuilds the
 * info and the list from the model again. The scene buttons move the highlight to their room and
 * request start info for it. The start button hands the chosen scene to GamePuTongController, and
 * the arrows scroll the list three cells per page through a SpringPanel.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using Google.Protobuf.Collections;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.ShenHaiXunBao
{
    public class SHXBChooseRoomPanel : BasePanel
    {
        /// <summary>
        /// Springs the list's parent panel to a target position. It is found or added in Init and
        /// retargeted on each page turn.
        /// </summary>
        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos;

        public GameObject BtnClose;
        public GameObject BtnStart;
        public GameObject BtnRule;
        public GameObject BtnRuleClose;
        public GameObject BtnCanSai;
        public GameObject BtnBiSai;
        public GameObject BtnJiangLi;
        public GameObject BtnLowScene;
        public GameObject BtnMidScene;
        public GameObject BtnHighScene;
        public GameObject buttonLeft;
        public GameObject buttonRight;

        /// <summary>
        /// These markers take the place of the selected scene's button. The scene handlers keep
        /// exactly one marker and two buttons active.
        /// </summary>
        public GameObject LowSceneCurrentBtn;
        public GameObject MidSceneCurrentBtn;
        public GameObject HighSceneCurrentBtn;

        public GameObject ItemPrefab;
        public GameObject RulePanel;
        public GameObject CanSaiCurrent;
        public GameObject BiSaiCurrent;
        public GameObject JiangLiCurrent;

        public UIGrid Grid;

        public UISprite AvatarSprite;
        public UILabel UILabelScore;
        public UILabel UILabelRank;
        public UILabel UILabelOpenTime;
        public UILabel UILabelTitle;
        public UILabel UILabelFreeChallenge;
        public UILabel UILabelContinueFight;
        public GameObject UILabelChallengeAgain;

        /// <summary>
        /// Holds one clone of ItemPrefab per DayRankList entry, in list order.
        /// ShowSelectSceneRankInfo destroys and rebuilds them.
        /// </summary>
        private List<GameObject> lstCloneItem = new List<GameObject>();

        /// <summary>
        /// page counts from 1. totalPage 0 means it has not been computed yet, and GetTotalPage
        /// fills it when first needed.
        /// </summary>
        private int page = 1;
        private int totalPage = 0;

        /// <summary>
        /// Must run before any other use, because the click handlers and springPanel are set here.
        /// The three calls at the end all read StartInfoRepData, so the model must already hold a
        /// start info reply.
        /// </summary>
        public void Init()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnStart).onClick = OnStart;
            UIEventListener.Get(BtnRule).onClick = OnRule;
            UIEventListener.Get(BtnRuleClose).onClick = OnRuleClose;
            UIEventListener.Get(BtnCanSai).onClick = OnBtnCanSai;
            UIEventListener.Get(BtnBiSai).onClick = OnBtnBiSai;
            UIEventListener.Get(BtnJiangLi).onClick = OnJiangLi;
            UIEventListener.Get(BtnLowScene).onClick = OnBtnLowScene;
            UIEventListener.Get(BtnMidScene).onClick = OnBtnMidScene;
            UIEventListener.Get(BtnHighScene).onClick = OnBtnHighScene;
            UIEventListener.Get(buttonLeft).onClick = TrunLeft;
            UIEventListener.Get(buttonRight).onClick = TrunRight;

            // The SpringPanel sits on the Grid's parent, the same object whose UIScrollView
            // handles dragging.
            springPanel = Grid.transform.parent.GetComponent<SpringPanel>();
            if (springPanel == null)
            {
                springPanel = Grid.transform.parent.gameObject.AddComponent<SpringPanel>();
            }
            // This is the scroll position of page 1, and TrunScrollView offsets from its x.
            springPanelDefaultPos = new Vector3(-336, -54.3f, 0f);

            InitScenesCurrentBtn();
			SetPanelInfo ();
            ShowSelectSceneRankInfo();
        }

        private void SetPanelInfo()
        {
            Msg.ShenHaiXunBaoStartInfoRep data = Singleton<ShenHaiXunBaoModel>.Instance.StartInfoRepData;  
            // The avatar sprite is named by the user's AvatarId.
            AvatarSprite.spriteName = Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.AvatarId.ToString();
            TextAddFunc.SetText(UILabelScore, data.Score.ToString());
            TextAddFunc.SetText(UILabelRank, data.Rank.ToString());

            // OpenTime holds '|'-separated ranges, each written as start,end. For example,
            // "10:00,12:00|20:00,22:00" becomes "10:00~12:00 20:00~22:00". A range without a comma
            // throws on time[1].
            string[] openTimeList= data.OpenTime.Split('|');
			string openTime = string.Empty;
			for (int i=0; i<openTimeList.Length;i++)
			{
				string[] time = openTimeList [i].Split (',');
				openTime += time[0] + "~" + time[1];
				if(i != (openTimeList.Length - 1)) openTime += " ";
			}
            TextAddFunc.SetText(UILabelOpenTime, openTime);

            // RankListType 1 switches the title to the previous period's ranking, and any other
            // value keeps the current period's title.
            string models = "本期排行榜";
            if (1 == data.RankListType)
            {
                models = "上期排行榜";
            }
            TextAddFunc.SetText(UILabelTitle, models);

            // NewMatch 0 shows the continue label. NewMatch 1 shows the cost label when
            // MatchCostNum is positive and the free label otherwise. Other values leave the labels
            // as they were.
            if (0 == data.NewMatch)
            {
                SetContinueFight();
            }
            else if(1 == data.NewMatch)
            {
                if (0 < data.MatchCostNum)
                {
                    SetChallengeAgain();
                }
                else
                {
                    SetFreeChallenge();
                }
            }

        }

        /// <summary>
        /// Only hides the button of the scene in SceneID and never shows the others again. A
        /// SceneID that matches no case leaves all three markers hidden.
        /// </summary>
        private void InitScenesCurrentBtn()
        {
            LowSceneCurrentBtn.SetActive(false);
            MidSceneCurrentBtn.SetActive(false);
            HighSceneCurrentBtn.SetActive(false);
            switch ((GameType)Singleton<ShenHaiXunBaoModel>.Instance.StartInfoRepData.SceneID)
            {
                case GameType.ShenHaiXunBaoSaiL:
                    {
                        LowSceneCurrentBtn.SetActive(true);
                        BtnLowScene.SetActive(false);
                        break;
                    }
                case GameType.ShenHaiXunBaoSaiM:
                    {
                        MidSceneCurrentBtn.SetActive(true);
                        BtnMidScene.SetActive(false);
                        break;
                    }
                case GameType.ShenHaiXunBaoSaiH:
                    {
                        HighSceneCurrentBtn.SetActive(true);
                        BtnHighScene.SetActive(false);
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// These three setters keep exactly one of the free, continue and cost labels visible.
        /// </summary>
        private void SetFreeChallenge()
        {
            UILabelFreeChallenge.gameObject.SetActive(true);
            UILabelContinueFight.gameObject.SetActive(false);
            UILabelChallengeAgain.SetActive(false);
        }

        private void SetContinueFight()
        {
            UILabelFreeChallenge.gameObject.SetActive(false);
            UILabelContinueFight.gameObject.SetActive(true);
            UILabelChallengeAgain.SetActive(false);
        }

        private void SetChallengeAgain()
        {
            UILabelFreeChallenge.gameObject.SetActive(false);
            UILabelContinueFight.gameObject.SetActive(false);
            UILabelChallengeAgain.SetActive(true);
            
            // The cost label's children named num and Sprite get the cost amount and the cost
            // item's icon from the item config.
            Msg.ShenHaiXunBaoStartInfoRep data = Singleton<ShenHaiXunBaoModel>.Instance.StartInfoRepData;  
            TextAddFunc.SetText(UILabelChallengeAgain.transform.Find("num").GetComponent<UILabel>(), data.MatchCostNum.ToString());
            UISprite icon = UILabelChallengeAgain.transform.Find("Sprite").GetComponent<UISprite>();
            Common.Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(data.MatchCostItem);
            icon.spriteName = cfg.PicID.ToString();
        }

        /// <summary>
        /// Clears the controller's reference so it does not keep pointing at a destroyed panel.
        /// </summary>
        void OnDestroy()
        {
            Singleton<ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance = null;
        }

        /// <summary>
        /// Releases the model's abSourceSave object before popping and destroying the panel. The
        /// controller reference is cleared here as well as in OnDestroy.
        /// </summary>
        public void OnClose(GameObject go)
        {
			Destroy (Singleton<ShenHaiXunBaoModel>.Instance.abSourceSave);
			Singleton<ShenHaiXunBaoModel>.Instance.abSourceSave = null;
            SoundCommon.PlayButton();
            UIManager.GetInstance.OnlyPopBasePanel(this);
            Singleton<ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance = null;
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Turns back on the start button that OnStart disabled.
        /// </summary>
        public void EnableBtnStart()
        {
            BtnStart.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// If ChooseSence refuses the scene, nothing is sent and the button stays clickable.
        /// Otherwise its collider is turned off, so further clicks send no second request until
        /// EnableBtnStart runs.
        /// </summary>
        public void OnStart(GameObject go)
        {
            int IdScene = Singleton<ShenHaiXunBaoModel>.Instance.StartInfoRepData.SceneID;
            SoundCommon.PlayButton();
            if (!Singleton<GameBuyu.GamePuTongController>.Instance.ChooseSence(IdScene)) 
            {
                return;
            }
            BtnStart.GetComponent<BoxCollider>().enabled = false;
            Singleton<GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(IdScene);
        }

        /// <summary>
        /// When this room is switched off, only a message is shown. Otherwise the markers move to
        /// this room before its start info is requested with the room's fixed id.
        /// </summary>
        public void OnBtnLowScene(GameObject go)
        {
            SoundCommon.PlayButton();
            if (!UserInfo.SwitchStatusModel.Instance.GetSmallGameStatu(UserInfo.SmallGameType.ShenHaiXunBaoSaiL))
            {
                MessageBox.Show("该场暂未开放，敬请期待!");
                return;
            }
            BtnLowScene.SetActive(false);
            BtnMidScene.SetActive(true);
            BtnHighScene.SetActive(true);

            LowSceneCurrentBtn.SetActive(true);
            MidSceneCurrentBtn.SetActive(false);
            HighSceneCurrentBtn.SetActive(false);

            Singleton<ShenHaiXunBaoNet>.Instance.SendShenHaiXunBaoStartInfoReq_ID(14);
        }

        public void OnBtnMidScene(GameObject go)
        {
            SoundCommon.PlayButton();
            if (!UserInfo.SwitchStatusModel.Instance.GetSmallGameStatu(UserInfo.SmallGameType.ShenHaiXunBaoSaiM))
            {
                MessageBox.Show("该场暂未开放，敬请期待!");
                return;
            }
            BtnLowScene.SetActive(true);
            BtnMidScene.SetActive(false);
            BtnHighScene.SetActive(true);

            LowSceneCurrentBtn.SetActive(false);
            MidSceneCurrentBtn.SetActive(true);
            HighSceneCurrentBtn.SetActive(false);

            Singleton<ShenHaiXunBaoNet>.Instance.SendShenHaiXunBaoStartInfoReq_ID(15);
        }

        public void OnBtnHighScene(GameObject go)
        {
            SoundCommon.PlayButton();
            if (!UserInfo.SwitchStatusModel.Instance.GetSmallGameStatu(UserInfo.SmallGameType.ShenHaiXunBaoSaiH))
            {
                MessageBox.Show("该场暂未开放，敬请期待!");
                return;
            }
            BtnLowScene.SetActive(true);
            BtnMidScene.SetActive(true);
            BtnHighScene.SetActive(false);

            LowSceneCurrentBtn.SetActive(false);
            MidSceneCurrentBtn.SetActive(false);
            HighSceneCurrentBtn.SetActive(true);

            Singleton<ShenHaiXunBaoNet>.Instance.SendShenHaiXunBaoStartInfoReq_ID(16);
        }

        /// <summary>
        /// These are the tab highlights of the rule panel, and each Show method leaves exactly one
        /// of the three active.
        /// </summary>
        private void ShowCanSai()
        {
            CanSaiCurrent.SetActive(true);
            BiSaiCurrent.SetActive(false);
            JiangLiCurrent.SetActive(false);
        }

        private void ShowBiSai()
        {
            CanSaiCurrent.SetActive(false);
            BiSaiCurrent.SetActive(true);
            JiangLiCurrent.SetActive(false);
        }

        private void ShowJiangLi()
        {
            CanSaiCurrent.SetActive(false);
            BiSaiCurrent.SetActive(false);
            JiangLiCurrent.SetActive(true);
        }

        /// <summary>
        /// The rule panel always opens on the first tab.
        /// </summary>
        public void OnRule(GameObject go)
        {
            SoundCommon.PlayButton();
            RulePanel.SetActive(true);
            ShowCanSai();
        }

        public void OnBtnCanSai(GameObject go)
        {
            SoundCommon.PlayButton();
            ShowCanSai();
        }

        public void OnBtnBiSai(GameObject go)
        {
            SoundCommon.PlayButton();
            ShowBiSai();
        }

        public void OnJiangLi(GameObject go)
        {
            SoundCommon.PlayButton();
            ShowJiangLi();
        }

        public void OnRuleClose(GameObject go)
        {
            SoundCommon.PlayButton();
            RulePanel.SetActive(false);
        }

        /// <summary>
        /// Unlike Init, this does not call InitScenesCurrentBtn, so the scene markers keep what the
        /// scene handlers set.
        /// </summary>
        public void ReFreshPanel()
        {
			SetPanelInfo ();
            ShowSelectSceneRankInfo();
        }

        public void ShowSelectSceneRankInfo()
        {
            // Resets paging and locks the right arrow and dragging until ItemAnim finishes, so the
            // list cannot be scrolled while the items slide in.
            page = 1;
            totalPage = 0;
            buttonLeft.SetActive(false);
            buttonRight.SetActive(true);
            buttonRight.GetComponent<BoxCollider>().enabled = false;
            foreach (var item in lstCloneItem)
            {
                Destroy(item);
            }
            lstCloneItem.Clear();
            Grid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
            foreach (Msg.ShenHaiXunBaoDayRankInfo item in Singleton<ShenHaiXunBaoModel>.Instance.StartInfoRepData.DayRankList)
            {
                GameObject go = Instantiate(ItemPrefab);
                go.transform.SetParent(ItemPrefab.transform.parent);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                // Starts the clone far off to the right, out of view, before ItemAnim tweens it
                // into place.
                go.transform.localPosition = new Vector3(4000, 0, 0);
                lstCloneItem.Add(go);
                go.SetActive(true);
                Transform tf = go.transform;
                UILabel LalRanking = tf.Find("SptRank/LalRank").GetComponent<UILabel>();
                UISprite SptRank = tf.Find("SptRank").GetComponent<UISprite>();
                // A single rank uses its own sprite, so rank 2 gives "sh_no2" with the label
                // hidden. A range such as 4 to 10 uses "sh_no4" and shows "4-10".
                if (item.RankBegin == item.RankEnd)
                {
                    SptRank.spriteName = "sh_no" + item.RankBegin;
                    LalRanking.gameObject.SetActive(false);
                }
                else
                {
                    SptRank.spriteName = "sh_no4";
                    TextAddFunc.SetText(LalRanking, item.RankBegin + "-" + item.RankEnd);
                    LalRanking.gameObject.SetActive(true);
                }

                UISprite SptAward = tf.Find("SptAward").GetComponent<UISprite>();
                // The reward icon comes from the item config's PicID for RewardItemId.
                Common.Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(item.RewardItemId);
                SptAward.spriteName = cfg.PicID.ToString();
                TextAddFunc.SetText(tf.Find("LalAwardNum").GetComponent<UILabel>(), "X" + item.RewardItemNum);
                TextAddFunc.SetText(tf.Find("LalNick").GetComponent<UILabel>(), item.Nick);
                TextAddFunc.SetText(tf.Find("LalLastJiFen").GetComponent<UILabel>(), item.Score.ToString());
            }
            // Springs the list back to page 1 to match the reset page counter.
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAnim());
        }

        /// <summary>
        /// Staggers the items: item i waits i*0.05 s and slides from five cells out to i cells. So
        /// item 3 starts 0.15 s late and stops at 3*cellWidth. ItemPrefab must carry TweenPosition
        /// and TweenAlpha.
        /// </summary>
        IEnumerator ItemAnim()
        {
            float allTime = 0;
            for (int i = 0; i < lstCloneItem.Count; i++)
            {
                allTime = i * 0.05f;
                lstCloneItem[i].GetComponent<TweenPosition>().delay = allTime;
                lstCloneItem[i].GetComponent<TweenPosition>().duration = 0.5f;
                lstCloneItem[i].GetComponent<TweenPosition>().from = new Vector3(Grid.cellWidth * 5,0);
                lstCloneItem[i].GetComponent<TweenPosition>().to = new Vector3(Grid.cellWidth * i,0);
                lstCloneItem[i].GetComponent<TweenPosition>().enabled = true;

                lstCloneItem[i].GetComponent<TweenAlpha>().duration = 0.4f;
                lstCloneItem[i].GetComponent<TweenAlpha>().enabled = true;

            }
            if (lstCloneItem.Count > 0)
            {
                allTime += lstCloneItem[lstCloneItem.Count - 1].GetComponent<TweenPosition>().duration;
            }
            // After this fixed wait, dragging and the right arrow are unlocked again.
            yield return new WaitForSeconds(0.65f);
            Grid.transform.parent.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
            buttonRight.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// Each page moves three cells left of the default x and keeps the current y. With
        /// cellWidth 200, page 2 targets -336 - 600 = -936.
        /// </summary>
        private void TrunScrollView()
        {
            springPanel.target = new Vector3(springPanelDefaultPos.x-((page - 1) * Grid.cellWidth*3),springPanel.transform.localPosition.y);
            springPanel.enabled = true;

        }

        /// <summary>
        /// Returns the ceiling of count/3 and caches it. 7 items give 6/3+1 = 3 pages, and 0 items
        /// give 1 because -1/3 truncates to 0.
        /// </summary>
        private int GetTotalPage()
        {
            if (totalPage == 0)
            {
                totalPage = (lstCloneItem.Count - 1) / 3 + 1;
            }
            return totalPage;
        }
        private void TrunLeft(GameObject go)
        {
            SOLMEREN.Common.Model.SoundCommon.PlayButton();
            page = page > 1 ? page - 1 : 1;
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        private void TrunRight(GameObject go)
        {
            SOLMEREN.Common.Model.SoundCommon.PlayButton();
            // Stops at the last page, so a click there only springs back to the same position.
            page = page < GetTotalPage() ? page + 1 : GetTotalPage();
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        /// <summary>
        /// Compares against the totalPage field rather than calling GetTotalPage. The list reset
        /// hides the left arrow, so it only appears after TrunRight has computed totalPage.
        /// </summary>
        private void UpdateLeftRightButtons()
        {
            if (page == 1)
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = false;
                buttonLeft.SetActive(false);
            }
            else
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = true;
                buttonLeft.SetActive(true);
            }
            if (page == totalPage)
            {
                buttonRight.GetComponent<BoxCollider>().enabled = false;
                buttonRight.SetActive(false);
            }
            else
            {
                buttonRight.GetComponent<BoxCollider>().enabled = true;
                buttonRight.SetActive(true);
            }
        }
    }
}
