/*
 * Shows a leaderboard popup from the static lists levelRank and buyuRank. On first call, Show
 * builds one instance from a prefab under the UI root and hides the hall's main panel.
 * SetRankingData then rebuilds the rows by cloning the rankingItem template into its grid and
 * calls SetMyInfo for the player's summary. The level and buyu tabs call Show again with 0 or 1
 * only when the tab changes. OnClose destroys the panel, clears the static instance and restores
 * the main panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;

public class Window_RankingPanel : MonoBehaviour
{
    /// <summary>
    /// Holds the single open panel; GetOne returns null while this is null, so callers other than
    /// Show must expect null.
    /// </summary>
    public static GameObject instance = null;
    public static List<RankList> levelRank = new List<RankList>();
    public static List<RankList> buyuRank = new List<RankList>();

    public GameObject close;
    public GameObject levelBtn;
    public GameObject buyuBtn;
    public GameObject rankingItem;
    public GameObject myInfo;
    public GameObject ruleExplain;
    public GameObject mRuleExplain;
    public GameObject mRuleExplainClose;

    //显示内容排行榜类型
    private int type = 0;


    /// <summary>
    /// Rows built by the last SetRankingData call, kept so the next call can destroy them before
    /// building new ones.
    /// </summary>
    private List<GameObject> cloneGameObject = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(close).onClick = OnClose;
        UIEventListener.Get(ruleExplain).onClick = OnExplain;
        UIEventListener.Get(levelBtn).onClick = OnLevelBtn;
        UIEventListener.Get(buyuBtn).onClick = OnBuyuBtn;
        UIEventListener.Get(mRuleExplainClose).onClick = OnRuleExplainClose;
    }
    public static Window_RankingPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_RankingPanel>();
    }
    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="T"></param>
    public static void Show(int T = 0)
    {
        // Only the first call builds the panel; later calls just reload the data. Both this panel
        // and the scroll panel two levels above rankingItem get new depths from PanelDepth.
        if (instance == null)
        {
            HallController.HideMainPanel(true);
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_RankingPanel, string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            GetOne().rankingItem.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().rankingItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
        }
        GetOne().SetRankingData(T);
    }

    /// <summary>
    /// 设置排行信息
    /// </summary>
    /// <param name="temp"></param>
    public void SetRankingData(int temp)
    {
        for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
        {
            Destroy(GetOne().cloneGameObject[i]);
        }
        cloneGameObject.Clear();
        List<RankList> list;
        // 1 selects buyuRank; any other value, 0 included, selects levelRank.
        if (temp == 1) {
            list = buyuRank;
        } else {
            list = levelRank;
        }
        for (int i = 0; i < list.Count - 1; i++)
        {
            GameObject obj = GameObject.Instantiate(rankingItem);
            obj.transform.parent = rankingItem.transform.parent;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.SetActive(true);
            cloneGameObject.Add(obj);
            obj.GetComponent<Window_RankingItem>().SetNick(list[i].nick);
            obj.GetComponent<Window_RankingItem>().SetRank(list[i].rank);
            obj.GetComponent<Window_RankingItem>().SetVipLevel(list[i].vipLevel);
            obj.GetComponent<Window_RankingItem>().SetCoinOrFishScore(list[i].expOrFishScore);
        }
        SetMyInfo(list);
        // The template is hidden after cloning, while each clone was activated on its own, so only
        // the clones show. repositionNow asks the UIGrid to lay out the new rows.
        rankingItem.SetActive(false);
        rankingItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 设置个人信息
    /// </summary>
    /// <param name="list"></param>
    public void SetMyInfo(List<RankList> list)
    {
        // A rank-0 entry fills the nick, VIP and score labels, and the entry whose userId matches
        // UserInfo.Role.Id fills the rank label. For example, if the player's entry has rank 7,
        // the label shows "7". When no ranked entry matches, the label shows fixed text instead.
        bool Flag = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].rank == 0)
            {
                myInfo.transform.Find("Nick").GetComponent<UILabel>().text = list[i].nick;
                myInfo.transform.Find("Vip").GetComponent<UISprite>().spriteName = "vip" + list[i].vipLevel;
                myInfo.transform.Find("Score").GetComponent<UILabel>().text = list[i].expOrFishScore + "";
            }
            else
            {
                if (list[i].userId == UserInfo.Role.Id)
                {
                    myInfo.transform.Find("Rank").GetComponent<UILabel>().text = list[i].rank + "";
                    Flag = true;
                }
            }
        }
        if (!Flag)
        {
            myInfo.transform.Find("Rank").GetComponent<UILabel>().text = "未上榜";
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="btn"></param>
    public void OnClose(GameObject btn)
    {
        HallController.HideMainPanel(false);
        // Clearing instance lets the next Show build a fresh panel.
        instance = null;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 规则关闭
    /// </summary>
    /// <param name="btu"></param>
    private void OnRuleExplainClose(GameObject btu)
    {
        mRuleExplain.SetActive(false);
    }
    /// <summary>
    /// 规则说明
    /// </summary>
    /// <param name="btn"></param>
    public void OnExplain(GameObject btn)
    {
        mRuleExplain.SetActive(true);
        // A new depth is taken each time it opens, placing it by PanelDepth's current value rather
        // than the one it had before.
        mRuleExplain.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        mRuleExplain.GetComponent<UIPanel>().sortingOrder = 400;
    }
    /// <summary>
    /// 等级按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnLevelBtn(GameObject btn)
    {
        // The tab sprites switch on every click, but data reloads only when type changes, so
        // repeated clicks on the active tab rebuild nothing.
        buyuBtn.transform.Find("BuyuSprite").gameObject.SetActive(false);
        levelBtn.transform.Find("LevelSprite").gameObject.SetActive(true);
        if(type != 0) {
            Show(0);
            type = 0;
        }
    }
    /// <summary>
    /// 捕鱼按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnBuyuBtn(GameObject btn)
    {
        buyuBtn.transform.Find("BuyuSprite").gameObject.SetActive(true);
        levelBtn.transform.Find("LevelSprite").gameObject.SetActive(false);
        if(type != 1) {
            Show(1);
            type = 1;
        }
    }

}
