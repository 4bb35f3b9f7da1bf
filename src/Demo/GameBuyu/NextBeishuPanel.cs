/*
 * Panel that steers the player toward the next cannon multiplier. Every tenth frame, Update looks
 * up the next multiplier and its shell cost, then shows either the unlock reward with glow effects
 * or a progress bar toward that cost. The panel destroys itself once the player's max multiplier
 * reaches the last configured one. Clicking the background slides the unlock button out or back in
 * with iTween, and an opened panel closes itself after three seconds. Clicking the unlock button
 * buys directly when the player has enough shells; otherwise it shows a newbie notice or opens the
 * unlock panel.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using System.Collections.Generic;
using System;
namespace Demo.GameBuyu {
	/// <summary>
	/// 下一个倍率炮台的获取信息
	/// </summary>
	public class NextBeishuPanel : MonoBehaviour {
		
		public UISprite spritePao;
		public GameObject buttonJieSuo;
		public GameObject buttonBg;
		public UILabel labelNextBeishu;
        public GameObject needHide;
		
        public GameObject spriteGuang;
		public GameObject Texiao;
        //文字好进度条
        public UILabel zengsongNum;
        public Widget_JinDuTiao widgetZuanshi;
		public GameObject ForgePaoButton;
		private int maxBeishu;
		
		private int mFrame;
		private long lastRoleShell;
		private int lastNextBeishu;
		private bool isOpen=false;
		
		
		public static NextBeishuPanel GetOne(){
			GameObject panel = GOManager.getOne ().Get ("NextBeishu");
			if (panel != null)
				return panel.GetComponent<NextBeishuPanel> ();
			return null;
		}
		
		/// <summary>
		/// 初始化操作.
		/// </summary>
		void Start () {
		   	// The top multiplier is taken from the last entry of paoBeishuList, so the list must
		   	// be non-empty and in ascending order before Start runs.
		   	maxBeishu = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count-1].Multiple;
	
			UIEventListener.Get (buttonBg).onClick = OnToggle;
			UIEventListener.Get (buttonJieSuo).onClick = OnJieSuoPanel;
		}
		
		/// <summary>
		/// 加减10帧更新一次.不知道为什么每一次Update都会掉帧.
		/// </summary>
		void Update () {		
			mFrame++;
			// The check runs only on every tenth frame, and only while a role exists.
			if (mFrame % 10 == 0 && User.Role != null) {
				//是否达到最大倍率.达到后即隐藏之
				if (UserInfo.MyCurrentMaxPaoBeishu>=maxBeishu){
					// Destroy takes effect at the end of the frame, so the rest of this pass still
					// runs.
					Destroy(gameObject);
				}
				int newNextBeishu=UserCannonBeishu.GetInfoByBeishu( UserInfo.MyCurrentMaxPaoBeishu).Next;
				// The labels and bars are refreshed only when the shells or the next multiplier
				// differ from the cached values.
				if(lastRoleShell !=UserInfo.Role.shell || lastNextBeishu!=newNextBeishu){
					labelNextBeishu.text=newNextBeishu+"";
					long NeedShell=0;
					//属性值发生变化时才更新属性值.
					try{
						// The cost is the second colon-separated field of NeedCaiLiao; for
						// example, "x:500" gives 500. A missing field or non-numeric text throws,
						// and this pass then ends without touching the display.
						NeedShell= int.Parse(UserCannonBeishu.GetInfoByBeishu(newNextBeishu).NeedCaiLiao.Split(new char[]{':'})[1]);
					}catch(Exception){
						return;
					}
					
					long reward= UserCannonBeishu.GetInfoByBeishu(newNextBeishu).RewardGold;
					// Having at least the needed shells shows the reward amount and the glow
					// effects. Otherwise the progress bar shows current shells against the cost,
					// both cast to int.
					if(UserInfo.Role.shell>=NeedShell){
						//显示解锁赠送的数目
						zengsongNum.gameObject.SetActive(true);
						widgetZuanshi.gameObject.SetActive(false);
						zengsongNum.text=reward.ToString();
						spriteGuang.SetActive(true);
						Texiao.SetActive(true);   
	
					}else{//显示进度条
						zengsongNum.gameObject.SetActive(false);
						widgetZuanshi.gameObject.SetActive(true);
						widgetZuanshi.SetCurr((int)UserInfo.Role.shell);
                          widgetZuanshi.SetTotal((int)NeedShell);
						spriteGuang.SetActive(false);
						Texiao.SetActive(false);

					}
					
				}
				
			}

		}
		
		public void OnJieSuoPanel(GameObject go){
			int newNextBeishu=UserCannonBeishu.GetInfoByBeishu( UserInfo.MyCurrentMaxPaoBeishu).Next;
			long NeedShell = int.Parse(UserCannonBeishu.GetInfoByBeishu(newNextBeishu).NeedCaiLiao.Split(new char[]{':'})[1]);
			if(UserInfo.Role.shell>=NeedShell){
				//如果条件满足则【解锁倍率】
				PackSender.Send_CMD_BUY_CANNONMULTIPLE_REQ();
			}else if (NewbieGuide.GetNewbieState()){
                MessageToast.Show("请先进行完新手引导~");
			}else{
                //打开解锁面板
                DebugLog.Info("打开面板");
				UnlockPaoBeishuPanel.Show();			
			}
			
			// Closes the detail after each of the three outcomes.
			CloseDetail ();
		}
		
		
		/// <summary>
		/// Returns the next multiplier's shell cost, or 0 if parsing fails. It also rewrites the
		/// next-multiplier label on every call.
		/// </summary>
		private long GetNextPrice(){
			int newNextBeishu=UserCannonBeishu.GetInfoByBeishu(UserInfo.MyCurrentMaxPaoBeishu).Next;
			labelNextBeishu.text=newNextBeishu+"";		
			long NeedShell=0;
			//属性值发生变化时才更新属性值.
			try{
				NeedShell= int.Parse(UserCannonBeishu.GetInfoByBeishu(newNextBeishu).NeedCaiLiao.Split(new char[]{':'})[1]);
			}catch(Exception){
				return 0;
			}
			return NeedShell;
			
		}
		private IEnumerator toggle() {
			yield return new WaitForSeconds(0.2f);  
			OnToggle(null);
		} 


        public void OnToggle(GameObject go)
		{
			//判断是否满足条件自动弹开
            if (UserInfo.Role.shell >= GetNextPrice()&&GetNextPrice()>0) {
				NewbieGuide.Step2();
                if (isOpen)
                {
                    if (UserInfo.MyCurrentMaxPaoBeishu < 10)
                    {
                        Demo.Buyu.View.GameTipsPanel.Show(5, 3f, true);
                    }
                    return;
                }
            }
			
			isOpen = !isOpen;
			DebugLog.Info(" isOpen  "+isOpen);
			if (isOpen) {			
						
				//自动关闭
				lateCloseDetail();//菜单展开之后隔几秒自动关闭
				needHide.SetActive(true);
				Hashtable args = new Hashtable ();
				// The button slides to local x = -320 when opening and to -30 when closing, over
				// 0.3 seconds.
				args.Add ("x",-320);//展开离左边的距离
				args.Add ("isLocal", true);
				args.Add ("time", 0.3f);
				iTween.MoveTo(buttonJieSuo, args);
				
			} else {
				//菜单收缩

				Hashtable args = new Hashtable ();
				args.Add ("x",-30);//收缩离左边的距离
				args.Add ("isLocal", true);
				args.Add ("time", 0.3f);
				// When the slide-in finishes, iTween calls onhide by name on this GameObject,
				// which hides needHide.
				args.Add ("oncompletetarget", this.gameObject);
				args.Add ("oncomplete", "onhide");
				iTween.MoveTo(buttonJieSuo, args);
			}
		}

        /// <summary>
        /// 收缩完成后隐藏
        /// </summary>
        private void onhide()
        {
            needHide.SetActive(false);
        }
		private IEnumerator autoCloseDetail(){
			yield return new WaitForSeconds(3f);
			//自动关闭
			CloseDetail();
		}
		
		/// <summary>
		/// 开始自动关盖
		/// </summary>
		public void lateCloseDetail(){
			// Stopping the coroutine by name before starting it again resets the three-second
			// timer instead of stacking timers. This only works because StartCoroutine is also
			// called with the string form.
			StopCoroutine("autoCloseDetail");
			StartCoroutine("autoCloseDetail");
		}
		
		public void OpenDetail(){
			if (!isOpen) {
				// Opens after a 0.2 second delay. isOpen is checked before the delay, not after
				// it.
				StartCoroutine(toggle());
			}
		}
		
		public void CloseDetail(){
			if (isOpen) {
				OnToggle(null);
			}
		}	
	}
}
