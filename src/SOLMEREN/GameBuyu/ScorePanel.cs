/*
 * Pops up a per-player win panel showing a score, an item icon or both, framed by a small wheel, a
 * large wheel or a ribbon tied to the owner's cannon skin. GetOne is the entry point: it reuses or
 * creates the one panel kept for each owner id, fills it through SetScore, then positions it,
 * plays a scale bounce, flashes the Fx object and plays a sound. SetScore starts killself, which
 * after about 4.3 seconds parks the panel off-screen instead of destroying it. ClearAll and
 * ClearOne are the only places that destroy panels.
 */
using System;
using UnityEngine;
using System.Collections;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using Demo;

namespace SOLMEREN.GameBuyu
{
public class ScorePanel : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance: at most one panel GameObject per owner id, kept alive between wins
	/// until ClearAll or ClearOne removes it.
	/// </summary>
	private static Dictionary<int, GameObject> panels = new Dictionary<int, GameObject>();
    private int ownerId;
    private string fishName;
    private int itemId = 0;
    /// <summary>
    /// True from SetScore until killself parks the panel; while true, a panel showing an item
    /// refuses new content.
    /// </summary>
    private bool onGoing = false;
	public UISprite bgSprite;
	public UILabel labelNum;
	public UISprite spriteItemIcon;
    public UISprite spriteFishName;
    public GameObject Fx;
    public GameObject daZhuanPan ;
    public GameObject xiaoZhuanPan;
    private long score = 1000;
    private float currentScale = 0.1f;
    private float maxScale = 1.5f;
    private bool isSelf = false;

    public int lv;
    /// <summary>
    /// Cannon skin ids that have their own ribbon frame, found as a child named "CaiDai" plus the
    /// id.
    /// </summary>
    private List<int> specialIds = new List<int>(new int[] { 216, 217, 219, 220, 221, 222, 241, 242, 243, 244, 245, 246, 247 });
	// Use this for initialization
    void Start ()
    {
    }

	// Update is called once per frame
	void Update () 
	{

	}

    public void SetScore(long score, string fishName, int level = 0, int itemId = 0)
    {
        // A panel still on screen with an item is not overwritten, while score-only panels are
        // replaced at once; GetOne still repositions and re-tweens the panel after this early
        // return.
        if (onGoing && this.itemId != 0)
        {
            return;
        }
        this.itemId = itemId;
        this.score = score;
        onGoing = true;
        // A score of 0 means an item-only win, so the number label is hidden.
        if (score == 0)
        {
            labelNum.gameObject.SetActive(false);
        }
        else
        {
            labelNum.gameObject.SetActive(true);
            labelNum.text = score+"";
        }
        if (itemId == 0)
        {
            spriteItemIcon.gameObject.SetActive(false);
        }
        else
        {
            spriteItemIcon.gameObject.SetActive(true);
            spriteItemIcon.spriteName = itemId+"";
        }
        spriteFishName.spriteName = fishName;
        daZhuanPan.SetActive(false);
        xiaoZhuanPan.SetActive(false);
        // Every ribbon is hidden first so only the one matching the current skin, if any, is
        // turned back on below.
        foreach (int i in specialIds)
        {
            Transform tfTeQiu = this.transform.Find("CaiDai"+i);
            if (tfTeQiu != null)
            {
                tfTeQiu.gameObject.SetActive(false);
            }
        }
        // A skin ribbon takes priority over the level; otherwise level 0 uses the small wheel and
        // level 1 the large one, and any other level leaves both wheels hidden with the previous
        // font and icon size. Example: skin 241 enables CaiDai241 with sprites zpct_241 and
        // zp_241.
        GameObject specialZhuanPan = HaveZhuanPanByID() ;
        if(specialZhuanPan != null)
        { 
            specialZhuanPan.SetActive(true);
            specialZhuanPan.GetComponent<UISprite>().spriteName = "zpct_"+Cannon.GetUserPao(((uint)ownerId)).GetSkinId();
            specialZhuanPan.transform.Find("ZP").GetComponent<UISprite>().spriteName = "zp_" + Cannon.GetUserPao(((uint)ownerId)).GetSkinId();
            labelNum.fontSize = 28;
            spriteItemIcon.width = 200;
            spriteItemIcon.height = 200;
        }
        else if (level == 0)
        {
            xiaoZhuanPan.SetActive(true);
            labelNum.fontSize = 22;
            spriteItemIcon.width= 160;
            spriteItemIcon.height = 160;
        }
        else if (level == 1)
        {
            daZhuanPan.SetActive(true);
            labelNum.fontSize =28;
            spriteItemIcon.width= 200;
            spriteItemIcon.height = 200;
        }     
        // Stopping the earlier killself restarts the 4.3 second countdown, so a repeated win keeps
        // the panel up.
        StopAllCoroutines();
        _movingBig = true;
        StartCoroutine(killself());
    }

