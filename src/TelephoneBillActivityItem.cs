using SOLMEREN;
using SOLMEREN.Common;
using UnityEngine;

/// <summary>One reward of the seven-day top-up panel: icon and "count unit name".</summary>
public class TelephoneBillActivityItem : MonoBehaviour
{
    public UISprite ItemIcon;
    public UILabel ItemName;

    public void InitPanel(GameItemCfgUtl item)
    {
        Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(item.ItemId);
        ItemIcon.spriteName = cfg.PicID.ToString();
        ItemName.text = item.ItemCount + cfg.ItemUnit + cfg.ItemName;
    }
}
