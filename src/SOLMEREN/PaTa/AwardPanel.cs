/*
 * Builds one closed box per award entry, lets the player open one, then reveals every box and
 * offers to take the reward or wager it. A box click stores its index and sends a select request.
 * PaTaNet stores the reply and calls ShowSelectedItem, which schedules the reveal, the other boxes
 * and the buttons on GlobalTaskQueue. Taking sends the claim and returns to MenPanel, while
 * wagering opens BiBeiPanel with the current award.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.PaTa
{
/// <summary>
/// 活动界面
/// </summary>
public class AwardPanel : MonoBehaviour
{
	public static AwardPanel Instance;
	public GameObject itemPrefab;
	public GameObject LabelDescription;
	public GameObject ButtonGet;
	public GameObject ButtonBiBei;
	public GameObject gongxitongguan;
	private GameObject oldGameobject;
	[HideInInspector]
	public List<GameObject> itemGOList = new List<GameObject>();
	/// <summary>
	/// Index into itemGOList of the opened box, or -1 while none is chosen. onGet, onBiBei and
	/// ShowSelectedItem index the list with it, so they rely on a selection having been made.
	/// </summary>
	private int lastSelectedBoxIndex = -1;

    void Start()
    {
        Instance = gameObject.GetComponent<AwardPanel>();
        UIEventListener.Get(ButtonGet).onClick = onGet;
        UIEventListener.Get(ButtonBiBei).onClick = onBiBei;
        gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);
        init();
    }

    private void OnEnable()
    {

        SoundPaTa.PlayGongXiTongGuan();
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
		lastSelectedBoxIndex = -1;
	}

	void onGet(GameObject go)
	{
		// The clicked button's collider stays off until the queued task below re-enables it and
		// hides the panel, which blocks a second claim during the 0.1 s delay.
		if (go)
		{
			oldGameobject = go;
			go.GetComponent<BoxCollider>().enabled = false;
		}

		GameObject box = itemGOList[lastSelectedBoxIndex];
		box.transform.Find("SpriteBox").gameObject.SetActive(false);
        box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
        box.transform.Find("SpriteGuang").gameObject.SetActive(false);
        // The delegate handed to RewardMove starts MenPanel's animation after the box's 500-unit
        // downward move.
        RewardMove.Show(box, new Vector3(0,-500,0), 1f, 0f, delegate () { MenPanel.Instance.startAnimation(); }, SoundCommon.ItemDropSound.None, 1, 0.5f);
        gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { oldGameobject.GetComponent<BoxCollider>().enabled = true;gameObject.SetActive(false); }), 0.1f, "PaTaTask");
        PaTaNet.Instance.Send_GetPataAwardReqId();
	}

	void onBiBei(GameObject go)
	{
	    GameObject box = itemGOList[lastSelectedBoxIndex];
        box.transform.Find("SpriteBox").gameObject.SetActive(false);
        box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
        box.transform.Find("SpriteGuang").gameObject.SetActive(false);
        // Here the box flies upward instead, and its callback activates the BiBei panel before
        // calling init, so init sees it active and plays the dice shake.
        RewardMove.Show(box, new Vector3(0,355,0), 1f, 0f, delegate () {Director.Instance.panelBiBei.SetActive(true); BiBeiPanel.Instance.init(PaTaGameModel.Instance.GetCurrAward()); }, SoundCommon.ItemDropSound.None, 1, 0.5f);
        gongxitongguan.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { gameObject.SetActive(false); }), 0.1f, "PaTaTask");
    }

	private void ShowButtons()
	{
		ButtonBiBei.SetActive(true);
		ButtonGet.SetActive(true);
	}

	private void ShowBaoXiang()
	{
		List<CommonItemNum> itemCount = PaTaConfigModel.Instance.GetAwardItemList(0);

		foreach (GameObject temp in itemGOList)
		{
			Destroy(temp);
		}
		itemGOList.Clear();

		for (int i = 0; i < itemCount.Count; i++)
		{
			GameObject item = Instantiate(itemPrefab);
			// Assigning parent keeps the world transform, so the local position, scale and
			// rotation are reset afterwards to place the clone in the grid's own space.
			item.transform.parent = itemPrefab.transform.parent;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.transform.localEulerAngles = Vector3.zero;
			item.SetActive(true);
            item.transform.Find("icon").gameObject.SetActive(false);
            item.transform.Find("SpriteBox").gameObject.SetActive(true);
            item.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
            item.transform.Find("SpriteGuang").gameObject.SetActive(false);

            // Each SpriteBox carries its own index i, which clickBox reads back; with three
            // entries the boxes hold 0, 1 and 2.
            GameObjectData.Get(item.transform.Find("SpriteBox").gameObject).SetValue(i);
            UIEventListener.Get(item.transform.Find("SpriteBox").gameObject).onClick = clickBox;
            itemGOList.Add(item);
		}
        itemPrefab.SetActive(false);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { itemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true; }), 0.1f, "PaTaTask");
    }

	void clickBox(GameObject box)
	{
		// Only the first click counts; later clicks are ignored until init resets the index to -1.
		if (lastSelectedBoxIndex == -1)
		{
            lastSelectedBoxIndex = (int)GameObjectData.Get(box).GetValue();
            PaTaNet.Instance.Send_SelectPataAwardReqId();
		}
	}

	public void ShowSelectedItem()
	{
		Msg.SelectPataAwardRep awardItem = PaTaGameModel.Instance.GetCurrAward();
		GameObject box = itemGOList[lastSelectedBoxIndex];

        // The icon and item details appear after 1.3 s while the opening animation below starts
        // now; ShowAllItem follows at 2 s and the buttons at 2.5 s.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
		{
			box.transform.Find("icon").gameObject.SetActive(true);
			UISprite iconUItexture = box.transform.Find("icon").GetComponent<UISprite>();
			iconUItexture.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(awardItem.ItemId).PicID.ToString();
			box.transform.Find("icon/name").GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetCfgItem(awardItem.ItemId).ItemName;
			box.transform.Find("icon/num").GetComponent<UILabel>().text = "x"+awardItem.ItemNum;
            box.transform.Find("SpriteGuang").gameObject.SetActive(true);
        }
        ), 1.3f, "PaTaTask");

        SoundPaTa.PlayOpenBox();
        box.transform.Find("SpriteBox").gameObject.SetActive(false);
        box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(true);
        box.transform.Find("SpineKaiXiangZi").GetComponent<SkeletonAnimation>().state.SetAnimation(1, "animation", false);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(ShowAllItem), 2f , "PaTaTask");
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(ShowButtons), 2.5f , "PaTaTask");

    }

	private void ShowAllItem()
	{
		List<CommonItemNum> itemCount = PaTaConfigModel.Instance.GetAwardItemList(0);

		Msg.SelectPataAwardRep awardItem = PaTaGameModel.Instance.GetCurrAward();

		// Finds the config entry equal to the award by both id and count. The last match wins, and
		// with no match entry 0 is removed.
		int oldItemIndex = 0;
		for (int i = 0; i < itemCount.Count; i++)
		{
			if (itemCount[i].itemId == awardItem.ItemId)
			{
				if (itemCount[i].itemNum == awardItem.ItemNum)
				{
                    oldItemIndex = i;
                }
			}
		}
        itemCount.RemoveAt(oldItemIndex);
		// i2 walks the shortened list and advances only on unselected boxes, keeping the two
		// aligned. With entries A, B, C and award B taken from box 0, A and C remain: box 0 is
		// skipped, box 1 shows A and box 2 shows C.
		int index = 0;
		int i2 = 0;
		foreach (GameObject temp in itemGOList)
		{
			temp.transform.Find("icon").gameObject.SetActive(true);
			temp.transform.Find("SpriteBox").gameObject.SetActive(false);
			if (index != lastSelectedBoxIndex)
			{
				temp.transform.Find("icon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem(itemCount[i2].itemId).PicID.ToString();
				temp.transform.Find("icon/name").GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetCfgItem(itemCount[i2].itemId).ItemName;
				temp.transform.Find("icon/num").GetComponent<UILabel>().text = "x" + itemCount[i2].itemNum;
				i2++;
			}
			index++;
		}
    }
}
}
