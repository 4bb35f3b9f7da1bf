/*
 * One slot in the bag grid. UpItemView stores the bag entry, its slot index and the owning view,
 * and shows either the icon and count or an empty slot for null data. A click passes the stored
 * entry and index back to the owner's OnSelectItem.
 */
using UnityEngine;

public class GuildSaveBagItem : MonoBehaviour
{
    public UISprite ItemFrame;
    public UISprite ItemIcon;
    public UILabel ItemNum;
    private GuildSaveBagItemView ParentView;
    private Msg.BagInfo dataInfo;
    private int pcId;

	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(gameObject).onClick = OnSelectItem;
	}

    /// <summary>
    /// 更新背包物件的相关数据
    /// </summary>
    /// <param name="data">物品的背包数据</param>
    /// <param name="cid">物品在表里的位置</param>
    public void UpItemView(Msg.BagInfo data,int cid,GuildSaveBagItemView parentview)
    {
        dataInfo = data;
        pcId = cid;
        ParentView = parentview;
        if(data == null)
        {
            ItemIcon.gameObject.SetActive(false);
            ItemNum.text = string.Empty;
        }
        else
        {
            var cfgItem = SOLMEREN.Common.CfgModel.Instance.GetCfgItem(data.ItemId);
            // The sprite name is the configured item's picture ID as text.
            ItemIcon.spriteName = cfgItem.PicID.ToString();
            ItemIcon.gameObject.SetActive(true);
            ItemNum.text = data.ItemNum.ToString();
        }

    }
    //选择物件
    public void OnSelectItem(GameObject obj)
    {
        ParentView.OnSelectItem(dataInfo,pcId);
    }
}
