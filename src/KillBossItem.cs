/*
 * Fills one boss-target row of the kill-boss activity from its KillBossModel: the boss sprite, the
 * claimed marker, the description and a set of reward icons. Reward icons are clones of a template
 * that share its parent under a UIGrid. Each SetData call destroys the clones made by the previous
 * call before it builds new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.NewPaTa;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN;


public class KillBossItem : MonoBehaviour {

    public GameObject RewardItem;
    public GameObject Desc;
    public GameObject isFinish;
    public GameObject Boss;
    /// <summary>
    /// Clones made by the last SetData call, kept so the next call can destroy them.
    /// </summary>
    List<GameObject> RewardItems = new List<GameObject>();

    public void SetData(int activityId,int targetId)
    {
        KillBossModel model = KillBossModel.GetOne(activityId);
        List<CommonItemNum> list = model.GetTaskRewardList(targetId);
        // The sprite name is built from the target id, so target 2 uses "shousha2".
        Boss.GetComponent<UISprite>().spriteName = "shousha"+ targetId;

        if (model.GetTaskState(targetId) == RewardState.finish)
        {
            isFinish.SetActive(true);
        }
        else
        {
            isFinish.SetActive(false);
        }

        Desc.GetComponent<UILabel>().text = model.GetItemDesc(targetId);
        for (int i = 0; i < RewardItems.Count; i++)
        {
            Destroy(RewardItems[i]);
        }
        RewardItems.Clear();
       
        for (int i = 0; i < list.Count; i++)
        {
            
            if (i < list.Count)
            {
                // Instantiate copies the template's active state, and the template is hidden at
                // the end of the first call, so each clone is activated explicitly below.
                GameObject item = GameObject.Instantiate(RewardItem);
                item.transform.parent = RewardItem.transform.parent;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, 0, 0);

                UISprite icon = item.transform.Find("Item").GetComponent<UISprite>();
                CommonItemNum commonItemNum = list[i];
                Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(commonItemNum.itemId);
                icon.spriteName = cfg.PicID.ToString();

                item.transform.Find("Num").GetComponent<UILabel>().text = NumberUtil.ToWan(list[i].itemNum, 1);

                item.SetActive(true);
                RewardItems.Add(item);
            }
        }
        RewardItem.SetActive(false);
        // Flags the grid to lay out the new clones beside the hidden template.
        RewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
}
