/*
 * Plays reward-drop animations: each method loads a prefab through ResManager by a ResKey,
 * instantiates it, parents it under a UI object with a reset transform, deactivates it and hands
 * it to RewardMove, RewardMove1 or RewardMoveJump with a target and timing. When the optional end
 * position is left at zero, most methods substitute a fixed target and attach a follow-up, such as
 * a PackSender refresh or a queued cannon effect. A caller-given target usually gets no follow-up.
 * The static Update and after helpers at the end play the collect sound and request fresh user
 * info, bag items or both.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Controller;
using Demo.Buyu.View;

namespace Demo.Common.View
{
    /// <summary>
    /// Every member is static; deriving from MonoBehaviour gives the methods unqualified access to
    /// the inherited static Instantiate and Destroy.
    /// </summary>
    public class ItemDrops:MonoBehaviour {

		/// <summary>
		/// Unlike the other drops, the copy is parented under the current role's pit object, not
		/// the UI resolution root, and starts at that pit's local origin. No completion callback is
		/// passed.
		/// </summary>
		public static void LuckPointDrops()
		{

			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_LuckPoint);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = Director.GotUserPit(User.Role.Id).transform;
			newItem.transform.localPosition = Vector3.zero;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			newItem.SetActive (false);
			
			// The two-argument Vector3 constructor leaves z at 0.
			Vector3 dest = new Vector3(-860, 50);		
			
			RewardMove.Show(newItem, dest,1,1,null, true,1.3f,0.5f,-999);
			
			Destroy(newItem);
			
		}
        
        /// <summary>
        /// The start point is shifted by (960,540) and its z is dropped, so startPos (1000,600,5)
        /// becomes local position (40,60,0). Only the default target gets UpdateUserInfo as its
        /// callback, so a custom target triggers no user-info refresh.
        /// </summary>
        public static void PearlDrops(Vector3 startPos, Vector3 endPos = default(Vector3))
		{

			SoundCommon.PlayDiamond ();
	
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Pearl);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) - new Vector3(960,540);
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			newItem.SetActive (false);
			
			// default(Vector3) is (0,0,0), so a caller who passes an explicit zero endPos cannot
			// be told apart from one who omitted it; both get the fixed target.
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(472,-470,0);
				
				RewardMove.Show(newItem, endPos,2,2,UpdateUserInfo,false,1,0.5f,1);
			} else {
				RewardMove.Show(newItem, endPos,2,2,null,false,1,0.5f,1);
				
			}
			
			Destroy(newItem);
			
		}
		/// <summary>
		/// Unlike PearlDrops, startPos is used unshifted with z forced to 0. The sprite comes from
		/// the item's ImgID.
		/// </summary>
		public static void ThingDrops(int itemId,Vector3 startPos, Vector3 endPos = default(Vector3), EventDelegate.Callback callback= null,int count = 0)
		{
			SoundCommon.PlayDiamond ();

			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Thing);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;

			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) ;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;

			// imgID stays -1 when itemId is not in Items.itemDict, so the sprite name becomes
			// "-1". The ContainsKey guard keeps getItemById from being called for an unknown id
			// here.
			int imgID = -1; 
			if (Items.itemDict.ContainsKey (itemId)) {
				imgID = Items.getItemById(itemId).ImgID;
			}
			// Only items whose ImgID is 1 get their sprite widget resized to 60x60; every other
			// image keeps the prefab's size.
			if (imgID == 1) {
				newItem.GetComponent<DropThing>().thing.width = 60;
				newItem.GetComponent<DropThing>().thing.height = 60;		
			}
			newItem.GetComponent<DropThing>().thing.spriteName = imgID + "";

			newItem.SetActive (false);

			ItemInfo ii = Items.getItemById (itemId);
			int delayT = 1;
		    float timeC = 0.5f;
			// Which mover runs depends only on the callback: with a callback, RewardMove receives
			// it; without one, RewardMove1 runs with -999. The default target changes nothing but
			// endPos, so both outer branches make the same pair of choices.
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(472,-470,0);
				if (callback != null) {
					RewardMove.Show(newItem, endPos,timeC,delayT,callback,false,1,0.5f,1);
				} else {
					RewardMove1.Show(newItem, endPos,timeC,delayT,-999);
				}
			} else if (callback != null){
				RewardMove.Show(newItem, endPos,timeC,delayT,callback,false,1,0.5f,1);
			}else {
				RewardMove1.Show(newItem, endPos,timeC,delayT,-999);
			}
			Destroy(newItem);
		}
		/// <summary>
		/// The setup matches ThingDrops but without the 60x60 sizing. Both branches make the same
		/// RewardMove call, which may receive a null callback, and differ only in endPos.
		/// </summary>
		public static void XuanShangThingDrops(int itemId,Vector3 startPos, Vector3 endPos = default(Vector3), EventDelegate.Callback callback= null)
		{
			SoundCommon.PlayDiamond ();

			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Thing);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;

			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) ;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;


			int imgID = -1; 
			if (Items.itemDict.ContainsKey (itemId)) {
				imgID = Items.getItemById(itemId).ImgID;
			}
			newItem.GetComponent<DropThing>().thing.spriteName = imgID + "";

			newItem.SetActive (false);

			float timeC = 2f;
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(472,-470,0);
				
					RewardMove.Show(newItem, endPos,2,timeC,callback,false,1.3f,1,-999);
				
			} else {
				RewardMove.Show(newItem, endPos,2,timeC,callback,false,1.3f,1,-999);
			}
			Destroy(newItem);
		}
		/// <summary>
		/// Uses the parent's world position as the start point, with no extra delay.
		/// </summary>
		public static void ShellDrops(GameObject parent,Vector3 endPos = default(Vector3))
		{
			ShellDropsVector(parent.transform.position, 0, endPos);
		}
		/// <summary>
		/// startPos becomes the local position as given, z included, and both local and world
		/// rotation are reset. Only the default target plays the sound and queues showGainZuanShiFx
		/// at 3.8. The mover's delay is delay + 1, so delay 0.5 gives 1.5.
		/// </summary>
		public static void ShellDropsVector(Vector3 startPos,float delay = 0,Vector3 endPos = default(Vector3))
		{
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Shell);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = startPos ;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			newItem.transform.eulerAngles = Vector3.zero;
			newItem.SetActive (false);
			
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				SoundCommon.PlayDiamond ();
				endPos = new Vector3(680,-440,0);
				RewardMove1.Show(newItem, endPos ,0.8f,delay + 1,1);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask( delegate() {
					Pao.GetRolePao().showGainZuanShiFx();
				}), 3.8f);
			} else {
				RewardMove1.Show(newItem, endPos ,0.8f,delay + 1,1);
				
			}
			
			Destroy(newItem);
			
		}
		/// <summary>
		/// Follows the same pattern as ShellDropsVector with a different prefab and default target,
		/// and it queues no follow-up effect.
		/// </summary>
		public static void JiangQuanDropsVector(Vector3 startPos,float delay = 0,Vector3 endPos = default(Vector3))
		{
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_JiangQuan);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = startPos ;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			newItem.transform.eulerAngles = Vector3.zero;
			newItem.SetActive (false);
			
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				SoundCommon.PlayDiamond ();
				endPos = new Vector3(472,-470,0);
				RewardMove1.Show(newItem, endPos ,0.8f,delay + 1,1);
			} else {
				RewardMove1.Show(newItem, endPos ,0.8f,delay + 1,1);
				
			}
			
			Destroy(newItem);
			
		}		
		/// <summary>
		/// ZhaoHuan, ZhaDan, SuoDing and BingDong drops share one body and differ only in prefab
		/// key. The default target gives RewardMoveJump the UpdateUserItem callback and queues
		/// showGainSkillFx at 2.5. A custom target gets neither the callback nor the effect.
		/// </summary>
		public static void ZhaoHuanDrops(Vector3 startPos, Vector3 endPos = default(Vector3))
		{
			
			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Skill_ZhaoHuan);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) - new Vector3(960,540);
			newItem.transform.localEulerAngles = Vector3.zero;
			newItem.transform.localScale = Vector3.one;
			
			newItem.SetActive (false);
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(460,-450,0);
				
				RewardMoveJump.Show(newItem, endPos,UpdateUserItem, 20);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask( delegate() {
					Pao.GetRolePao().showGainSkillFx();
				}), 2.5f);
			} else {
				RewardMoveJump.Show(newItem, endPos, null, 20);
				
			}			

			
			Destroy(newItem);
			
		}
		/// <summary>
		/// 炸弹
		/// </summary>
		/// <param name="startPos">Start position.</param>
		/// <param name="endPos">End position.</param>
		public static void ZhaDanDrops(Vector3 startPos, Vector3 endPos = default(Vector3))
		{
			
			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Skill_ZhaDan);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) - new Vector3(960,540);
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			newItem.SetActive (false);
			
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(460,-450,0);
				
				RewardMoveJump.Show(newItem, endPos,UpdateUserItem, 20);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask( delegate() {
					Pao.GetRolePao().showGainSkillFx();
				}), 2.5f);
			} else {
				RewardMoveJump.Show(newItem, endPos, null, 20);
				
			}
				
			
			Destroy(newItem);
			
		}	
		public static void SuoDingDrops(Vector3 startPos, Vector3 endPos = default(Vector3))
		{
			
			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Skill_SuoDing);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) - new Vector3(960,540);
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			newItem.SetActive (false);
			
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(460,-450,0);
				
				RewardMoveJump.Show(newItem, endPos, UpdateUserItem, 20);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask( delegate() {
					Pao.GetRolePao().showGainSkillFx();
				}), 2.5f);
			} else {
				RewardMoveJump.Show(newItem, endPos, null, 20);
				
			}	

			
			Destroy(newItem);
			
		}	
		public static void BingDongDrops(Vector3 startPos, Vector3 endPos = default(Vector3))
		{
			
			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Skill_BingDong);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) - new Vector3(960,540);
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			newItem.SetActive (false);
			
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(460,-450,0);
				
				RewardMoveJump.Show(newItem, endPos, UpdateUserItem, 20);
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask( delegate() {
					Pao.GetRolePao().showGainSkillFx();
				}), 2.5f);
			} else {
				RewardMoveJump.Show(newItem, endPos, null, 20  );
				
			}

			
			Destroy(newItem);
			
		}	
		/// <summary>
		/// Plays no sound and takes no start point: the copy starts at the resolution root's origin
		/// and flies to a fixed point with no callback.
		/// </summary>
		public static void KuangBaoDrops( )
		{
			Vector3 endPos;

			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_KaiQi_KuangBao);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = Vector3.zero;
			newItem.transform.localEulerAngles = Vector3.zero;
			newItem.transform.localScale = Vector3.one;
			
			newItem.SetActive (false);		
			endPos = new Vector3(886,-150,0);
			RewardMove.Show(newItem, endPos,1,2,null,false,1,1,1);

			Destroy(newItem);
			
		}
		/// <summary>
		/// The caller's callback goes straight to RewardMove, which may receive null. The target is
		/// fixed, and the final argument is 100 where the other RewardMove calls pass 1 or -999.
		/// </summary>
		public static void DuanZaoDrops( EventDelegate.Callback callback)
		{
			Vector3 endPos;
			endPos = new Vector3(40,-456,0);
			
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_KaiQi_DuanZao);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = Vector3.zero;
			newItem.transform.localEulerAngles = Vector3.zero;
			newItem.transform.localScale = Vector3.one;
			
			newItem.SetActive (false);		

			
			RewardMove.Show(newItem, endPos,1,2,callback,false,1,1,100);
			
			Destroy(newItem);
			
		}
       
	    /// <summary>
	    /// Plays the collect sound, then requests both user info and bag items.
	    /// </summary>
	    public static void UpdateAll(){
			SoundCommon.PlayDiamondIn ();
		    PackSender.GetUserInfo(true);
			PackSender.Send_CMD_GET_BAGITEM_REQ ();
		}  
       	/// <summary>
       	/// Refreshes bag items only; the skill drops use it as their completion callback.
       	/// </summary>
       	public static void UpdateUserItem(){
			SoundCommon.PlayDiamondIn ();

			PackSender.Send_CMD_GET_BAGITEM_REQ ();
		}  
		/// <summary>
		/// Refreshes user info only; PearlDrops uses it for its default target.
		/// </summary>
		public static void UpdateUserInfo(){
			SoundCommon.PlayDiamondIn ();
			
		    PackSender.GetUserInfo(true);
		}  

		public static void afterDiamond(){
			UpdateUserInfo();
		}

		/// <summary>
		/// Refreshes bag items before calling GameTipsPanel.Show2ifHave.
		/// </summary>
		public static void afterSuoDing(){
			UpdateUserItem();
			GameTipsPanel.Show2ifHave();
		}

		/// <summary>
		/// Matches ThingDrops, but it also writes the count label, so count 3 shows "X3". It uses a
		/// travel time of 2 and a random delay.
		/// </summary>
		public static void jiangQuanDrops(int itemId,Vector3 startPos, Vector3 endPos = default(Vector3), EventDelegate.Callback callback= null,int count = 0)
		{
			SoundCommon.PlayDiamond ();
			
			Object obj = ResManager.getOne().Load(ResKey.Buyu_Drops_Thing);
			var item = (GameObject)obj;
			GameObject newItem = Instantiate(item) as GameObject;
			
			newItem.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
			newItem.transform.localPosition = new Vector3(startPos.x,startPos.y,0) ;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localEulerAngles = Vector3.zero;
			
			int imgID = -1; 
			if (Items.itemDict.ContainsKey (itemId)) {
				imgID = Items.getItemById(itemId).ImgID;
			}
			if (imgID == 1) {
				newItem.GetComponent<DropThing>().thing.width = 60;
				newItem.GetComponent<DropThing>().thing.height = 60;		
			}
			newItem.GetComponent<DropThing>().thing.spriteName = imgID + "";
			newItem.SetActive (false);
			newItem.GetComponent<DropThing>().count.GetComponent<UILabel>().text = "X" + count;
			// The integer overload of Random.Range excludes its upper bound, so it returns 0 or 1
			// and delayT is 1 or 2.
			int delayT = 1 + UnityEngine.Random.Range (0, 2);
			
			float timeC = 2;
			if (endPos.x == 0 && endPos.y == 0 &&  endPos.z == 0 ) {
				endPos = new Vector3(472,-470,0);
				if (callback != null) {
					RewardMove.Show(newItem, endPos,timeC,delayT,callback,false,1,0.5f,1);
				} else {
					RewardMove1.Show(newItem, endPos,timeC,delayT,-999);
				}
			} else if (callback != null){
				RewardMove.Show(newItem, endPos,timeC,delayT,callback,false,1,0.5f,1);
			}else {
				RewardMove1.Show(newItem, endPos,timeC,delayT,-999);
			}
			Destroy(newItem);
		}

	}
}
