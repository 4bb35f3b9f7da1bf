/*
 * Side panel that shows the current cannon and a collapsible list of owned cannons that have not
 * expired. Clicking the background or the toggle button flips isOpen. Opening rebuilds the list
 * from UserCannons, slides the toggle left by 110 per owned cannon and starts a three-second
 * coroutine that closes the panel again. Clicking a listed cannon closes the panel and sends a
 * change-cannon request carrying the ID stored on that item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.Network;
using Demo.Buyu.Model;
using Demo.Common.Model;

/// <summary>
/// 当前炮台等级
/// </summary>
public class CurrentLevelPanel : MonoBehaviour {

	public UISprite spritePao;

	public GameObject panelPaoList; //现有炮台列表.
	public GameObject buttonBg;
	public GameObject buttonToggle;
	public GameObject spriteToggle;
    public UISprite paoListBg;
	private bool isOpen = false;

    public List<int> userPaoList=new List<int>();
	
	/// <summary>
	/// 初始化操作.
	/// </summary>
	void Start () {
		UIEventListener.Get (buttonBg).onClick = OnToggle;
		UIEventListener.Get (buttonToggle).onClick = OnToggle;
	}
	
	/// <summary>
	/// 获取当前炮台面板实例.
	/// </summary>
	/// <returns>The one.</returns>
	public static CurrentLevelPanel GetOne(){
		// Looks the panel up by the name "CurrentLevel" and returns null when no such object
		// exists.
		GameObject panel = GOManager.getOne ().Get ("CurrentLevel");
		if (panel == null)
			return null;
		return panel.GetComponent<CurrentLevelPanel> ();
	}

    public void OnChangeCannon()
    {
        DebugLog.Info("============  OnChangeCannon  ================");

        if (User.Role != null)
		{
            // Sprite names are "base_" plus the cannon ID, so cannon 3 uses "base_3".
            spritePao.spriteName = "base_" + User.Role.CurrCannonId;
        }
    }

	public void OnToggle(GameObject go){
		isOpen = !isOpen;
		
		panelPaoList.SetActive (isOpen);

		// Every call rotates the arrow 180 degrees about Y, so the arrow only matches isOpen while
		// every open and close goes through this method.
		spriteToggle.transform.Rotate(new Vector3 (0,180,0));
		if(isOpen){
			StartCoroutine(autoCloseDetail());
			int paoCount=UserCannons.GetUserOwnPao().Count;
			// With 3 owned cannons the toggle moves to x = 785 - 3*110 = 455, and the list
			// background becomes 3*110+30 = 360 wide.
			buttonToggle.transform.localPosition=new Vector3(785-paoCount*110,0,0);

            paoListBg.width = paoCount * 110+30;

            ShowPaoList();
		}else{
			buttonToggle.transform.localPosition=new Vector3(785,0,0);
        }
        
    }
	
	private IEnumerator autoCloseDetail(){
		yield return new WaitForSeconds(3f);
		//自动关闭
		isOpen = true;
		OnToggle(null);
	}


	/// <summary>
	/// Shows the pao list
	/// 刷新炮列表.
	/// </summary>
	void ShowPaoList(){
        int index = 0;
        List<UserCannon> userPaoList = UserCannons.GetUserOwnPao();
        foreach (Transform child in panelPaoList.transform)
        {
            // The child named "bg" is kept. Every other child from the previous build is destroyed
            // before the list is rebuilt.
            if (child.gameObject.name.Equals("bg"))
            {
                continue;
            }
            Destroy(child.gameObject);
       
        }
      

        foreach (UserCannon paoInfo in userPaoList) {
			// Remaining time is the expiry stamp minus the current stamp. Cannons at zero or below
			// are skipped, and because index only advances for shown cannons, a skipped cannon
			// leaves no gap.
			long timeLimit = paoInfo.limitTime - TimeUtil.GetTimeStamp ();

            DebugLog.Info("当前时间戳 "+ TimeUtil.GetTimeStamp());
            DebugLog.Info("剩余时间  " + paoInfo.limitTime);
            if (timeLimit<=0)
				continue;

			GameObject paoModel =  Resources.Load("Buyu/WidgetPrefab/spritePao") as  GameObject;
			GameObject pao_go= Instantiate(paoModel) as GameObject;
			pao_go.transform.parent=panelPaoList.transform;
			pao_go.transform.Find("Label").GetComponent<UILabel>().text=TimeUtil.limitTimeString(timeLimit);
			pao_go.transform.localEulerAngles=Vector3.zero;
			pao_go.transform.localScale=Vector3.one;
			// Items are placed right to left: x = 730, 620, 510, and so on.
			pao_go.transform.localPosition=new Vector3(730-index*110,0,0);
			
			pao_go.GetComponent<UISprite>().spriteName="base_"+paoInfo.cannonID;
			
			UIEventListener.Get(pao_go).onClick=paoClick;
			// Stores the cannon ID on the item so that paoClick can read it back.
			GameObjectData.Get(pao_go).SetValue(paoInfo.cannonID);
			
			index++;
		}
	
	}

	private void paoClick(GameObject go){
        // Closes the list before sending the request. Items only exist while the list is open, so
        // this toggle closes it.
        OnToggle(null);
    
        int cannonId = (int)GameObjectData.Get (go).GetValue ();
		DebugLog.Info("========paoClick ANNON_REQUEST==Send_CHANGE_CANNON_REQUEST ");
		//发送命令,修改炮台
		RequestSender.Send_CHANGE_CANNON_REQUEST (cannonId);

	}

}
