/*
 * Drives the tabbed reward lobby panel, with one tab per YYLobbyType. Static setters store server
 * data. SetYYConfig sorts reward configs by activityType into a new-player reward string and three
 * dictionaries keyed by requirNum. SetYYUserInfo stores progress and redraws the open panel on its
 * last tab. Show creates the single instance on first use and calls ShowContent, which highlights
 * the left button and shows one of two content areas. It either fills the three new-player slots
 * or rebuilds the reward rows through setListData, judging each row by the player's progress and
 * claims.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

public enum YYLobbyType{
	newPlayer,//新手礼包
	login,//累计登陆
	paobei,//最高炮倍
	yyLevel//渝游等级
}

public class Window_YYLobbyPanel : MonoBehaviour {
	
	public static GameObject instance = null;
	public YYLobbyType showType;
	public GameObject closeBtn;
	public GameObject LeftScroll;//左侧BTN  组
	public GameObject contentType1;//新人礼包
	public GameObject contentType2;//content 2 3 4
	public GameObject[] newBtn;
	/// <summary>
	/// The index order must match the types set in ShowContent and read back by OnExchangeBtn.
	/// </summary>
	public GameObject[] leftBtns;//0新手 1累计登陆 2炮倍 3渝游等级
	public GameObject[] newIcons;
	public GameObject[] newIconNames;
	public GameObject rewardItem;
	public GameObject downLoad;//下載BTN
	
	//=============data============
	private static List<YYRewardConfig> yyconfig = null;
	private static YYUserInfo yyUserInfo = new YYUserInfo();
	/// <summary>
	/// Remembers the last tab so that SetYYUserInfo can redraw the same one.
	/// </summary>
	private static YYLobbyType lastType = YYLobbyType.newPlayer;
	private static string newPlayer=string.Empty;//新手奖励
	//私有变量
	private int currentOpenItemId = 0;
	private static Dictionary<int,string> loginList=new Dictionary<int, string>();//累计登陆
	private static Dictionary<int,string> paopeiList=new Dictionary<int, string>();//炮倍
	private static Dictionary<int,string> yyLevelList=new Dictionary<int, string>();//渝游等级

	private List<GameObject> cloneGameObject = new List<GameObject>();

	void Start(){
		UIEventListener.Get(leftBtns[0]).onClick=OnExchangeBtn;
		UIEventListener.Get(leftBtns[1]).onClick=OnExchangeBtn;
		UIEventListener.Get(leftBtns[2]).onClick=OnExchangeBtn;
		UIEventListener.Get(leftBtns[3]).onClick=OnExchangeBtn;
		UIEventListener.Get(newBtn[0]).onClick=OnCommitNewBtn;
		UIEventListener.Get(closeBtn).onClick=OnClose;
		UIEventListener.Get(downLoad).onClick=OnDownLoad;
	}

	//打开
	public static void Show(YYLobbyType type=YYLobbyType.newPlayer){
		lastType=type;
		if(instance==null){
			GameObject prefab=ResManager.getOne().Load(ResKey.Common_Window_YYLobbyPanel,string.Empty) as GameObject;
			instance=Instantiate(prefab) as GameObject;
			instance.transform.parent=GOManager.getOne().Get("UI Root/Resolution",string.Empty,true).transform;
			instance.transform.localPosition=Vector3.zero;
			instance.transform.localScale=Vector3.one;
			instance.transform.localEulerAngles=Vector3.zero;
			instance.GetComponent<UIPanel>().depth=PanelDepth.getDepth();
			// The left list and the reward list are separate panels, so each gets its own depth
			// and sorting order.
			instance.GetComponent<Window_YYLobbyPanel>().LeftScroll.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<Window_YYLobbyPanel>().contentType2.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder=400;
			instance.GetComponent<Window_YYLobbyPanel>().LeftScroll.GetComponent<UIPanel>().sortingOrder = 400;
			instance.GetComponent<Window_YYLobbyPanel>().contentType2.GetComponent<UIPanel>().sortingOrder = 400;
		}
		GetOne().ShowContent(type);
	}
	public static Window_YYLobbyPanel GetOne(){
		if(instance==null){
			return null;
		}
		return instance.GetComponent<Window_YYLobbyPanel>();
	}

	//提供参数
	public static void SetYYUserInfo(YYUserInfo data){
		yyUserInfo = data;
		
		if(instance!=null){//已经打开了，刷新ui
			Show(lastType);
		}
	}

	//提供配置
	public static void SetYYConfig(List<YYRewardConfig> yyData){
		yyconfig=yyData;//welcome bonus  sign bonus   embedded bonus difficulty level
		// Type 1 keeps only the last reward string. Types 2 to 4 add or replace entries by
		// requirNum and never remove any, so keys from earlier calls stay. Other types are
		// ignored.
		foreach(YYRewardConfig data in yyconfig){
			switch(data.activityType){
			case 1:newPlayer=data.rewardList;break;
			case 2:loginList[data.requirNum]=data.rewardList;break;//累计登陆天数
			case 3:paopeiList[data.requirNum]=data.rewardList;break;//炮倍数量
			case 4:yyLevelList[data.requirNum]=data.rewardList;break;//渝游等级
			}
		}
	}

	void ShowContent(YYLobbyType t){
		// Each left button carries its tab type, which currentItemBtn and OnExchangeBtn read back.
		GameObjectData.Get(leftBtns[0]).SetValue(YYLobbyType.newPlayer);
		GameObjectData.Get(leftBtns[1]).SetValue(YYLobbyType.login);
		GameObjectData.Get(leftBtns[2]).SetValue(YYLobbyType.paobei);
		GameObjectData.Get(leftBtns[3]).SetValue(YYLobbyType.yyLevel);
		currentItemBtn(t);
		contentType1.SetActive(false);
		contentType2.SetActive(false);
		newBtn[0].SetActive(false);
		newBtn[1].SetActive(false);
		switch (t) {
		case YYLobbyType.newPlayer:
			contentType1.SetActive(true);
			// The reward string must yield at least three items, since the three slots are filled
			// by index.
			List<CommonItemNum> itemList=ArrayUtil.GetItemList(newPlayer);
			newIcons[0].GetComponent<UISprite>().spriteName=Items.getItemById(itemList[0].itemId).ImgID.ToString();
			newIcons[1].GetComponent<UISprite>().spriteName=Items.getItemById(itemList[1].itemId).ImgID.ToString();
			newIcons[2].GetComponent<UISprite>().spriteName=Items.getItemById(itemList[2].itemId).ImgID.ToString();
			newIconNames[0].GetComponent<UILabel>().text="[FCFFE0FF]"+Items.getItemById(itemList[0].itemId).Name+"[-]  [F5FF59FF]x"+itemList[0].itemNum+"[-]";
			newIconNames[1].GetComponent<UILabel>().text="[FCFFE0FF]"+Items.getItemById(itemList[1].itemId).Name+"[-]  [F5FF59FF]x"+itemList[1].itemNum+"[-]";
			newIconNames[2].GetComponent<UILabel>().text="[FCFFE0FF]"+Items.getItemById(itemList[2].itemId).Name+"[-]  [F5FF59FF]x"+itemList[2].itemNum+"[-]";
			// newBtn[0] is the claim button while the reward is unclaimed; newBtn[1] shows after
			// it has been claimed.
			if(!yyUserInfo.newPlayerRewardGet){
				newBtn[0].SetActive(true);
			}else{
				newBtn[1].SetActive(true);
			}
			break;
		case YYLobbyType.login:
			contentType2.SetActive(true);
			// Login days pass an empty claimed list, because login claims are tracked by
			// leijiLoginRewardGet instead.
			setListData(loginList,0,string.Empty);
			break;
		case YYLobbyType.paobei:
			contentType2.SetActive(true);
			setListData(paopeiList,1,yyUserInfo.multipleRewardGet);
			break;
		case YYLobbyType.yyLevel:
			contentType2.SetActive(true);
			setListData(yyLevelList,2,yyUserInfo.yyLevelRewardGet);
			break;
		default:break;
		}
	}
	//已领取的id
	private void setListData(Dictionary<int,string> data,int whichType,string get){
		// get holds claimed keys joined by '|'. For example, "10|50" splits into "10" and "50",
		// which are matched against each key as text.
		string[] getList = get.Split('|');
		for(int i=0;i<cloneGameObject.Count;i++){
			Destroy(cloneGameObject[i]);
		}
		cloneGameObject.Clear();
		//keyId 每个id给value
		foreach(KeyValuePair<int,string> item in data){
			GameObject cloneObj = Instantiate(rewardItem) as GameObject;
			cloneObj.transform.parent = rewardItem.transform.parent;
			cloneObj.transform.localScale = Vector3.one;
			cloneObj.transform.localEulerAngles = Vector3.zero;
			cloneObj.SetActive(true);
			this.cloneGameObject.Add(cloneObj);
			cloneObj.GetComponent<Window_YYItemPanel>().showType(whichType);
			switch(whichType){
			case 0://登陆天数  yyUserInfo.leijiLoginDays：总登陆天数  yyUserInfo.leijiLoginRewardGet：已领取的id
				// Example with 5 login days and leijiLoginRewardGet 2: key 7 gets showBtn(0), key
				// 2 gets showBtn(2) and key 3 gets showBtn(1). Claims work as a threshold, so
				// every key up to that value counts as claimed.
				if(item.Key>yyUserInfo.leijiLoginDays){
					cloneObj.GetComponent<Window_YYItemPanel>().showBtn(0);
				}else if(item.Key<=yyUserInfo.leijiLoginDays){
					if(item.Key<=yyUserInfo.leijiLoginRewardGet){
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(2);
					}else{
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(1);
					}
				}
				break;
			case 1:
				// The multiple and level tabs compare each key against a current value and look it
				// up in the claimed list. For example, with max multiple 100 and claimed "50", key
				// 50 gets showBtn(2), key 100 gets showBtn(1) and key 200 gets showBtn(0).
				if(item.Key>UserInfo.MyCurrentMaxPaoBeishu){
					cloneObj.GetComponent<Window_YYItemPanel>().showBtn(0);
				}else if(item.Key <= UserInfo.MyCurrentMaxPaoBeishu){
					if(System.Array.IndexOf(getList, item.Key.ToString()) != -1){
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(2);
					}else{
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(1);
					}
				}
				break;
			case 2:
				if(item.Key>yyUserInfo.yyLevel){
					cloneObj.GetComponent<Window_YYItemPanel>().showBtn(0);
				}else if(item.Key <= yyUserInfo.yyLevel){
					if(System.Array.IndexOf(getList, item.Key.ToString()) != -1){
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(2);
					}else{
						cloneObj.GetComponent<Window_YYItemPanel>().showBtn(1);
					}
				}
				break;
			default:break;
			}
			cloneObj.GetComponent<Window_YYItemPanel>().showData(item.Value);
			cloneObj.GetComponent<Window_YYItemPanel>().setDetailNum(item.Key);
		}
		
		// The template is hidden after cloning so that only the filled rows show. The grid is then
		// repositioned, and the spring panel scrolls the list back to its fixed starting offset.
		this.rewardItem.SetActive(false);
		this.rewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		this.contentType2.GetComponent<SpringPanel>().target = new Vector3(0, -93, 0);
		this.contentType2.GetComponent<SpringPanel>().enabled = true;
	}

	private void currentItemBtn(YYLobbyType itemId){
		foreach(GameObject btnType in leftBtns){
			// Casts the stored value back to the tab type, so the "current" child is shown only on
			// the matching button.
			if((YYLobbyType)GameObjectData.Get(btnType).GetValue()==itemId){
				btnType.transform.Find("current").gameObject.SetActive(true);
			}else{
				btnType.transform.Find("current").gameObject.SetActive(false);
			}
		}
	}

	//关闭
	void OnClose(GameObject go){
		// Clearing the static field lets the next Show build a new panel.
		instance=null;
		Destroy (this.gameObject);
	}
	//下载
	void OnDownLoad(GameObject go){
		// Opens a fixed web page for the download button.
		Application.OpenURL("http://wan.yy.com/yygame.html");
	}
	//左侧BTN
	void OnExchangeBtn(GameObject go){
		// Switching tabs goes through Show, so lastType is updated too.
		Show((YYLobbyType)GameObjectData.Get(go).GetValue());
	}
	//领取新手礼包请求
	void OnCommitNewBtn(GameObject go){
		// Only sends the claim request; the panel itself is not changed here.
		PackSender.Send_CMD_YY_NEWPLAYER_REWARD_REQ();
	}
}
