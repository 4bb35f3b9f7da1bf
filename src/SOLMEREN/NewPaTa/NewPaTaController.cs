/*
 * Drives the NewPaTa UI. ShowNewPaTaPanel loads the panel prefab once and keeps it in
 * mNewPaTaPanel. Every other Show method finds a named child of that root, pushes it through
 * UIManager.OnlyPushBasePanel, fills it with SetInfo and activates it. ShowNewPaTaPanel must
 * therefore run before any other Show method, since they all read mNewPaTaPanel through the
 * singleton instance. Each shown panel is cached in a field so Refresh methods can fill it again
 * later, and the matching Cancel methods null that field, which turns later Refresh calls into
 * no-ops.
 */
using System;
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
namespace SOLMEREN.NewPaTa
{
	 public class NewPaTaController : Singleton<NewPaTaController>
	{
    /// <summary>
    /// Root of the instantiated NewPaTaPanel prefab. It stays null until ShowNewPaTaPanel runs and
    /// is the search root for every sub-panel lookup.
    /// </summary>
    public GameObject mNewPaTaPanel;

    public PaTaMainPanel paTaMainPanel;
    public UpUserlLevel upUserPanel;
    public TreasurePanel treasurePanel;
    public TreasureItem treasureItem;
    public PaTaRankPanel rankPanel;
    public HelpPanel helpPanel;
    public StoryExchange exchangePanel;
    public BossModelPanel bossModelPanel;

    /// <summary>
    /// Set only when the panel is opened in the SmallGame scene, where the Background child is
    /// moved out of the panel root.
    /// </summary>
    public GameObject mBackground;

    public void ShowNewPaTaPanel()
    {
        // The prefab is loaded only once; later calls do nothing while mNewPaTaPanel is set.
        if (mNewPaTaPanel == null)
        {
            ABManager ab = new ABManager();
            GameObject tmpObj = ab.loadResource("NewPaTaPanel");
            // Parented under the resolution root and reset to zero position, unit scale and no
            // rotation, so it sits at the parent's origin.
            tmpObj.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            tmpObj.transform.localPosition = Vector3.zero;
            tmpObj.transform.localScale = Vector3.one;
            tmpObj.transform.localEulerAngles = Vector3.zero;
            mNewPaTaPanel = tmpObj;
            // In the SmallGame scene the Background child is reparented to the 2D background
            // holder, so it no longer follows the panel root's transform. It is then given the
            // huanjing_bg sprite and its ChangJing_effect child is enabled.
            if (SceneManager.GetCurrentScene() == "SmallGame")
            {
               mBackground= Global.FindChild(mNewPaTaPanel.transform, "Background");
               mBackground.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/backgroundParent", "", true).transform;
               mBackground.SetActive(true);
               mBackground.GetComponent<UISprite>().spriteName = "huanjing_bg";
               Global.FindChild(mBackground.transform, "ChangJing_effect").SetActive(true);
               mBackground.GetComponent<Common_Background>().ChangeEdg(false);
            }
        }
    }

  

    /// <summary>
    /// Picks one of the two pk background tracks at random and stores it in the model as BGMAudio,
    /// keeps the qj track separately as bgmAudio, then opens MainMenu.
    /// </summary>
    public void ShowMain()
    {
        Singleton<NewPaTaModel>.Instance.bgmAudio =Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_qj_bgm1").GetComponent<AudioSource>();
        System.Random random = new System.Random();
        // Next(1, 3) excludes its upper bound, so rn is 1 or 2: 1 picks pk_bgm1 and 2 picks
        // pk_bgm2.
        int rn = random.Next(1, 3);
        AudioSource bgmAudio1 = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm1").GetComponent<AudioSource>();
        AudioSource bgmAudio2 = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm2").GetComponent<AudioSource>();
        // Both candidate sources are disabled before one is handed to the model, and neither is
        // re-enabled here.
        bgmAudio1.enabled = false;
        bgmAudio2.enabled = false;
        if (rn == 1)
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio = bgmAudio1;
        }
        else
        {
            Singleton<NewPaTaModel>.Instance.BGMAudio = bgmAudio2;
        }
        paTaMainPanel =Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("MainMenu").GetComponent<PaTaMainPanel>();
        UIManager.GetInstance.OnlyPushBasePanel(paTaMainPanel);
        paTaMainPanel.gameObject.SetActive(true);
        // Runs after activation, whereas the user, treasure, rank and exchange panels are filled
        // before they are activated.
        SetMainUI();
        
    }

    /// <summary>
    /// Clearing the cache makes RefreshMainUI a no-op until ShowMain runs again.
    /// </summary>
    public void CancelMainPanel()
    {
        paTaMainPanel = null;
    }

    public void ShowBossModelPanel()
    {
        bossModelPanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("BossModelPanel").GetComponent<BossModelPanel>();
        UIManager.GetInstance.OnlyPushBasePanel(bossModelPanel);
        bossModelPanel.gameObject.SetActive(true);
        bossModelPanel.SetData();

    }

