/*
 * Fills one slot of a pack view with an item's icon and a name-plus-count label, or hides those
 * and shows a lock in their place.
 */
using SOLMEREN.Common;
using UnityEngine;


/// <summary>
/// 礼包内物品显示
/// </summary>
public class ZhiShengLiBaoItem : MonoBehaviour
{

    public UISprite Icon;
    public UILabel ItemName;
    public UISprite ItemLock;
    public UISprite ItemMark;

    public void UpItemView(int id,int num)
    {
        showViewItems(true);
        Cfg_Item itemData = CfgModel.Instance.GetCfgItem(id);
        Icon.spriteName = itemData.PicID.ToString();
        // Counts above 100000 are shown in units of ten thousand using integer division, so 250000
        // shows 25万 and 125999 shows 12万. Exactly 100000 is printed in full.
        if (num > 100000)
        {
            int bigNum = num / 10000;
        
            ItemName.text = itemData.ItemName + "x" + bigNum + "万";
        }
        else
        {
            ItemName.text = itemData.ItemName + "x" + num;

        }
       
    }

    public void LockItem()
    {
        showViewItems(false);
    }

    private void showViewItems(bool show)
    {
        ItemMark.gameObject.SetActive(show);
        Icon.gameObject.SetActive(show);
        ItemName.gameObject.SetActive(show);
        ItemLock.gameObject.SetActive(!show);
    }

}
