/*
 * Panel offering the next permanent cannon to unlock. Every tenth frame, Update finds the cannon
 * after the highest one owned forever. When that ID changes, it updates the sprite, the cost label
 * and either the unlock reward or a shell progress bar. Toggling shows the unlock button, moves
 * the arrow and starts a three-second auto-close. Clicking the unlock button opens UnlockPaoPanel
 * and closes the detail.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.Model;
using Demo.Common.Model;
/// <summary>
/// 下一级炮台解锁
/// </summary>
public class NextLevelPanel : MonoBehaviour {
	
	public UISprite spritePao;
	public GameObject Suo;
	public GameObject buttonJieSuo;
	public GameObject buttonBg;
	public GameObject buttonToggle;
	public GameObject spriteToggle;
	
	private int lastNextUnlockId;
	private int frame;
	private CannonBaseConfig nextUnlockCannon;
	private bool isOpen=false;
	
	public static NextLevelPanel GetOne(){
		GameObject panel = GOManager.getOne ().Get ("NextLevel");
		if (panel != null)
			return panel.GetComponent<NextLevelPanel> ();
		return null;
		
	}
	
	/// <summary>
	/// 初始化操作.
	/// </summary>
	void Start () {
		UIEventListener.Get (buttonBg).onClick = OnToggle;
		UIEventListener.Get (buttonToggle).onClick = OnToggle;
		UIEventListener.Get (buttonJieSuo).onClick = OnJieSuoPanel;
	}
	
	/// <summary>
	/// Update this instance.
	/// 加减10帧更新一次.不知道为什么每一次Update都会掉帧.
	/// </summary>
	void Update () {
		
		if (frame++ % 10 == 0) {
			int nextUnlockId =Cannons.getCannonById(UserCannons.getMaxLevelForeverCannonId()).NextLevelID;
			// lastNextUnlockId starts at 0, so the first pass refreshes the display for any
			// non-zero next ID.
			if(lastNextUnlockId!=nextUnlockId){
				//服务器存储的值有变化
				lastNextUnlockId=nextUnlockId;		
				if (User.Role != null){
					//如果角色存在
					nextUnlockCannon=Cannons.getCannonById(nextUnlockId);
					GameObjectData.Get(buttonJieSuo).SetValue(nextUnlockId);
					
					// An ID of 0 means no next cannon was found, so the panel is deactivated;
					// Update stops running while it is inactive.
					if(nextUnlockId==0){
						//某些原因.获取不到下一级炮台时隐藏按钮.防止报错
						gameObject.SetActive(false);					
					}				
					spritePao.spriteName="base_"+nextUnlockId;
					
					//设定见解锁时花费的数目
					buttonJieSuo.transform.Find("LabelNextPaoName").GetComponent<UILabel>().text="[u]消耗"+nextUnlockCannon.NoLimitWorth+"钻石解锁["+nextUnlockCannon.name+"][/u]";
					
					if(UserInfo.Role.shell>= nextUnlockCannon.NoLimitWorth){
						//显示解锁赠送的数目
						buttonJieSuo.transform.Find("JinDuTiao").gameObject.SetActive(false);
						buttonJieSuo.transform.Find("JieSuoZeng").gameObject.SetActive(true);
						buttonJieSuo.transform.Find("JieSuoZeng").GetComponent<UILabel>().text=nextUnlockCannon.NoLimitReward.ToString();
                    }else{
                        buttonJieSuo.transform.Find("JinDuTiao").gameObject.SetActive(true);
						buttonJieSuo.transform.Find("JieSuoZeng").gameObject.SetActive(false);
						//显示进度条			
						buttonJieSuo.transform.Find("JinDuTiao").GetComponent<Widget_JinDuTiao>().curr=Mathf.Min((float)UserInfo.Role.shell,(float)nextUnlockCannon.NoLimitWorth);
						buttonJieSuo.transform.Find("JinDuTiao").GetComponent<Widget_JinDuTiao>().total=nextUnlockCannon.NoLimitWorth;
					}
				}					
			}		
		}
		
	}
	
	private void OnJieSuoPanel(GameObject go){		
		//打开解锁面板
		UnlockPaoPanel.Show ();	
		CloseDetail ();
	}
	
	public void OnToggle(GameObject go){
		isOpen = !isOpen;	
		buttonJieSuo.SetActive(isOpen);
		
		spriteToggle.transform.Rotate(new Vector3 (0,180,0));
		if(isOpen){
			// Each opening starts its own three-second close timer, and none of these timers are
			// stopped.
			StartCoroutine(autoCloseDetail());
			buttonToggle.transform.localPosition=new Vector3(500,0,0);
		}else{
			buttonToggle.transform.localPosition=new Vector3(785,0,0);
		}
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
		// Starts another timer without stopping the ones already running.
		StartCoroutine(autoCloseDetail());
	}
	
	public void OpenDetail(){
		if (!isOpen) {
			OnToggle(null);
		}
	}
	
	public void CloseDetail(){
		if (isOpen) {
			OnToggle(null);
		}
	}	
}
