/*
 * Builds a panel listing four consecutive cannon multiple tiers around the player's current
 * highest multiple, each with its unlock state, material count and gold reward. Show creates the
 * prefab and sets panel depths; Start then picks the tiers with current5 and clones the template
 * row for each. Closing sends a request for the highest usable multiple before destroying the
 * panel.
 */
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;


/// <summary>
/// 解锁更高炮倍的详细面板
/// </summary>
public class UnlockPaoBeishuPanel : MonoBehaviour
{
	
	public GameObject buttonClose; //关闭按钮
	public GameObject Grid; //ScrollView对象
	public UIScrollView scrollview;
	public GameObject itemPrototype; //模板
	
	private static GameObject instance = null;
	
	/// <summary>
	/// Filled by current5 before Start reads it.
	/// </summary>
	private CannonMultiple [] current5Info = new CannonMultiple[4];
	
	//找到最小的起点
	private void current5()
	{
   	    int myMostBeishu = UserInfo.MyCurrentMaxPaoBeishu;
		// Finds the tier equal to the current maximum and copies it plus the next three; near the
		// end of the list it copies the last four instead. Example with 10 tiers: a match at index
		// 5 gives indices 5 to 8, a match at 6 or later gives 6 to 9. With no match the array is
		// left unchanged.
		for(int i = 0;i < UserCannonBeishu.paoBeishuList.Count; i++)
		{
			if (myMostBeishu == UserCannonBeishu.paoBeishuList[i].Multiple)
			{

				// The first-tier case copies the same four entries as the general case.
				if (i==0) 
				{
					current5Info[0] = UserCannonBeishu.paoBeishuList[i];
					current5Info[1] = UserCannonBeishu.paoBeishuList[i+1];
					current5Info[2] = UserCannonBeishu.paoBeishuList[i+2];
					current5Info[3] = UserCannonBeishu.paoBeishuList[i+3];
				}
				else if ( i>(UserCannonBeishu.paoBeishuList.Count - 5))
				{
					current5Info[0] = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count -4];
					current5Info[1] = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count -3];
					current5Info[2] = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count -2];
					current5Info[3] = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count -1];
				}else
				{
					current5Info[0] = UserCannonBeishu.paoBeishuList[i];
					current5Info[1] = UserCannonBeishu.paoBeishuList[i+1];
					current5Info[2] = UserCannonBeishu.paoBeishuList[i+2];
					current5Info[3] = UserCannonBeishu.paoBeishuList[i+3];
				}
				break;
			}
		}
	}

    void Start ()
    {
        UIEventListener.Get(buttonClose).onClick = OnClose;

        foreach (Transform child in Grid.transform)
        {
            // Every child except the template is destroyed before the rows are built.
            if (child.gameObject != itemPrototype)
            {
                Destroy(child.gameObject);
            }
        }

        //倍数
        current5();

        foreach(CannonMultiple cannonMultiple in current5Info)
        {
            GameObject item = (GameObject)GameObject.Instantiate(itemPrototype);
            item.SetActive(true);

            int paoStatus = 0;

            // Tiers at or below the current maximum are unlocked (0), the tier whose Pre equals
            // the maximum is next to unlock (1), and all others are locked (2). Example: maximum
            // 100 with tiers 100, 200, 300, 400 where 200's Pre is 100 gives 0, 1, 2, 2.
            if (UserInfo.MyCurrentMaxPaoBeishu >= cannonMultiple.Multiple) 
            {
                // 已解锁
                paoStatus = 0;
            }else if (cannonMultiple.Pre == UserInfo.MyCurrentMaxPaoBeishu)
            {
                // 待解锁
                paoStatus = 1;
            }else
            {
                // 不可解锁
                paoStatus = 2;
            }

            // Takes the text after the first colon as the material count, e.g. a value x:30 gives
            // 30.
            int needCailiao = int.Parse(cannonMultiple.NeedCaiLiao.Split(':')[1]);
            item.GetComponent<PaoBeishuItem>().SetInfo(cannonMultiple.Multiple, needCailiao, cannonMultiple.RewardGold, paoStatus);


            Grid.GetComponent<UIGrid>().AddChild(item.transform);
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localPosition = Vector3.zero;
            if (paoStatus == 1) 
            {
                // The tier next to unlock is drawn 1.1 times larger.
                item.transform.localScale = Vector3.one * 1.1f; 
            }
            else
            {
                item.transform.localScale = Vector3.one;
            }
        }
        // The template is hidden only after all clones are made; each clone is activated
        // explicitly.
        itemPrototype.SetActive(false);
        Grid.GetComponent <UIGrid> ().repositionNow = true;
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    /// <param name="go">Go.</param>
    public void OnClose (GameObject go)
    {
        //这里要请求server，解锁玩家能使用的最高倍数。
        RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
        Destroy(gameObject);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public static void Show ()
    {
        if (instance == null)
        {
            GameObject pf = (GameObject)ResManager.getOne().Load(ResKey.Common_Window_PaoUnlockPanel, string.Empty);

            Transform parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
            instance = (GameObject) Instantiate(pf);
            instance.transform.parent = parent;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.GetComponent<UnlockPaoBeishuPanel>().scrollview.gameObject.GetComponent<UIPanel>().depth =
                PanelDepth.getDepth();
            instance.GetComponent<UnlockPaoBeishuPanel>().scrollview.gameObject.GetComponent<UIPanel>().sortingOrder =
                400;
        }
    }

    public static UnlockPaoBeishuPanel GetOne ()
    {
        if (instance == null)
        {
            return null;
        }

        return instance.GetComponent<UnlockPaoBeishuPanel>();
    }
}