    /// <summary>
    /// Returns the ribbon child for the owner's cannon skin, already activated, or null when there
    /// is no cannon or its skin is not in specialIds.
    /// </summary>
    public GameObject HaveZhuanPanByID()
    {
        GameObject specialZhuanPan=null ;
        if (Cannon.GetUserPao(((uint)ownerId)))
        {
           int bei = Cannon.GetUserPao(((uint)ownerId)).GetSkinId();
           if (specialIds.IndexOf(bei) >= 0)
           {
                specialZhuanPan = this.transform.Find("CaiDai"+bei).gameObject;
                specialZhuanPan.SetActive(true);
           }
        }
        return specialZhuanPan;
    }

    /// <summary>
    /// Parks the panel at x = 10000 rather than destroying it, and only then clears onGoing so item
    /// panels become replaceable again.
    /// </summary>
    IEnumerator killself()
    {
        yield return new WaitForSeconds(4.0f);
        _movingBig = false;
        yield return new WaitForSeconds(0.3f);
        this.transform.localPosition = new Vector3(10000, 0, 0);
        onGoing = false;
        _movingBig = true;
    }

    /// <summary>
    /// 初始化一次顯示。
    /// </summary>
    /// <param name="ownerId"></param>
    /// <param name="pos"></param>
    /// <param name="score"></param>
    /// <param name="level">0 小转盘 1大转盘</param>
    /// <param name="itemId"></param>
    public static void GetOne(int ownerId , Vector3 pos , long score , string fishName, int level,int itemId =0 )
    {
        // Nothing to show when there is neither an item nor a score.
        if (itemId ==0 && score == 0 )
            return;

        //查找面板實力看看能否重用
        ScorePanel currentScorePanel=null;
        if (panels.ContainsKey(ownerId))
        {
            currentScorePanel = panels[ownerId].GetComponent<ScorePanel>();
            currentScorePanel.SetScore(score, fishName, level, itemId);
        }
        else
        {
            UnityEngine.GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_Common_ScorePanel);
            UnityEngine.GameObject instance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
            instance.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;

            instance.transform.localEulerAngles = Vector3.zero;
            currentScorePanel = instance.GetComponent<ScorePanel>();

            currentScorePanel.score = score;
            currentScorePanel.lv = level;
            currentScorePanel.fishName = fishName;
            currentScorePanel.itemId = itemId;
            // ownerId must be set before SetScore, which reads it to look up the owner's cannon
            // skin.
            currentScorePanel.ownerId = ownerId;
            panels[ownerId] = instance;
            currentScorePanel.SetScore(score , fishName , level , itemId);
        }
 
        panels[ownerId].transform.localPosition = pos;

        panels[ownerId].transform.localScale = Vector3.one * 2f;
        TweenUtil.TweenScale(panels[ownerId], Vector3.one * 2f, Vector3.one, 0.8f, 0, UITweener.Style.Once, UITweener.Method.BounceIn);

        panels[ownerId].GetComponent<ScorePanel>().isSelf = true;
        GameObject panelGo = panels[ownerId];
        // The GameObject is captured and null-checked because ClearOne or ClearAll may destroy it
        // before the 0.2 and 1 second tasks run.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
        {
            if (panelGo != null)
                panelGo.GetComponent<ScorePanel>().Fx.SetActive(true);
        }),0.2f);
        
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
        {
            if (panelGo != null)
                panelGo.GetComponent<ScorePanel>().Fx.SetActive(false);
        }),1f);

        // The local player's wins always play the bingo sound; other players' wins only on level
        // 1.
        if (ownerId == UserInfoModel.Instance.Id)
        {
            SoundCommon.PlayBingo(level);           
        }
        else
        {
            if (level == 1)
            {
                SoundCommon.PlayBingo(level);
            }
        }   
    }

    public static void ClearAll()
    {
        foreach (var p in panels.Values)
        {
            UnityEngine.Object.Destroy(p);
        }
        panels.Clear();
    }

    public static void ClearOne(int uid)
    {
        if (panels.ContainsKey(uid))
        {
            UnityEngine.Object.Destroy(panels[uid]);
            panels.Remove(uid);
        }
    }

  

    private bool _movingBig = true;
}
}
