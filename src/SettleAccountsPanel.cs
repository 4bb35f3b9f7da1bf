/*
 * Shows the end-of-round result for story and boss play and handles the buttons that follow it.
 * The Show coroutine waits for StoryModeController's IsSettleAccounts flag, clears dragged skill
 * icons, stops firing, flashes a one-second message and opens the win or fail panel for the game
 * type, then clears the flag. Firing resumes on close or when this panel is destroyed.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;
using SOLMEREN.Lib;
using SkillPanel = SOLMEREN.NewPaTa.SkillPanel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettleAccountsPanel : BasePanel
{
    public GameObject ChallengeWin;
    public GameObject ChallengeFail;
    public GameObject CompleteMessage;
    public GameObject DefeateMessage;
    public GameObject BossModelWin;
    public GameObject StoryMode_HaiShen;
    
    private void Start()
    {
        GetComponent<UIPanel>().sortingOrder = 300;
    }
    /// <summary>
    /// This is a coroutine, so it does nothing unless started with StartCoroutine.
    /// </summary>
    public IEnumerator Show(bool isWin, Msg.ReportJuQingEnd data)
    {
        yield return new WaitUntil(() => { return SingletonMonoBehaviour<StoryModeController>.Instance.IsSettleAccounts; });
        //移除技能
        if (SkillPanel.Instance)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same and
            // indexing by i reaches every child.
            for (int i = 0; i < SkillPanel.Instance.SkillDragPanel.transform.childCount; i++)
            {
                Destroy(SkillPanel.Instance.SkillDragPanel.transform.GetChild(i).gameObject);
            }
        }
        // Turned back on in OnClose and OnDestroy.
        SingletonMonoBehaviour<StoryModeController>.Instance.IsFire = false;
        //判断是否为BOSS挑战
        switch (Game.GetOne().GetGameType())
        {
            case GameType.NewPaTa_JuQing:       //是否打赢
                if (isWin)
                {
                    CompleteMessage.SetActive(true);
                    yield return new WaitForSeconds(1);
                    CompleteMessage.SetActive(false);
                    ChallengeWin.SetActive(true);
                    ChallengeWin.GetComponent<ChallengeWin>().Show(data);
                }
                else
                {
                    DefeateMessage.SetActive(true);
                    yield return new WaitForSeconds(1);
                    DefeateMessage.SetActive(false);
                    ChallengeFail.GetComponent<ChallengeFail>().Show();
                }
                break;
          // Any other game type shows nothing but still clears the flag below.
          case GameType.NewPaTa_BossModel:
                if (isWin)
                {
                    CompleteMessage.SetActive(true);
                    yield return new WaitForSeconds(1);
                    CompleteMessage.SetActive(false);
                    BossModelWin.SetActive(true);
                    BossModelWin.GetComponent<BossModelWin>().Show();
                }
                else
                {
                    DefeateMessage.SetActive(true);
                    yield return new WaitForSeconds(1);
                    DefeateMessage.SetActive(false);
                    ChallengeFail.GetComponent<ChallengeFail>().Show();
                }
                break;
        }
        // Cleared so the next settlement waits for the flag to be raised again.
        SingletonMonoBehaviour<StoryModeController>.Instance.IsSettleAccounts = false;
    }

    public void OnClick_HasRewardStage(GameObject Btu)
    {
        ChallengeWin.SetActive(false);
        StartCoroutine(ShowHasRewardStage());
    }
    
    IEnumerator ShowHasRewardStage()
    {
        StoryMode_HaiShen.SetActive(true);

        if (Singleton<NewPaTaController>.Instance.mBackground)
        {
            // Switches the background to its second look and hides its scene effect while the
            // HaiShen effect plays.
            Singleton<NewPaTaController>.Instance.mBackground.GetComponent<UISprite>().spriteName = "huanjing_bg2";
            Transform t = Singleton<NewPaTaController>.Instance.mBackground.transform;
            GameObject changjingFx = Global.FindChild(t, "ChangJing_effect");
            changjingFx.SetActive(false);
            Singleton<NewPaTaController>.Instance.mBackground.GetComponent<SOLMEREN.Common.View.Common_Background>().ChangeEdg(true);
        }

        // The mission panel opens, with -1, only after the effect's length has passed.
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(StoryMode_HaiShen));
        StoryMode_HaiShen.SetActive(false);
        SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModeInGame.ChallengeMission.GetComponent<ChallengeMission>().Show(-1);
    }

    public void OnClose(GameObject btu)
    {
        ChallengeWin.SetActive(false);
        // Stops the fail panel's countdown, re-enables firing and then leaves the table.
        ChallengeFail.GetComponent<ChallengeFail>().EndDaoJiShi();
        SingletonMonoBehaviour<StoryModeController>.Instance.IsFire = true;
        Singleton<GamePuTongController>.Instance.SendLeaveTabel();
    }

	private void OnDestroy()
	{
        // Also restores firing if the panel goes away without OnClose.
        SingletonMonoBehaviour<StoryModeController>.Instance.IsFire = true;
    }
}
