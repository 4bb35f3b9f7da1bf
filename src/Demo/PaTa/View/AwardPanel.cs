/*
 * Runs the level-clear reward screen. init lays out one closed chest per award in the level's
 * config; the first chest clicked is remembered and a select request goes out. ShowSelectedItem
 * then opens that chest with the award held in PaTaGameModel, reveals the other awards at 2 s and
 * the two buttons at 2.5 s. Get flies the chosen item down, starts the door animation and sends
 * the get request; double flies it up and opens the double panel with the same award. Either
 * button hides the panel 0.1 s later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Demo.PaTa.Network;
using Demo.PaTa.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;

namespace Demo.PaTa.View

{
public class AwardPanel : MonoBehaviour
{
    public static AwardPanel Instance;

    public GameObject itemPrefab;
    public GameObject LabelDescription;
    public GameObject ButtonGet;
    public GameObject ButtonBiBei;
    public GameObject gongxitongguan;

	[HideInInspector]
	public List<GameObject> itemGOList = new List<GameObject>(); // 宝箱物体列表


    // Use this for initialization
    void Start ()
    {
        // Stores this component in the static Instance so other code can reach the panel.
        Instance = base.gameObject.GetComponent<AwardPanel>();

        UIEventListener.Get(ButtonGet).onClick = onGet;
        UIEventListener.Get(ButtonBiBei).onClick = onBiBei;

        gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);

        init();
    }

    void OnEnable()
    {
        SoundPaTa.PlayGongXiTongGuan();
        // OnEnable runs before Start, so on the first show the skeleton state may not exist yet;
        // the check skips the replay then and Start plays it instead.
        if (gongxitongguan && gongxitongguan.GetComponent<SkeletonAnimation>() && gongxitongguan.GetComponent<SkeletonAnimation>().state != null)
        {
            gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);
        }
        
    }


    public void init()
    {
        ShowBaoXiang();
        ButtonBiBei.SetActive(false);
        ButtonGet.SetActive(false);

        // Resets the selection so clickBox accepts a new pick.
        lastSelectedBoxIndex = -1;
    }

    void onGet(GameObject go)
    {
        // Needs a chosen box; the buttons only appear after ShowSelectedItem, which also relies on
        // lastSelectedBoxIndex.
        GameObject copyGO = itemGOList[lastSelectedBoxIndex];
        copyGO.transform.Find("SpriteBox").gameObject.SetActive(false);
        copyGO.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
        copyGO.transform.Find("SpriteGuang").gameObject.SetActive(false); 

        // Only the icon stays visible, so just the award flies 500 units down over 1 s before the
        // door animation starts.
        RewardMove.Show(copyGO,
                        new Vector3(0, -500f, 0),
                        1f,
                        0,
                        () =>
                        {
                            MenPanel.Instance.startAnimation(); 
                        });

        gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);

        GlobalTaskQueue.AddTask(() =>
        {
            gameObject.SetActive(false);
        } , 0.1f);
        // The get request is sent at once, without waiting for the flight or the hide.
        Singleton<RequestSender>.Instance.Send_GET_AWARD_REQUEST(); // 发送获得奖励包
    }

    void onBiBei(GameObject go)
    {
		GameObject copyGO = itemGOList[lastSelectedBoxIndex];
		copyGO.transform.Find("SpriteBox").gameObject.SetActive(false);
		copyGO.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
		copyGO.transform.Find("SpriteGuang").gameObject.SetActive(false); 
		
		// Flies the award up to y 355; no get request is sent here, and the double panel takes
		// over with the current award.
		RewardMove.Show(copyGO,
                        new Vector3(0, 355f, 0),
                        1f,
                        0,
                        () =>
                        {
                            Director.Instance.panelBiBei.SetActive(true);
                            BiBeiPanel.Instance.init(PaTaGameModel.Instance.GetCurrAward());
                        });
		
		gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);
		
		GlobalTaskQueue.AddTask(() =>
		{
		    
		    gameObject.SetActive(false);

		}, 0.1f);
    }

    void ShowButtons()
    {
        ButtonBiBei.SetActive(true);
        ButtonGet.SetActive(true);
    }


    void ShowBaoXiang()
    {
        // Passing 0 reads the current level from PaTaGameModel.
        List<CommonItemNum> items = PaTaConfigModel.Instance.GetAwardItemList(0);//当前奖励

        // 先删除旧模版
        foreach (var item in itemGOList)
        {
            // Old chests are destroyed before rebuilding, so calling init again never stacks
            // copies.
            Destroy(item);
        }

        itemGOList.Clear();

        for (int i = 0; i < items.Count; i++)
        {
            GameObject copyGO = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
            // Copies sit beside the template under the same UIGrid parent, and the grid orders
            // them.
            copyGO.transform.parent = itemPrefab.transform.parent;
            copyGO.transform.localPosition = Vector3.zero;
            copyGO.transform.localScale = Vector3.one;
            copyGO.transform.localEulerAngles = Vector3.zero;

            copyGO.SetActive(true);
            copyGO.transform.Find("icon").gameObject.SetActive(false);
            copyGO.transform.Find("SpriteBox").gameObject.SetActive(true);
            copyGO.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
            copyGO.transform.Find("SpriteGuang").gameObject.SetActive(false);

            // Each chest stores its index i, which clickBox reads back to find the box in
            // itemGOList.
            GameObjectData.Get(copyGO.transform.Find("SpriteBox").gameObject).SetValue(i); // 绑定序列号
            UIEventListener.Get(copyGO.transform.Find("SpriteBox").gameObject).onClick = clickBox;

            itemGOList.Add(copyGO);
        }


        // The template is hidden after copying so it does not show as an extra chest.
        itemPrefab.SetActive(false);


        GlobalTaskQueue.AddTask(() =>
        {
            // The grid reposition is queued 0.1 s later instead of being done now.
            itemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }, 0.1f);
    }



    /// <summary>
    /// -1 means no chest picked yet; any other value is an index into itemGOList.
    /// </summary>
    int lastSelectedBoxIndex = -1;
    void clickBox(GameObject box)
    {
        // Only the first click counts, so the select request goes out once per init.
        if (lastSelectedBoxIndex == -1)
        {
            lastSelectedBoxIndex = (int)GameObjectData.Get(box).GetValue();

            RequestSender.Instance.Send_SELECT_AWARD_REQUEST(); // 发包，当前选中
        }
    }

    public void ShowSelectedItem()
    {
        AwardItem currAwardItem = PaTaGameModel.Instance.GetCurrAward(); // 获得的物品

        //打开宝箱
        GameObject boxGO = itemGOList[lastSelectedBoxIndex];

        // The icon, name and count of the award appear 1.3 s after the open animation starts.
        GlobalTaskQueue.AddTask(() =>
                               {
                                   boxGO.transform.Find("icon").gameObject.SetActive(true);

                                   //显示出获得的物品
                                   UISprite sb = boxGO.transform.Find("icon").GetComponent<UISprite>();
                                   ItemInfo item = Items.getItemById(currAwardItem.itemId);
									sb.spriteName = item.ImgID.ToString();

                                   boxGO.transform.Find("icon/name").GetComponent<UILabel>().text = Items.getItemById(currAwardItem.itemId).Name;
                                   boxGO.transform.Find("icon/num").GetComponent<UILabel>().text = "x" + currAwardItem.itemNum;

                                   boxGO.transform.Find("SpriteGuang").gameObject.SetActive(true);

                               }, 1.3f);

        SoundPaTa.PlayOpenBox();
        boxGO.transform.Find("SpriteBox").gameObject.SetActive(false);
        boxGO.transform.Find("SpineKaiXiangZi").gameObject.SetActive(true);
        boxGO.transform.Find("SpineKaiXiangZi").GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);


        GlobalTaskQueue.AddTask(() => // 2秒之后显示未选中的所有奖励
        {

            ShowAllItem();

        }, 2);

        GlobalTaskQueue.AddTask(() => // 2.5秒之后显示按钮
         {

             ShowButtons();

         }, 2.5f);

    }

    private void ShowAllItem()
    {
        List<CommonItemNum> items = PaTaConfigModel.Instance.GetAwardItemList(0);//当前奖励
        AwardItem currAwardItem = PaTaGameModel.Instance.GetCurrAward();//已选中的物品


        // Finds the config entry equal to the award by id and count, and the last match wins; with
        // no match, index 0 is removed.
        int removeIndex = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if(items[i].itemId == currAwardItem.itemId)
            {
                if(items[i].itemNum == currAwardItem.itemNum)
                {
                    removeIndex = i;
                }
            }
        }

        // RemoveAt changes only the list GetAwardItemList returned here; the config itself is
        // untouched.
        items.RemoveAt(removeIndex);


        int count = 0;
        int offset = 0;
        // Fills every chest except the chosen one with the remaining items in order; with awards
        // A, B, C, box 1 chosen and B won, box 0 gets A and box 2 gets C.
        foreach (var item in itemGOList)
        {
            item.transform.Find("icon").gameObject.SetActive(true);
            item.transform.Find("SpriteBox").gameObject.SetActive(false);
            if (count != lastSelectedBoxIndex)
            {
                UISprite sb = item.transform.Find("icon").GetComponent<UISprite>();

                
                CommonItemNum cin = items[offset];
                ItemInfo i = Items.getItemById(cin.itemId);
				sb.spriteName = i.ImgID.ToString();

                item.transform.Find("icon/name").GetComponent<UILabel>().text = Items.getItemById(items[offset].itemId).Name;
                item.transform.Find("icon/num").GetComponent<UILabel>().text = "x" + items[offset].itemNum;
                offset++;
            }
            count++;
        }
    }
}



}
