/*
 * Information panel for the world boss, filled from WorldBossModel.WorldBossInfo. SetInfo fills
 * the reward labels and adds one cloned TimeItem label per refresh time. The close button closes
 * and destroys the panel, and the last-rank button sends a request through WorldBossNet.
 */
using UnityEngine;
using Msg;
using System.Collections.Generic;
using Demo.Common.Model;

namespace SOLMEREN.WorldBoss
{
public class WorldBossPanel : BasePanel
{
    public GameObject CloseBtn;
    public GameObject LastRankBtn;
    public GameObject MultipleNum;
    public GameObject TimeItem;
    public UILabel Lable1;
    public UILabel Lable2;
    List<GameObject> cloneGameObject = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = OnClose;
        UIEventListener.Get(LastRankBtn).onClick = OnLastRank;
    }

    void OnLastRank(GameObject go) {
        Singleton<WorldBossNet>.Instance.Send_WorldBossLastRankInfoReq();
    }
    /// <summary>
    /// Clones from a previous call are destroyed first, so repeated calls don't stack time rows.
    /// When TimeStamp is string.Empty the last-rank button is hidden, and this method never shows
    /// it again.
    /// </summary>
    public void SetInfo()
    {
        WorldBossInfoRep info = Singleton<WorldBossModel>.Instance.WorldBossInfo;

        for (int i = 0; i < cloneGameObject.Count; i++)
        {
            Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        if (info.TimeStamp == string.Empty)
        {
            LastRankBtn.SetActive(false);
        }
        MultipleNum.GetComponent<UILabel>().text = info.RewardRate.ToString();
        Lable1.text = string.Format("完成[F70B0AFF]致命一击[-]的玩家奖励[fff100]“{0}x炮台倍数”[-]的金币",info.RewardRate.ToString());
        // The top prize shown is RewardRate × 50000; for example, a rate of 20 gives 1000000.
        Lable2.text = string.Format("最高可得[fff100]{0}[-]金币！！！", (info.RewardRate * 50000).ToString());
        // RefreshTime is '|'-separated, so "a|b" makes two rows, and an empty string still yields
        // one empty row. The template is hidden afterwards and the grid repositions the clones.
        string[] strs = info.RefreshTime.Split('|');
        for (int j = 0; j < strs.Length; j++)
        {
            GameObject cloneObj = Instantiate(TimeItem);
            cloneObj.transform.parent = TimeItem.transform.parent;
            cloneObj.transform.localScale = Vector3.one;
            cloneObj.transform.localEulerAngles = Vector3.zero;
            cloneObj.SetActive(true);
            cloneObj.GetComponent<UILabel>().text = strs[j];
            cloneGameObject.Add(cloneObj);
        }
        TimeItem.SetActive(false);
        TimeItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
    public void OnClose(GameObject btn)
    {
        UIManager.GetInstance.CloseWin(this);
        Destroy(gameObject);
    }

    void OnDestroy() {
        SOLMEREN.Lib.SceneManager.UIUnusedAssets();
    }
}
}
