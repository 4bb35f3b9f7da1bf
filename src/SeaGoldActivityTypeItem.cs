/*
 * Left-side package button. InitBtnData stores its panel, index and package data and shows both
 * parts of the name in its normal and selected looks. Clicks go to the panel's OnSelectActivity.
 * It also holds the package's remaining time, which the panel counts down, and says which mall id
 * a purchase should use.
 */
using UnityEngine;

public class SeaGoldActivityTypeItem : MonoBehaviour
{
	private SeaGoldActivityPanel ParentPanel;
	private SeaGoldActivityItemData activityItemData;
	private int activityBtnId;
	public GameObject ClickBtn;
	public UILabel ClickLabel1;
	public UILabel ClickLabel2;
	public GameObject SelectBtn;
	public UILabel SelectLabel1;
	public UILabel SelectLabel2;
	public UISprite BtnIcon;
	public GameObject RedMark;

	public int EndLastTime;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (ClickBtn).onClick = OnSelectBtn;
	}

	public void InitBtnData (SeaGoldActivityPanel panel, int bid, SeaGoldActivityItemData itemdata)
	{
		ParentPanel = panel;	
		activityItemData = itemdata;
		activityBtnId = bid;

		// name must contain a ':'; the parts before and after it fill the two labels, and anything
		// after a second ':' is dropped.
		string[] names = itemdata.name.Split (':');
		ClickLabel1.text = names [0];
		ClickLabel2.text = names [1];

		SelectLabel1.text = names [0];
		SelectLabel2.text = names [1];

		RedMark.SetActive (false);

		// Starts from lastTime; the panel lowers this field directly each second.
		EndLastTime = itemdata.lastTime;
	}

	/// <summary>
	/// Marks the held data expired with time 0 and status 2, so the next draw uses the status-2
	/// layout and a purchase uses the second mall id.
	/// </summary>
	public void UpNowTimeOutState(){
		EndLastTime = 0;
		activityItemData.lastTime = 0;
		activityItemData.status = 2;
	}

	public SeaGoldActivityItemData GetItemData(){
		return activityItemData;
	}
	public int GetNowBuyItemId ()
	{
		// Same '|'-split mall ids as the panel uses for its top and center rows.
		string[] itemIds = activityItemData.goodsId.Split ('|');
		if (activityItemData.status == 0) {
			return int.Parse (itemIds [0]);
		} else {
			if (activityItemData.status == 1 || activityItemData.status == 2) {
				return int.Parse (itemIds [1]);
			} else {
				return 0;
			}
		}
	}

	void OnSelectBtn (GameObject obj)
	{
		ParentPanel.OnSelectActivity (activityBtnId);
	}

	/// <summary>
	/// Exactly one of the two looks is active at a time.
	/// </summary>
	public void UpSelectState (bool isSelect)
	{
		ClickBtn.SetActive (!isSelect);
		SelectBtn.SetActive (isSelect);
	}
}
