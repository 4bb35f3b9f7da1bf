/*
 * Sea gold data arrives as JSON. Each matching reply is parsed into a new SeaGoldActivityData that
 * replaces the cached one and refreshes the panel if one is open. ShowPanel needs that cache.
 * Without it, ShowPanel only asks SeaGoldActivityNet for data. The reply then just stores it,
 * because panel is still null, so a later ShowPanel call is what opens the panel.
 */
using System.Collections.Generic;
using LitJson;
using SOLMEREN;

/// <summary>
/// The sea gold activity (type 36): its packages come as JSON in ActivityUserInfoRep
/// (SeaGoldActivityNet) and show on SeaGoldActivityPanel.
/// </summary>
public class SeaGoldActivityCtrl : Singleton<SeaGoldActivityCtrl>
{
    public bool isOpenSeaGold;
    public SeaGoldActivityData data;
    private SeaGoldActivityPanel panel;

    /// <summary>Replies of the other activities pass by. {"ActivityType":36,"StartTime","EndTime","PackageList":[{"Name","GoodsId","Status","LastTime","OverdueSec","GiveItemStr"}]}</summary>
    public void OnUpActivityData(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);
        // Replies for other activity types return here and leave the cached data as it was.
        // Comparing the text "36" matches both a number and a string value.
        if (!jd.ContainsKey("ActivityType") || jd["ActivityType"].ToString() != "36")
        {
            return;
        }
        SeaGoldActivityData d = new SeaGoldActivityData();
        d.startTime = jd["StartTime"].ToString();
        d.endTime = jd["EndTime"].ToString();
        // A reply with an empty PackageList gives an empty list, not the previous packages.
        foreach (JsonData p in jd["PackageList"])
        {
            d.packageList.Add(new SeaGoldActivityItemData
            {
                name = p["Name"].ToString(),
                goodsId = p["GoodsId"].ToString(),
                status = int.Parse(p["Status"].ToString()),
                lastTime = int.Parse(p["LastTime"].ToString()),
                overdueSec = int.Parse(p["OverdueSec"].ToString()),
                giveItemStr = p["GiveItemStr"].ToString()
            });
        }
        data = d;
        if (panel != null)
        {
            panel.InitData(data);
        }
    }

    public void ShowPanel()
    {
        if (data == null)
        {
            SeaGoldActivityNet.Instance.GetSevenChargeData();
            return;
        }
        if (panel == null)
        {
            // The pushed panel is kept and reused by later calls until ClosePanel clears it.
            panel = (SeaGoldActivityPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SeaGodActivityPanel, true, false);
        }
        panel.InitData(data);
    }

    public void ClosePanel()
    {
        // This only forgets the reference. If it is not called when the panel goes away, ShowPanel
        // and OnUpActivityData keep calling InitData on the old panel instead of pushing a new
        // one.
        panel = null;
    }
}

public class SeaGoldActivityData
{
    public string startTime;
    public string endTime;
    public List<SeaGoldActivityItemData> packageList = new List<SeaGoldActivityItemData>();
}

/// <summary>A package: "line1:line2" name, "id|id" goods, status (2 = timed out), seconds left.</summary>
public class SeaGoldActivityItemData
{
    public string name;
    public string goodsId;
    public int status;
    public int lastTime;
    public int overdueSec;
    public string giveItemStr;
}
