/*
 * Shows the reward popup after a box is opened. The static Show finds this panel under the tower
 * panel, pushes it through UIManager, sets the opened box's sprite and count, and clones one entry
 * per reward item. The close button gets its handler only after 2.5 seconds. Clicking it disables
 * the button and starts the reward fly-out animation with the clones, or calls the callback
 * directly when there are none. It then closes the window and re-requests player and bag data.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
	public class OpenComplete : BasePanel
	{	
		public GameObject thingsPrefab;
		public GameObject ButtonSubmit;
		//标题图片
		public GameObject item;
		public GameObject itemNum;
		private List<GameObject> cloneGameObject = new List<GameObject>();
		void Start ()
		{

		}

		public static void Show(string userItemList, int id,int num,DelayedTask.DelayedTaskDelegate callBack = null)
		{
			// Parses the reward string into item entries, then uses the list overload.
			List<CommonItemNum> itemList = ArrayUtil.GetItemList(userItemList);
			Show (itemList,id,num ,callBack);
		}

		DelayedTask.DelayedTaskDelegate callBack;
		public static void Show(List<CommonItemNum> userItemList, int id,int num ,DelayedTask.DelayedTaskDelegate callBack = null)
		{	
			// Reuses the existing "OpenComplete" child of the main panel instead of creating one.
			// State such as callBack carries over between showings until Show overwrites it.
			OpenComplete w = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("OpenComplete").GetComponent<OpenComplete>();
			w.callBack = callBack;
			w.transform.localPosition = Vector3.zero;
			w.transform.localScale = Vector3.one;
			w.transform.localEulerAngles = Vector3.zero;
			UIManager.GetInstance.OnlyPushBasePanel(w);
			// The sprite name is "open" followed by the id; for example, id 3 gives "open3".
			w.item.GetComponent<UISprite> ().spriteName = "open"+ id;
			w.itemNum.GetComponent<UILabel> ().text = "x" + num;
			w.setThings(w.thingsPrefab, userItemList);
			w.gameObject.SetActive(true);
			// Turned back on because donghua disables the collider on the previous close.
			w.ButtonSubmit.GetComponent<BoxCollider> ().enabled = true;
			w.StartCoroutine (w.waitClose ());

		}

		private void setThings(GameObject thingsPrefab, List<CommonItemNum> itemList)
		{	
			//清空
			for(int j=0;j<cloneGameObject.Count;j++)
			{
				Destroy(cloneGameObject[j]);
			}
			cloneGameObject.Clear ();
			for(int i=0;i<itemList.Count;i++)
			{

				GameObject clonething = GameObject.Instantiate(thingsPrefab);
				// Each clone goes under the prefab's parent, so that parent's UIGrid lays them out
				// once repositionNow is set. The prefab itself is then hidden.
				clonething.transform.parent = thingsPrefab.transform.parent;
				clonething.transform.localPosition = thingsPrefab.transform.localPosition;
				clonething.transform.localScale = thingsPrefab.transform.localScale;
				clonething.transform.localEulerAngles = Vector3.zero;
				//转场数据配置
				GameObjectData tempData = GameObjectData.Get(clonething);
				// The clone carries the item's ItemType through GameObjectData.
				tempData.SetValue(CfgModel.Instance.GetCfgItem(itemList[i].itemId).ItemType);
				cloneGameObject.Add(clonething);

				Cfg_Item cfgItem = CfgModel.Instance.GetCfgItem(itemList[i].itemId);
				clonething.transform.Find("Count").GetComponent<UILabel>().text = "x" + StrUtil.ItemNumStr(itemList[i],false);
				clonething.transform.Find("Item").GetComponent<UISprite>().spriteName = cfgItem.PicID.ToString();
				clonething.SetActive(true);
			}
			thingsPrefab.SetActive(false);
			thingsPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}

		IEnumerator waitClose()
		{
            // OnClose clears onClick, so clicks during these 2.5 seconds run no handler from this
            // panel.
            yield return new WaitForSeconds (2.5f);
			//关闭时领奖动画
			UIEventListener.Get(ButtonSubmit).onClick = donghua;
		}

		void OnClose(GameObject button)
		{
			UserInfoNet.Instance.SendMoreInfo ();
			BagNet.Instance.Send_GetUserBagReq ();
			UIEventListener.Get(ButtonSubmit).onClick  = null;
			UIManager.GetInstance.CloseWin (this ,true);
		}

		void donghua(GameObject button)
		{
			ButtonSubmit.GetComponent<BoxCollider> ().enabled = false;
			if(cloneGameObject.Count>0)
			{
				// The fly-out takes 1.0 plus 0.3 seconds per clone; for example, 3 clones take 1.9
				// seconds. The callback goes to RewardMove here instead of being called directly.
				RewardMove.ShowList(cloneGameObject,new Vector3(-586f, -450f, 0), 1.0f + cloneGameObject.Count * 0.3f, 0.3f,callBack);
			}
			else if (callBack != null)
			{
				callBack();
			}
			// The window closes right after the animation starts, in both branches, and the click
			// is recorded afterwards.
			OnClose(null);
			ClickMonitor.recordClick(ClickMonitorType.pub_reward_get);
		}
	}
}
