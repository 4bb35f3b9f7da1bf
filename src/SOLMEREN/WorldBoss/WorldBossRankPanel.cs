/*
 * Lists world-boss rankings by cloning one of two row templates, one WorldBossRankItem per entry
 * in list order. type 0 uses RankItem1 with Title1 and the tips. Any other type uses RankItem2
 * with Title2 and the time label, filled from the first entry's TimeStamp. Closing goes through
 * UIManager.CloseWin only.
 */
using UnityEngine;
using Msg;
using Demo.Common.Model;
using System.Collections.Generic;

namespace SOLMEREN.WorldBoss
{
public class WorldBossRankPanel : BasePanel
{
    public GameObject CloseBtn;
    public GameObject RankItem1;
    public GameObject RankItem2;
    public GameObject Time;
    public GameObject Tips;
    public GameObject Title;
    List<GameObject> cloneGameObject = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = OnClose;
    }

    /// <summary>
    /// Previous clones are destroyed and all headers hidden first. The headers are turned on inside
    /// the loop, so an empty list leaves them all hidden. Each row gets its list index as rank, so
    /// data must arrive sorted best first. Both templates are hidden afterwards, and only
    /// RankItem1's grid is repositioned.
    /// </summary>
    public void SetInfo(List<WorldBossRankInfo> data,int type)
    {
        for(int i=0;i<cloneGameObject.Count;i++)
        {
            Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        Title.transform.Find("Title1").gameObject.SetActive(false);
        Title.transform.Find("Title2").gameObject.SetActive(false);
        Time.SetActive(false);
        Tips.SetActive(false);
        for (int i = 0; i < data.Count; i++)
        {
            GameObject cloneObj ;
            if (type == 0)
            {
                Title.transform.Find("Title1").gameObject.SetActive(true);
                Tips.SetActive(true);
                cloneObj = Instantiate(RankItem1);
                cloneObj.transform.parent = RankItem1.transform.parent;
            }
            else
            {
                Title.transform.Find("Title2").gameObject.SetActive(true);
                Time.SetActive(true);
                Time.GetComponent<UILabel>().text = data[0].TimeStamp;
                cloneObj = Instantiate(RankItem2);
                cloneObj.transform.parent = RankItem2.transform.parent;
            }
            cloneObj.transform.localScale = Vector3.one;
            cloneObj.transform.localEulerAngles = Vector3.zero;
            cloneObj.transform.localPosition=Vector3.zero;
            cloneObj.SetActive(true);
            cloneGameObject.Add(cloneObj);
            cloneObj.GetComponent<WorldBossRankItem>().SetData(data[i],i);
        }
        RankItem1.SetActive(false);
        RankItem2.SetActive(false);
        RankItem1.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
    public void OnClose(GameObject btn)
    {
        UIManager.GetInstance.CloseWin(this);
    }
}
}
