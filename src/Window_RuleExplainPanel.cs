/*
 * Shows a rules popup whose section is picked by Show's type argument, with three tabs that each
 * highlight their own button and show their own content. Show builds one instance under the UI
 * root on first call, records ruleType and activates the matching section. Closing destroys the
 * popup, restores the main panel and, when ruleType is 0, reopens Window_RankingPanel on its level
 * list.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

public class Window_RuleExplainPanel : MonoBehaviour {
    public static GameObject instance = null;

    public GameObject closeBtn;
    public GameObject rankTemp;
    public GameObject jinBiSaiTemp;
    public GameObject daJiangSaiTemp;
    public GameObject leftBtn;
    public GameObject centerBtn;
    public GameObject rightBtn;

    //从哪看的规则说明
    private int ruleType = 0;
    // Use this for initialization
    void Start () {
        UIEventListener.Get(closeBtn).onClick = OnClose;

        UIEventListener.Get(leftBtn).onClick = SetActiveLeft;
        UIEventListener.Get(centerBtn).onClick = SetActiveCenter;
        UIEventListener.Get(rightBtn).onClick = SetActiveRight;

        // The suffix is appended once in Start, and isNeedShowRMB decides which of the two texts
        // it is.
        if (SdkConnect.SdkOthers.isNeedShowRMB())
        {
            rightBtn.transform.Find("Content").GetComponent<UILabel>().text += ("[FFFB74FF]万元现金[-]大奖");
        }
        else {
            rightBtn.transform.Find("Content").GetComponent<UILabel>().text += ("[FFFB74FF]100个白金弹头[-]");
        }
    }

    public static Window_RuleExplainPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_RuleExplainPanel>();
    }
    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="type"></param>
    public static void Show(int type = 0)
    {
        if (instance == null)
        {
            HallController.HideMainPanel(true);
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_RuleExplainPanel, string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // Overwritten on every Show, so OnClose acts on the type from the most recent call.
        GetOne().ruleType = type;
        GetOne().SetActiveInfo(type);
    }

    /// <summary>
    /// After the main panel is restored and this popup is cleared, a ruleType of 0 calls
    /// Window_RankingPanel.Show(0). If no ranking panel is open, that call builds one and hides the
    /// main panel again.
    /// </summary>
    private void OnClose(GameObject go)
    {
        HallController.HideMainPanel(false);
        instance = null;
        Destroy(this.gameObject);
        if (ruleType == 0) {
            Window_RankingPanel.Show(0);
        }
    }
    
    

    /// <summary>
    /// Each tab handler highlights its own button and resets the other two, so after any click
    /// exactly one tab is marked. Before the first click, the state comes from the prefab.
    /// </summary>
    public void SetActiveLeft(GameObject go)
    {
        SetTrue(leftBtn);
        SetFalse(rightBtn);
        SetFalse(centerBtn);
    }

    public void SetActiveCenter(GameObject go)
    {
        SetTrue(centerBtn);
        SetFalse(rightBtn);
        SetFalse(leftBtn);
    }


    public void SetActiveRight(GameObject go)
    {
        SetTrue(rightBtn);
        SetFalse(leftBtn);
        SetFalse(centerBtn);
    }

    /// <summary>
    /// Marks a tab as active by showing its Btn and Content children and setting the Title colour
    /// from a hex string; SetFalse reverses this with another colour. Each tab needs children named
    /// Btn, Title and Content.
    /// </summary>
    public void SetTrue(GameObject temp)
    {
        temp.transform.Find("Btn").gameObject.SetActive(true);
        temp.transform.Find("Title").GetComponent<UILabel>().color = ColorUtil.GetColorByString("20519DFF");
        temp.transform.Find("Content").gameObject.SetActive(true);
    }

    public void SetFalse(GameObject temp)
    {
        temp.transform.Find("Btn").gameObject.SetActive(false);
        temp.transform.Find("Title").GetComponent<UILabel>().color = ColorUtil.GetColorByString("70F8FDFF");
        temp.transform.Find("Content").gameObject.SetActive(false);
    }

    /// <summary>
    /// Values other than 0, 1 and 2 leave all three sections as they were.
    /// </summary>
    public void SetActiveInfo(int t)
    {
        if (t == 0)
        {
            rankTemp.SetActive(true);
            jinBiSaiTemp.SetActive(false);
            daJiangSaiTemp.SetActive(false);
        }
        else if (t == 1)
        {
            rankTemp.SetActive(false);
            jinBiSaiTemp.SetActive(true);
            daJiangSaiTemp.SetActive(false);
        }
        else if (t == 2)
        {
            daJiangSaiTemp.SetActive(true);
            rankTemp.SetActive(false);
            jinBiSaiTemp.SetActive(false);
        }
    }
}
