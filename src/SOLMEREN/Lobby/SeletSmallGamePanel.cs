/*
 * Small-game picker panel in the lobby. Show sets each game button's visibility from the
 * small-game switches (and, for the tower game, from gold and scene settings) and asks the grid to
 * relayout. A game click runs a scene check for most games, refuses while another download runs,
 * disables every button, records the game type on Game.GetOne(), hides the button's icon and
 * starts its Loading downloader, whose callback then contacts the server using the type just
 * recorded. OpenSmallGame reaches the same handlers from code, and closing or destroying the panel
 * clears LobbyController's reference to it.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.NewPaTa;
using SOLMEREN.ShenHaiXunBao;
using SOLMEREN.SmallGameWeekRank;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;

namespace SOLMEREN.Lobby
{
    public class SeletSmallGamePanel : BasePanel
    {
        public GameObject mBtn_Close;
        public GameObject mBaoShiMiCheng;
        public GameObject mPaTa;
        public GameObject mWeekRank;
        public GameObject mBaoShiMiCheng_BingJing;
        public GameObject mDaNaoLongGong;
        public GameObject mDaNaoLongGong_BingJing;

        public GameObject mShenHaiXunBaoSai;
        public GameObject mBaiGuiYeXing;

        public UIGrid gird;

        GameObject oldBtu = null;
        /// <summary>
        /// Holds every child of the parent of mBaoShiMiCheng, filled once in Start; SetBtuClick
        /// toggles their colliders as a group.
        /// </summary>
        private List<GameObject> BtuList = new List<GameObject>();

        void Start()
        {
            // Collects every sibling under that parent, including ones not held in fields; each is
            // expected to carry a BoxCollider for SetBtuClick.
            for (int i = 0; i < mBaoShiMiCheng.transform.parent.childCount; i++)
            {
                BtuList.Add(mBaoShiMiCheng.transform.parent.GetChild(i).gameObject);
            }
            UIEventListener.Get(mBtn_Close).onClick = OnclickBtn_Close;
            UIEventListener.Get(mBaoShiMiCheng).onClick = OnClick_mBaoShiMiCheng;
            UIEventListener.Get(mBaoShiMiCheng_BingJing).onClick = OnClick_mBaoShiMiCheng_BingJing;
            UIEventListener.Get(mPaTa).onClick = OnClick_mPaTa;
            UIEventListener.Get(mWeekRank).onClick = OnClick_mWeekRank;
            UIEventListener.Get(mShenHaiXunBaoSai).onClick = OnClick_mShenHaiXunBaoSai;
            UIEventListener.Get(mBaiGuiYeXing).onClick = OnClick_mBaiGuiYeXing;
            if (mDaNaoLongGong)
            {
                UIEventListener.Get(mDaNaoLongGong).onClick = OnClick_mDaNaoLongGong;
            }
            if (mDaNaoLongGong_BingJing)
            {
                UIEventListener.Get(mDaNaoLongGong_BingJing).onClick = OnClick_mDaNaoLongGong_BingJing;
            }
        }
        public void Show()
        {
            // The deep-sea button needs its master switch plus at least one of the L, M or H
            // switches; e.g. master on with only M on shows it, master on with none hides it.
            var state = false;
            if (Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSai))
            {
                if (Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiL) ||
                    Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiM) ||
                    Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiH))
                {
                    state = true;
                }
            }
            mShenHaiXunBaoSai.SetActive(state);
            mBaoShiMiCheng.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.BaoShiMiCheng));
            mBaoShiMiCheng_BingJing.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.BaoShiMiChengBingJing));
            // As in Start, the two optional buttons are used only when assigned.
            if (mDaNaoLongGong) mDaNaoLongGong.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.DaNaoLongGong));
            if (mDaNaoLongGong_BingJing) mDaNaoLongGong_BingJing.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.DaNaoLongGong_BingJing));
            mBaiGuiYeXing.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.BaiGuiYeXing));
            // With the PaTa switch on, the button changes only when Money1 exceeds scene 50's
            // MaxGold and that MaxGold is non-zero, and then takes the scene state from
            // LobbyModel; e.g. with MaxGold 3000, 5000 gold applies the state while 2000 gold
            // leaves the button as it was. With the switch off it is hidden.
            if (Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.PaTa))
            {
                if (UserInfoModel.Instance.GetUserInfo().Money1 > CfgModel.Instance.GetCfgScene(50).MaxGold)
                {
                    if (Singleton<CfgModel>.Instance.GetCfgScene(50).MaxGold != 0)
                    {
                        mPaTa.SetActive(Singleton<LobbyModel>.Instance.GetSenceStates(50));
                    }
                }
            }
            else
            {
                mPaTa.SetActive(false);
            }
            mWeekRank.SetActive(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu(SmallGameType.WeekRank));
            // Buttons were just turned on or off, so the grid is told to reposition them and close
            // the gaps.
            gird.repositionNow = true;
        }
        public void OnClick_mWeekRank(GameObject go)
        {
            // Unlike the game handlers, nothing is downloaded here; the buttons are only disabled
            // before the rank panel opens.
            SetBtuClick(false);
            Singleton<SmallGameWeekRankController>.Instance.DoShowWeekRankPanel();
        }
        void OnClick_mBaoShiMiCheng(GameObject btu)
        {
            // ChooseSence decides whether the scene can be entered; on false the click does
            // nothing and the buttons stay clickable.
            if (!Singleton<GamePuTongController>.Instance.ChooseSence(9))
            {
                return;
            }
            // Downloader.isDownloading is shared across all handlers, so only one game download
            // runs at a time; a toast asks the player to wait.
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // Order matters: the game type is set before the download starts, because
            // TongYongCallBack reads it back from Game.GetOne() when the downloader invokes it.
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.BaoShiMiCheng);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(TongYongCallBack);
        }

        void OnClick_mBaiGuiYeXing(GameObject btu)
        {
            if (!Singleton<GamePuTongController>.Instance.ChooseSence(27))
            {
                return;
            }
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.BaiGuiYeXing);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(TongYongCallBack);
        }

        void OnClick_mBaoShiMiCheng_BingJing(GameObject btu)
        {
            if (!Singleton<GamePuTongController>.Instance.ChooseSence(25))
            {
                return;
            }
            // The money request is sent before the download check, so it goes out even when the
            // click is then refused.
            Singleton<UserInfoNet>.Instance.GetUserMoneyReq(8);
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.BaoShiMiCheng_BingJing);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(TongYongCallBack);
        }

        void OnClick_mPaTa(GameObject btu)
        {

            // Unlike the other games, no ChooseSence check runs here, and the downloader's
            // callback is NewPaTaCallBack.
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.PaTa);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(NewPaTaCallBack);
        }

        void OnClick_mDaNaoLongGong(GameObject btu)
        {
            if (!Singleton<GamePuTongController>.Instance.ChooseSence(12))
            {
                return;
            }
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.DaNaoLongGong);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(TongYongCallBack);
        }


        void OnClick_mDaNaoLongGong_BingJing(GameObject btu)
        {
            if (!Singleton<GamePuTongController>.Instance.ChooseSence(13))
            {
                return;
            }
            Singleton<UserInfoNet>.Instance.GetUserMoneyReq(8);
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.DaNaoLongGong_BingJing);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(TongYongCallBack);
        }


        public void OnClick_mShenHaiXunBaoSai(GameObject btu)
        {
            // The argument is replaced by the field, so callers may pass any object; this handler
            // records the type as ShenHaiXunBaoSaiL in every case.
            btu = mShenHaiXunBaoSai;
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            SetBtuClick(false);
            Game.GetOne().SetGameType(GameType.ShenHaiXunBaoSaiL);
            btu.transform.Find("Icon").gameObject.SetActive(false);
            Global.FindChild<Downloader>(btu.transform, "Loading").StartDownloader(ShenHaiXunBaoCallBack);
        }

        void OnEnable()
        {
            // OnEnable runs before Start on the first enable, so that first call sees an empty
            // list; later enables reach all collected buttons.
            SetBtuClick(true);
        }

        /// <summary>
        /// In this class buttons are turned back on only through OnEnable and the PaTa callback;
        /// the other download callbacks leave them disabled.
        /// </summary>
        public void SetBtuClick(bool isTrue)
        {
            for (int i = 0; i < BtuList.Count; i++)
            {
                // The Unity null check skips destroyed entries; every remaining entry must have a
                // BoxCollider, since GetComponent's result is used directly.
                if (BtuList[i])
                {
                    BtuList[i].GetComponent<BoxCollider>().enabled = isTrue;
                }
            }
        }

        /// <summary>
        /// Lets code open a game as if its button were clicked, passing that button so its icon and
        /// Loading child are used; types without a case, e.g. BaiGuiYeXing, are ignored.
        /// </summary>
        public void OpenSmallGame(GameType type)
        {
            switch (type)
            {
                // 宝石迷城
                case GameType.BaoShiMiCheng:
                    OnClick_mBaoShiMiCheng(mBaoShiMiCheng);
                    break;
                // 冰晶
                case GameType.BaoShiMiCheng_BingJing:
                    OnClick_mBaoShiMiCheng_BingJing(mBaoShiMiCheng_BingJing);
                    break;
                // 爬塔
                case GameType.PaTa:
                    OnClick_mPaTa(mPaTa);
                    break;
                // 大闹龙宫
                case GameType.DaNaoLongGong:
                    OnClick_mDaNaoLongGong(mDaNaoLongGong);
                    break;
                // 大闹龙宫 冰晶
                case GameType.DaNaoLongGong_BingJing:
                    OnClick_mDaNaoLongGong_BingJing(mDaNaoLongGong_BingJing);
                    break;
                // 深海寻宝赛
                case GameType.ShenHaiXunBaoSaiM:
                    OnClick_mShenHaiXunBaoSai(mShenHaiXunBaoSai);
                    break;
                default:
                    break;
            }
        }

        void OnDestroy()
        {
            // Clearing LobbyController's reference means the controller no longer holds this
            // destroyed panel.
            Singleton<LobbyController>.Instance.SeletSmallGame = null;

            SOLMEREN.Lib.SceneManager.UIUnusedAssets();
        }

        void TongYongCallBack()
        {
            // Sends the game type recorded by the click handler, cast to int, to the server as the
            // selected game.
            GamePuTongController.Instance.SendSelectGameSvr((int)Game.GetOne().GetGameType());
        }

        void ShenHaiXunBaoCallBack()
        {
            Singleton<ShenHaiXunBaoController>.Instance.SendShenHaiXunBaoStartInfoReqWithSelectScene();
        }

        void NewPaTaCallBack()
        {
            // Two PaTa requests are sent, and the panel callback is registered with DragonBall
            // under ShowPaTa together with the two reply ids; that callback opens the tower panel,
            // shows its main view and turns the buttons back on.
            Singleton<NewPaTaNet>.Instance.Send_GetPataUserInfoReqId();
            Singleton<NewPaTaNet>.Instance.Send_GetPataUserItemReqId();
            Singleton<NewPaTaActivityController>.Instance.GetActivityCfgList();
            List<PCK> packList = new List<PCK>()
            {
                PCK.GetPataUserInfoRepId,
                PCK.GetPataUserItemRepId
            };
            Singleton<SOLMEREN.Lib.DragonBall>.Instance.AddConfig("ShowPaTa", packList, () =>
            {
                Singleton<NewPaTaController>.Instance.ShowNewPaTaPanel();
                Singleton<NewPaTaController>.Instance.ShowMain();
                SetBtuClick(true);
            });
        }

        void OnclickBtn_Close(GameObject go)
        {
            // Closing clears the controller reference and the pending panel, then, if the lobby
            // panel exists, brings back its widgets and start-game view.
            Singleton<LobbyController>.Instance.SeletSmallGame = null;
            UIManager.GetInstance.CloseWin(this, false);
            HallController.needShowPanel = ShowPanel.None;
            if (Singleton<LobbyController>.Instance.panel != null)
            {
                Singleton<LobbyController>.Instance.panel.ShowWiget();
                Singleton<LobbyController>.Instance.panel.ShowStartGame();
            }
        }
    }
}
