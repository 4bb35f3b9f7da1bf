/*
 * Shows a treasure chest that bursts and flies its contents to a player's seat. Show clones the
 * prefab, picks one of two chest models by type, copies the item list into the new component and
 * starts the coroutine. About 1.9 s later showFx finds the owner's seat, and FishDropItems turns
 * each item, by id, into coin, pearl, shell, missile or generic drop effects. The chest is
 * destroyed 0.6 s after that.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.LongGong.Model;
using Demo.LongGong.Network;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Buyu.Logic;

namespace Demo.LongGong.View{

	public class BaoXiang : MonoBehaviour {
		private List<LongGongItemInfo> itemInfoList = new List<LongGongItemInfo>();
		private uint userId;

		public GameObject itemPrefab;

		public GameObject jinbaoxiang;
		public GameObject mubaoxiang;

		private void StartDo()
		{
			StartCoroutine(showFx());
		}

		IEnumerator showFx()
		{
			yield return new WaitForSeconds (0.9f);
			SoundCommon.PlayDanLie ();
			yield return new WaitForSeconds (1f);

			List<GameObject> itemGOList = new List<GameObject> ();
			// Seat position is converted to centre-origin coordinates by subtracting (960,540); if
			// the user has no seat, GetSiteByUserId returns null and no items are dropped.
			var site = SitePanel.GetOne ().GetSiteByUserId (userId);
			if (site != null) {
				Vector3 endPos = site.transform.localPosition-(new Vector3(960, 540, 0));
				FishDropItems (userId, itemInfoList, transform.localPosition, endPos);
			}

			yield return new WaitForSeconds (0.6f);
			Destroy(this.gameObject);
		}

		public static void Show(uint userId, Vector3 pos, LongGongItemInfo[] itemList, int type = 0){
			//【调整位置】				
			GameObject fxModel = GOManager.getOne().Get("WuQiMen/BaoXiang");
			//克隆对象
			GameObject titleG = (GameObject)Instantiate(fxModel);
			titleG.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
			// Only x comes from pos; y is fixed at 550 and z is 0, in the water layer's local
			// space.
			titleG.transform.localPosition = new Vector3(pos.x,550);
			titleG.transform.localScale = Vector3.one;
			titleG.transform.localEulerAngles=Vector3.zero;
			titleG.GetComponent<BaoXiang> ().userId = userId;
			// A type of 0 shows mubaoxiang; any other value shows jinbaoxiang.
			if (type == 0) {
				titleG.GetComponent<BaoXiang> ().jinbaoxiang.SetActive (false);
				titleG.GetComponent<BaoXiang> ().mubaoxiang.SetActive (true);
			} else {
				titleG.GetComponent<BaoXiang> ().jinbaoxiang.SetActive (true);
				titleG.GetComponent<BaoXiang> ().mubaoxiang.SetActive (false);
			}

			// Items must be copied before StartDo, because the coroutine reads itemInfoList when
			// it drops them. A null itemList throws here.
			for (int i = 0; i < itemList.Length; i++) {
				titleG.GetComponent<BaoXiang>().itemInfoList.Add (itemList[i]);
			}
			titleG.GetComponent<BaoXiang>().StartDo();
		}

		/// <summary>
		/// Dispatches each item by itemId. pos is the chest's local position and endPos is the seat
		/// in centre-origin coordinates. Coin effects add (960,540) back to endPos, while shell,
		/// missile and generic drops subtract it from the scatter position instead.
		/// </summary>
		private static void FishDropItems(uint userId, List<LongGongItemInfo> dropsItemNum, Vector3 pos, Vector3 endPos)
		{
			foreach (LongGongItemInfo item in dropsItemNum) {
				int thingId = item.itemId;
				// Zero-count entries produce no effect and no gain label.
				if(item.itemCount == 0){
					continue;
				}

				if (thingId == 1) {//掉金币
					// Only the local player's seat shows the gained-gold label, queued 2 s so it
					// appears as the coins arrive. The seat is looked up again at that time.
					if (userId == UserInfo.Role.Id) {
						GlobalTaskQueue.AddTask (() => {
							SitePanel.GetOne ().GetSiteByUserId (userId).showGainGold (item.itemCount);
						}, 2);
					}
					// Three coin bursts, stacked 100 units apart vertically around the chest.
					JinbiFrame.showCoin (pos+new Vector3(0,-100), endPos+new Vector3(960,540), 5, true, true, 0, 0);
					JinbiFrame.showCoin (pos, endPos+new Vector3(960,540), 5, true, true, 0, 0);
					JinbiFrame.showCoin (pos+new Vector3(0,100), endPos+new Vector3(960,540), 5, true, true, 0, 0);
				} else if (thingId == 2) {//掉珍珠
					if (userId == UserInfo.Role.Id) {
						// For the local player, pearls get a zero target vector; other players'
						// pearls fly to their seat.
						ItemDrops.PearlDrops (pos, new Vector3 ());
					} else {
						ItemDrops.PearlDrops (pos, endPos);
					}
				} else if (thingId == 3) {//掉礼券
					ZuanShiDrops (pos, userId, endPos, (int)item.itemCount);
					if (userId == UserInfo.Role.Id) {
						GlobalTaskQueue.AddTask (() => {
							SitePanel.GetOne ().GetSiteByUserId (userId).showGainDiamond (item.itemCount);
						}, 2);
					}
				}else if (thingId == 99 ||  thingId == 100 ||  thingId == 101 ||  thingId == 102) {//掉道具
					DaoDanDrops (thingId, pos, userId, endPos, (int)item.itemCount);
				} else {
					// Any other id is converted to centre-origin coordinates and drawn by
					// ThingsDrops, capped at 20.
					if(userId == UserInfo.Role.Id){
						ThingsDrops (pos-new Vector3(960,540), endPos, thingId, (int)item.itemCount, null);
					}else{
						ThingsDrops (pos-new Vector3(960,540), endPos, thingId, (int)item.itemCount);
					}
				}
			}
		}

		/// <summary>
		/// Spawns at most 20 shells, each at a random integer offset in [-200, 200) on x and y from
		/// pos, shifted to centre-origin with z forced to 0. For example, pos (1200, 550) with
		/// offset (50, -30) gives (290, -20, 0). The local player's shells get a zero target; other
		/// players' shells fly to endPos.
		/// </summary>
		private static void ZuanShiDrops(Vector3 pos, uint userId, Vector3 endPos, int num)
		{
			if(num > 20){
				num = 20;
			}

			for (int i = 0; i <num; i++) {
				int randX = Random.Range (-200, 200);
				int randY = Random.Range (-200, 200);
				Vector3 randPos = pos + new Vector3 (randX, randY) - new Vector3(960, 540);
				randPos = new Vector3 (randPos.x, randPos.y, 0);
				
				if (userId == UserInfo.Role.Id) {
					ItemDrops.ShellDropsVector (randPos, 0, new Vector3 ());
				} else {
					ItemDrops.ShellDropsVector (randPos, 0,endPos);
				}				
			}
		}

		/// <summary>
		/// 掉落弹头，endpos需要x-960，y-540。
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		/// <param name="pos">Position.</param>
		/// <param name="userId">User identifier.</param>
		/// <param name="endPos">End position.</param>
		/// <param name="num">Number.</param>
		private static void DaoDanDrops(int itemId, Vector3 pos, uint userId, Vector3 endPos, int num)
		{
			// Uses the same scatter as ZuanShiDrops, but spawns one drop per unit of num. The
			// local player's drops target zero and run ItemDrops.UpdateAll.
			for (int i = 0; i <num; i++) {
				int randX = Random.Range (-200, 200);
				int randY = Random.Range (-200, 200);
				Vector3 randPos = pos + new Vector3 (randX, randY) - new Vector3(960, 540);
				randPos = new Vector3 (randPos.x, randPos.y, 0);
				
				if (userId == UserInfo.Role.Id) {
					ItemDrops.ThingDrops (itemId, randPos, Vector3.zero, ItemDrops.UpdateAll);
				} else {
					ItemDrops.ThingDrops (itemId, randPos, endPos);
				}
			}
		}

		/// <summary>
		/// 掉落道具
		/// </summary>
		/// <param name="pos">Position.</param>
		/// <param name="endPos">End position.</param>
		/// <param name="itemId">Item identifier.</param>
		/// <param name="num">Number.</param>
		/// <param name="callback">Callback.</param>
		public static void ThingsDrops(Vector3 pos, Vector3 endPos, int itemId, int num, EventDelegate.Callback callback = null){
			
			num = num > 20 ? 20 : num;//最大20个					
			// The first item lands exactly on pos; later ones are scattered by up to 200 units on
			// each axis. A num of 0 or less draws nothing.
			for (int i = 0; i < num; i++) {
				Vector3 offsetPos = Vector3.zero;
				if (i > 0) {
					offsetPos = new Vector3 (Random.Range (-200, 200), Random.Range (-200, 200));
				}
				ItemDrops.ThingDrops (itemId, pos + offsetPos, endPos);
			}		
		}
	}
}
