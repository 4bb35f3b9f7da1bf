/*
 * Runs the main screen of the tower mode. Start wires the buttons to handlers that open other
 * panels or send network requests. SetInfo fills the labels, skill icons, hover texts and scene
 * lock states from the NewPaTaModel, CfgModel and LobbyModel singletons, and it also hides the
 * lobby's small-game selector and sets up audio. OnClose undoes that setup: it restores the scene
 * colours, posts the exit event, turns off the background music, closes the window, shows the
 * selector again and unloads the mode's assets. Update keeps the gold and diamond labels in step
 * with UserInfoModel while the panel is shown.
 */
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lobby;
using GalveDor;
using SOLMEREN.UserInfo;
using Spine.Unity;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.View;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class PaTaMainPanel : BasePanel
    {
        public GameObject btnClose;

        public GameObject glod;
        public GameObject btnGlod;
        public GameObject diamond;
        public GameObject btnDiamond;
        public GameObject nick;
        public GameObject avatar;
        public GameObject vip;
        public GameObject progressStates;
        public GameObject HP;

        public GameObject HJLevel;
        public GameObject HDLevel;
        public GameObject JHLevel;
        public GameObject ZLLevel;

        public GameObject HDIcon;
        public GameObject JHIcon;
        public GameObject ZLIcon;
        public GameObject sence1;
        public GameObject sence2;
        public GameObject sence3;
        public GameObject btnUpUser1;
        public GameObject btnUpUser2;
        public GameObject btnUpUser3;
        public GameObject btnUpUserLevel;
        public GameObject btnTreasure;
        public GameObject btnRank;
        public GameObject btnHelp;
        public GameObject btnActive;

        /// <summary>
        /// Frame counter used by Update, so the currency labels are refreshed only every tenth
        /// frame.
        /// </summary>
        private int s;







        /// <summary>
        /// Four upgrade buttons share OnUpUserLevel, so each of them opens the same upgrade view.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(this.btnClose).onClick = OnClose;
            UIEventListener.Get(this.btnGlod).onClick = OnShoppingGlod;
            UIEventListener.Get(this.btnDiamond).onClick = OnShoppingDiamond;
            UIEventListener.Get(this.sence1).onClick = OnSence1;
            UIEventListener.Get(this.sence2).onClick = OnSence2;
            UIEventListener.Get(this.sence3).onClick = OnSence3;
            UIEventListener.Get(this.btnUpUser1).onClick = OnUpUserLevel;
            UIEventListener.Get(this.btnUpUser2).onClick = OnUpUserLevel;
            UIEventListener.Get(this.btnUpUser3).onClick = OnUpUserLevel;
            UIEventListener.Get(this.btnUpUserLevel).onClick = OnUpUserLevel;
            UIEventListener.Get(this.btnTreasure).onClick = OnTreasure;
            UIEventListener.Get(this.btnRank).onClick = OnRank;
            UIEventListener.Get(this.btnHelp).onClick = OnHelp;
            UIEventListener.Get(this.btnActive).onClick = OnActive;
        }
        private void Update()
        {
            s ++;
            // The counter runs 1, 2, ... 10; on the tenth frame both labels are rewritten and it
            // goes back to 0, so the text can trail the model by up to ten frames.
            if (s >= 10)
            {
                glod.GetComponent<UILabel>().text = Singleton<UserInfoModel>.Instance.UserInfo.Money1.ToString();
                diamond.GetComponent<UILabel>().text = Singleton<UserInfoModel>.Instance.UserInfo.Money2.ToString();
                s = 0;
            }


        }
        /// <summary>
        /// Must run after NewPaTaModel holds userPataInfo, the level values and the CfgHD, CfgJH,
        /// CfgZL and CfgHJ entries, because every one of them is read without a null check.
        /// </summary>
        public void SetInfo()
        {
            // A UnityEngine.Object converts to false when it is null or destroyed, so the selector
            // is hidden only while it still exists.
            if (Singleton<LobbyController>.Instance.SeletSmallGame)
            {
                Singleton<LobbyController>.Instance.SeletSmallGame.gameObject.SetActive(false);
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.EnterSmallGameScene);

            // If the child path is missing, Find returns null and the GetComponent call throws
            // before any label is filled.
            AudioSource audio = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_stc_ui_in").GetComponent<AudioSource>();
            // BGMAudio is always turned off here, and only bgmAudio follows the controller's
            // background-music setting.
            Singleton<NewPaTaModel>.Instance.BGMAudio.enabled = false;
            if (Singleton<NewPaTaController>.Instance.GetIsBgmOpen())
                Singleton<NewPaTaModel>.Instance.bgmAudio.enabled = true;
            else
                Singleton<NewPaTaModel>.Instance.bgmAudio.enabled = false;
            if (Singleton<NewPaTaController>.Instance.GetIsMusicOpen())
                audio.enabled = true;
            else
                audio.enabled = false;




            Msg.GetPataUserInfoRep info = Singleton<NewPaTaModel>.Instance.userPataInfo;

            HJLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.HJLevel.ToString();
            HDLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.HDLevel.ToString();
            JHLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.JHLevel.ToString();
            ZLLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.ZLLevel.ToString();

            // The sprite name is "0" plus the skill ID, so a SkillID of 12 selects the sprite
            // "012".
            HDIcon.GetComponent<UISprite>().spriteName = "0" + Singleton<NewPaTaModel>.Instance.CfgHD.SkillID.ToString();
            JHIcon.GetComponent<UISprite>().spriteName = "0" + Singleton<NewPaTaModel>.Instance.CfgJH.SkillID.ToString();
            ZLIcon.GetComponent<UISprite>().spriteName = "0" + Singleton<NewPaTaModel>.Instance.CfgZL.SkillID.ToString();

            // The hover text sits on the icon's parent, which must carry an ItemHover; the
            // description comes from the PataSkill config row for the same SkillID as the icon.
            HDIcon.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfg_PataSkill(Singleton<NewPaTaModel>.Instance.CfgHD.SkillID).Description);
            JHIcon.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfg_PataSkill(Singleton<NewPaTaModel>.Instance.CfgJH.SkillID).Description);
            ZLIcon.transform.parent.gameObject.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfg_PataSkill(Singleton<NewPaTaModel>.Instance.CfgZL.SkillID).Description);

            nick.GetComponent<UILabel>().text = info.Nick;
            avatar.GetComponent<UISprite>().spriteName = info.AvatarID.ToString();
            vip.GetComponent<UISprite>().spriteName = "vip" + info.VipLevel.ToString();
            progressStates.GetComponent<UILabel>().text = info.HuanJingJinDu;
            progressStates.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetErrMsg(17000022));
            // The HP label shows the Para value of the CfgHJ entry, and its hover text is the
            // description of that entry's skill.
            HP.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.CfgHJ.Para.ToString();
            HP.GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfg_PataSkill(Singleton<NewPaTaModel>.Instance.CfgHJ.SkillID).Description);

            // Each scene entry is passed to RSaveSourceColor before IsLock, which then either
            // resets or tints it through the same LobbyModel.
            Singleton<LobbyModel>.Instance.RSaveSourceColor(sence1.transform);
            Singleton<LobbyModel>.Instance.RSaveSourceColor(sence2.transform);
            Singleton<LobbyModel>.Instance.RSaveSourceColor(sence3.transform);
            // Each scene entry takes its lock state from GetSenceStates with its own ID; a true
            // result shows the entry as unlocked.
            IsLock(sence1, Singleton<LobbyModel>.Instance.GetSenceStates(50));
            IsLock(sence2, Singleton<LobbyModel>.Instance.GetSenceStates(65));
            IsLock(sence3, Singleton<LobbyModel>.Instance.GetSenceStates(60));
           


        }
        /// <summary>
        /// Each entry needs children named Spine (with a SkeletonAnimation), LockedTag and Texiao,
        /// or Find returns null and the call throws.
        /// </summary>
        public void IsLock(GameObject go, bool isShow)
        {
            // Unlocked: the colour is reset, the Spine animation plays at normal speed, the lock
            // tag is hidden and the effect is shown.
            if (isShow)
            {
                Singleton<SOLMEREN.Lobby.LobbyModel>.Instance.RResetSourceColor(go.transform);

                go.transform.Find("Spine").GetComponent<SkeletonAnimation>().state.TimeScale  = 1;
                go.transform.Find("LockedTag").gameObject.SetActive(false);
                go.transform.Find("Texiao").gameObject.SetActive(true);
            }
            else
            {
                // Locked: the entry is tinted with factor 0.7, its animation is frozen with a time
                // scale of 0, the lock tag is shown and the effect is hidden.
                Singleton<SOLMEREN.Lobby.LobbyModel>.Instance.RChangeColor(go.transform, 0.7f);
                go.transform.Find("Spine").GetComponent<SkeletonAnimation>().state.TimeScale = 0;
                go.transform.Find("LockedTag").gameObject.SetActive(true);
                go.transform.Find("Texiao").gameObject.SetActive(false);
            }

        }
        private void OnUpUserLevel(GameObject go)
        {
            Singleton<NewPaTaController>.Instance.ShowUpUser();
        }
        /// <summary>
        /// Only sends the request; this panel opens no treasure view itself.
        /// </summary>
        private void OnTreasure(GameObject go)
        {
            Singleton<NewPaTaNet>.Instance.Send_GetTreasureStatusReqId();
        }
        /// <summary>
        /// Only sends the rank request; PaTaRankPanel.SetInfo later builds the list from
        /// NewPaTaModel.PataItemRankInfo.
        /// </summary>
        private void OnRank(GameObject go)
        {
            Singleton<NewPaTaNet>.Instance.Send_GetPataRankReqId();
        }
        private void OnHelp(GameObject go)
        {
            Singleton<NewPaTaController>.Instance.ShowHelp();


        }
        private void OnShoppingGlod(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
        }

        private void OnShoppingDiamond(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.ZuanShi);
        }
        private void OnActive(GameObject go)
        {
            Singleton<NewPaTaActivityController>.Instance.DoOpenActivityPanel(0);
        }
        /// <summary>
        /// Each of the three scene entries goes through a different request: this one asks
        /// StoryModeNet for a config, while the other two select a game server by ID.
        /// </summary>
        public void OnSence3(GameObject go)
        {
            Singleton<StoryModeNet>.Instance.Send_GetShouLingConfigReq();
        }
        public void OnSence2(GameObject go)
        {
            Singleton<GamePuTongController>.Instance.SendSelectGameSvr(65,false);
        }
        public void OnSence1(GameObject go)
        {
            Singleton<GamePuTongNet>.Instance.SendSelectServer(50);
        }

        /// <summary>
        /// Assets are unloaded here as well as in OnClose, so they are also released when the panel
        /// is destroyed some other way.
        /// </summary>
        private void OnDestroy()
        {
            ABManager.GetOne().UnloadNewPaTa();
        }




        /// <summary>
        /// Undoes SetInfo in the same order: the colours saved by RSaveSourceColor are restored
        /// before the window closes.
        /// </summary>
        private void OnClose(GameObject go)
        {

            Singleton<LobbyModel>.Instance.RResetSourceColor(sence1.transform);

            Singleton<LobbyModel>.Instance.RResetSourceColor(sence2.transform);
            Singleton<LobbyModel>.Instance.RResetSourceColor(sence3.transform);

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene);

            // Both background-music sources are turned off, whatever the settings were when
            // SetInfo ran.
            Singleton<NewPaTaModel>.Instance.BGMAudio.enabled = false;
            Singleton<NewPaTaModel>.Instance.bgmAudio.enabled = false;
            UIManager.GetInstance.CloseWin(this);
            // The selector hidden in SetInfo is shown again, but only if it still exists.
            if (Singleton<LobbyController>.Instance.SeletSmallGame)
            {
                Singleton<LobbyController>.Instance.SeletSmallGame.gameObject.SetActive(true);
            }
            ABManager.GetOne().UnloadNewPaTa();

        }
    }
}
