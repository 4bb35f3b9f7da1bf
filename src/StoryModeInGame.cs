/*
 * Sets up and runs the in-game HUD for the two NewPaTa game types, NewPaTa_JuQing and
 * NewPaTa_BossModel. Show reuses a "StoryModeInGame" object already in the NewPaTa panel and picks
 * background music. It then calls SetPanel, which instantiates the cannon, skill grid, auto button
 * and menu prefabs. SetUiPanel then switches widgets on or off for the current game type.
 * CloseChallengeMission starts the round: it may post a one-time guidance event, then starts the
 * timer, mission, player status and skill panel. Guidance handles that event by showing pointer
 * objects; Start registers it and OnDestroy removes it.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using DG.Tweening;
using LitJson;
using System;
using UnityEngine;

public class StoryModeInGame : BasePanel
{
    public GameObject Timer;
    public GameObject Mission;

    public GameObject User;
    public GameObject skillPanel;

    public GameObject ChallengeMission;

    public GameObject PaoPanel;

    public GameObject SettleAccountsPanel;

    public GameObject StoryBosss;

    public GameObject JuQingUserInfo;

    public GameObject BossUserInfo;

    public GameObject PuTongSkillPanel;

    public GameObject SkillBg;

    /// <summary>
    /// Countdown value handed to TimerPanel.SetTime each time CloseChallengeMission starts a round.
    /// </summary>
    public int time;

    /// <summary>
    /// Guidance switches these three pointers on; no code in this class switches them off.
    /// </summary>
    public GameObject Pointer_JH;
    public GameObject Pointer_ZL;
    public GameObject Pointer_HD;
    private void Start()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewPaTa_Guidance, Guidance);
    }

    /// <summary>
    /// Reparents the existing panel rather than instantiating it. Assigning transform.parent keeps
    /// the world pose, so the local rotation, position and scale are reset afterwards to sit
    /// exactly under "2DUI".
    /// </summary>
    public static StoryModeInGame Show(Transform parentTransform)
    {
        GameObject StoryModeInGame = Global.FindChild(Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform, "StoryModeInGame");
        StoryModeInGame.transform.parent = parentTransform.Find("2DUI");
        StoryModeInGame.transform.localEulerAngles = Vector3.zero;
        StoryModeInGame.transform.localPosition = Vector3.zero;
        StoryModeInGame.transform.localScale = Vector3.one;
        StoryModeInGame.SetActive(true);
        StoryModeInGame pro = StoryModeInGame.GetComponent<StoryModeInGame>();

        System.Random TimeRan = new System.Random();
        // Next's upper bound is exclusive, so this yields only 1 or 2, choosing between the two
        // battle tracks with equal odds.
        int TimeRanInt = TimeRan.Next(1, 3);

        AudioSource audio_1 = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm1").GetComponent<AudioSource>();
        AudioSource audio_2 = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm2").GetComponent<AudioSource>();
        Singleton<NewPaTaModel>.Instance.bgmAudio = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_qj_bgm1").GetComponent<AudioSource>();

        // All three sources are disabled first so that at most the chosen track is enabled below;
        // the one stored in bgmAudio stays disabled here.
        audio_1.enabled = false;
        audio_2.enabled = false;
        Singleton<NewPaTaModel>.Instance.bgmAudio.enabled = false;
        if (TimeRanInt == 1)
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio = audio_1;
        }
        else
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio = audio_2;
        }
        // The chosen track is enabled only when the controller reports background music as on.
        if (Singleton<NewPaTaController>.Instance.GetIsBgmOpen())
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio.enabled = true;
        }
        else
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio.enabled = false;
        }

        // SetPanel builds the runtime objects first, then SetUiPanel toggles widgets for the game
        // type.
        pro.SetPanel();
        pro.SetUiPanel();
        return pro;
    }
    private void SetPanel()
    {
        Mission.SetActive(false);
        GameObject gameObject = ResManager.Load(ResPrefabEnum.pao_JuQing);
        GameObject pao = UnityEngine.Object.Instantiate(gameObject);
        pao.transform.parent = PaoPanel.transform;
        pao.transform.localPosition = new Vector3(960f, 118f, 0f);
        pao.transform.localEulerAngles = Vector3.zero;
        pao.transform.localScale = Vector3.one;

        GameObject skill_3 = ResManager.Load(ResPrefabEnum.BossModelSkill_Grid);
        GameObject skillPrefab_3 = UnityEngine.Object.Instantiate(skill_3);
        skillPrefab_3.transform.parent = PuTongSkillPanel.transform;
        skillPrefab_3.transform.localPosition = new Vector3(126f, 86f, 0f);
        skillPrefab_3.transform.localEulerAngles = Vector3.zero;
        skillPrefab_3.transform.localScale = Vector3.one;
        // SkillBg is moved under the grid's "ButtonKuangBao2" child without resetting its locals,
        // so it keeps its world position.
        SkillBg.transform.parent = skillPrefab_3.transform.Find("ButtonKuangBao2");


        GameObject autoBtn = ResManager.Load(ResPrefabEnum.AutoBtn);
        GameObject autoPanel = UnityEngine.Object.Instantiate(autoBtn);
        // Only rotation and scale are reset here; the auto button keeps the world position it was
        // instantiated at.
        autoPanel.transform.parent = skillPanel.transform;
        autoPanel.transform.localEulerAngles = Vector3.zero;
        autoPanel.transform.localScale = Vector3.one;

        GameObject CamraPanelPrefab = ResManager.Load(ResPrefabEnum.MenuPanel);
        GameObject CamraPanel = UnityEngine.Object.Instantiate(CamraPanelPrefab);
        CamraPanel.transform.parent = this.transform;
        CamraPanel.transform.localPosition = Vector3.zero;
        CamraPanel.transform.localEulerAngles = Vector3.zero;
        CamraPanel.transform.localScale = Vector3.one;




        // User follows the cannon from now on while keeping its current world position.
        User.transform.parent = pao.transform;

        // Throws if the cannon prefab has no Cannon component in its children, since
        // GetComponentInChildren then returns null.
        Scene.GetOne().userInfo.Add(pao.GetComponentInChildren<Cannon>().gameObject);
    }
    private void SetUiPanel()
    {
        // Any other game type leaves every widget as it was.
        if (Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing)
        {
            HallController.needShowPanel = ShowPanel.SmallGame_PaTa_JuQing;
            JuQingUserInfo.SetActive(true);

            Global.FindChild(PaoPanel.transform, "JuQing").SetActive(true);
            Global.FindChild(PaoPanel.transform, "BossModel").SetActive(false);
            BossUserInfo.SetActive(false);
            PuTongSkillPanel.SetActive(false);
            // Story mode shows ChallengeMission for the current stage; boss mode instead hides it
            // and shows the StoryPanel on StoryBosss.
            ChallengeMission.GetComponent<ChallengeMission>().Show(Singleton<StoryModeModel>.Instance.CurrectStageID);
            StoryBosss.SetActive(false);
        }
        else if (Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
        {
            HallController.needShowPanel = ShowPanel.SmallGame_PaTa_Boss;
            JuQingUserInfo.SetActive(false);
            BossUserInfo.SetActive(true);

            Global.FindChild(PaoPanel.transform, "JuQing").SetActive(false);
            Global.FindChild(PaoPanel.transform, "BossModel").SetActive(true);
            PuTongSkillPanel.SetActive(true);
            ChallengeMission.SetActive(false);
            StoryBosss.GetComponent<StoryPanel>().Show();
        }
    }
    /// <summary>
    /// Each guidance flag is cleared before the event is posted, so the prompt fires once: JuQing_2
    /// on story stage 2, Boss_1 on boss stage 1. The posted value 2 reaches Guidance on any
    /// registered panel.
    /// </summary>
    public void CloseChallengeMission()
    {
        if (Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing && Singleton<StoryModeModel>.Instance.CurrectStageID == 2 && SingletonMonoBehaviour<StoryModeController>.Instance.JuQing_2 == true)
        {
            SingletonMonoBehaviour<StoryModeController>.Instance.JuQing_2 = false;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.NewPaTa_Guidance, 2);
        }
        else if (Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel && Singleton<StoryModeModel>.Instance.CurrectStageID == 1 && SingletonMonoBehaviour<StoryModeController>.Instance.Boss_1 == true)
        {
            SingletonMonoBehaviour<StoryModeController>.Instance.Boss_1 = false;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.NewPaTa_Guidance, 2);
        }
        ChallengeMission.SetActive(false);
        StoryBosss.SetActive(false);
        // The time must be set before StartCountDown so the countdown begins from this panel's
        // value.
        Timer.GetComponent<TimerPanel>().SetTime(time);
        Timer.GetComponent<TimerPanel>().StartCountDown();
        Mission.GetComponent<MissionPanel>().SetData(Singleton<StoryModeModel>.Instance.CurrectStageID);

        User.GetComponent<PlayerStatus>().SetStart();
        User.GetComponent<PlayerStatus>().ResetFx();

        skillPanel.SetActive(true);
        skillPanel.GetComponent<SOLMEREN.NewPaTa.SkillPanel>().Init();

        // Buff fish entries from earlier play are dropped at each round start.
        Singleton<FishController>.Instance.BuffFishDic.Clear();
    }
    /// <summary>
    /// Passes the kill count unchanged to MissionPanel.SetJunDuTiao.
    /// </summary>
    public void UpdataKillFishNum(int num)
    {
        Mission.GetComponent<MissionPanel>().SetJunDuTiao(num);
    }
    /// <summary>
    /// The argument is unboxed to PaTaSkillPrefab, so a boxed value of another type throws
    /// InvalidCastException. Values matching none of the cases show no pointer.
    /// </summary>
    public void Guidance(object SkillID)
    {
        switch ((PaTaSkillPrefab)SkillID)
        {
            case PaTaSkillPrefab.PataZL:
                Pointer_ZL.SetActive(true);
                break;
            case PaTaSkillPrefab.PataHD:
                Pointer_HD.SetActive(true);
                break;
            case PaTaSkillPrefab.PataJH:
                Pointer_JH.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Pairs with the registration in Start so MessageCenter stops calling Guidance on a destroyed
    /// panel.
    /// </summary>
    private void OnDestroy()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.NewPaTa_Guidance, Guidance);
    }
    /// <summary>
    /// Only stops the countdown; objects built in SetPanel and the music choice are left in place.
    /// </summary>
    public void ClearData()
    {
        Timer.GetComponent<TimerPanel>().EndCountDown();
    }
}