    private void SetMainUI()
    {
        if (paTaMainPanel != null)
        {
            paTaMainPanel.SetInfo();
        }
    }

    public void RefreshMainUI()
    {
        if (paTaMainPanel != null)
        {
            paTaMainPanel.SetInfo();
        }
    }
    /// UpUser
    /// <summary>
    /// 弹出角色属性面板
    /// </summary>
    public void ShowUpUser()
    {
        // UserAttributePanel is filled through SetUpUserUI before its GameObject is activated.
        upUserPanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("UserAttributePanel").GetComponent<UpUserlLevel>();
        UIManager.GetInstance.OnlyPushBasePanel(upUserPanel);
		 SetUpUserUI();
        upUserPanel.gameObject.SetActive(true);
               
    }
    public void CancelUpUserPanel()
    {
        upUserPanel = null;
    }
    private void SetUpUserUI()
    {
        if (upUserPanel != null)
        {
            upUserPanel.SetInfo();
        }
    }

    public void RefreshUpUserUI()
    {
        if (upUserPanel != null)
        {
            upUserPanel.SetInfo();
        }
    }

    /// <summary>
    /// Does nothing unless the attribute panel is cached. Otherwise it plays the level-up sound and
    /// forwards type and rewardExp to the panel.
    /// </summary>
    public void ShowUpLevel(int type, long rewardExp)
    {
        if (upUserPanel != null)
        {
            NewPaTa_SoundList.PlayUp();
            upUserPanel.ShowUpLebel(type, rewardExp);
        }
    }


    /// Treasure
    public void ShowTreasure()
    {
        treasurePanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("DreamlandCase").GetComponent<TreasurePanel>();
        UIManager.GetInstance.OnlyPushBasePanel(treasurePanel);
        SetTreasureUI();
        treasurePanel.gameObject.SetActive(true);
    }
    public void CancelTreasurePanel()
    {
        treasurePanel = null;
    }
    private void SetTreasureUI()
    {
        if (treasurePanel != null)
        {
            treasurePanel.SetInfo();
        }
    }

    public void RefreshTreasureUI()
    {
        if (treasurePanel != null)
        {
            treasurePanel.SetInfo();
        }
    }


    /// TreasureItem
    public void ShowTreasureItem(int type, int itemId, int itemNum,int pos)
    {
        // StoryCase is reused for every item, and each call overwrites its contents with the given
        // type, id, count and position.
        treasureItem = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("StoryCase").GetComponent<TreasureItem>();
        UIManager.GetInstance.OnlyPushBasePanel(treasureItem);
        SetTreasureItemUI(type,itemId,itemNum,pos);
        treasureItem.gameObject.SetActive(true);
    }
    private void SetTreasureItemUI(int type, int itemId, int itemNum, int pos)
    {
        if (treasureItem != null)
        {
            treasureItem.SetInfo(type,itemId,itemNum,pos);
        }
    }
    /// <summary>
    /// Closes StoryCase through its own OnClose handler, passing null. It is skipped if no item
    /// panel has been cached.
    /// </summary>
    public void CloseTreasureItemUI()
    {
        if (treasureItem != null)
        {
            treasureItem.OnClose(null);
        }
    }

    public void ShowRank()
    {
        rankPanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("RankingListPanel").GetComponent<PaTaRankPanel>();
        UIManager.GetInstance.OnlyPushBasePanel(rankPanel);
        SetRankUI();
        rankPanel.gameObject.SetActive(true);

    }

    public void CancelRank()
    {
        rankPanel = null;
    }
    private void SetRankUI()
    {
        if (rankPanel != null)
        {
            rankPanel.SetInfo();
        }
    }

    public void ShowHelp()
    {
        helpPanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("HelpPanel").GetComponent<HelpPanel>();
        UIManager.GetInstance.OnlyPushBasePanel(helpPanel);
        SetHelpUI();
        helpPanel.gameObject.SetActive(true);
    }

    private void SetHelpUI()
    {

    }
    public void ShowExchange()
    {
        exchangePanel = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find("StoryExchange").GetComponent<StoryExchange>();
        UIManager.GetInstance.OnlyPushBasePanel(exchangePanel);
        SetExchangeUI();
        exchangePanel.gameObject.SetActive(true);
    }
    private void SetExchangeUI()
    {
        if (exchangePanel != null)
        {
            exchangePanel.SetInfo();
        }
    }
    /// <summary>
    /// Reads the stored switch as an int. Only the value 1 counts as on; any other value reads as
    /// off.
    /// </summary>
    public bool GetIsMusicOpen()
    {
        return YStorage.GetInt("soundSwith") == 1;
    }
    /// <summary>
    /// Uses the musicSwith key, separate from the soundSwith key read by GetIsMusicOpen.
    /// </summary>
    public bool GetIsBgmOpen()
    {
        return YStorage.GetInt("musicSwith") == 1;
    }

	}
}
