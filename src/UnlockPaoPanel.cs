/*
 * Window listing every cannon in Cannons.cannonList for permanent unlock. Show creates the window
 * under "QiePaoPanel" and keeps it in a static field for GetOne. Start clears the grid, adds one
 * PaoGoods item per cannon and scrolls so that the first cannon not owned forever comes into view.
 * Closing the window destroys it.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
/// <summary>
/// 解锁炮台面板.
/// </summary>
public class UnlockPaoPanel : MonoBehaviour {

    public GameObject buttonClose;
    public GameObject Grid;
    public UIScrollView scrollview;
    /// <summary>
    /// Counts the items up to and including the first cannon not owned forever.
    /// </summary>
    private int offset = 0;//0位永久炮台占用位,且永久炮台必须再第二排.

    private static GameObject instance = null;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(buttonClose).onClick = OnClose;
        //解锁表中的炮台
        foreach (Transform child in Grid.transform)
        {
            Destroy(child.gameObject);
        }
        bool found = false;//标记是否已经到达下一炮台.
        bool isSecond = true;//标记是否位于第二排
        foreach (Demo.Common.Network.CannonBaseConfig cc in Cannons.cannonList.Values)
        {
            //读取一个炮台预置体.
            GameObject paoModel = (ResManager.getOne().Load(ResKey.Buyu_PaoGoodsPrefab)) as GameObject;
            GameObject pao = Instantiate(paoModel) as GameObject;
            if (found)
            {
                isSecond = false;                      //已经到达下一炮台.开始填补第二排空白
            }
            else
            {
                ++offset;
            }
            // found turns true at the first cannon not owned forever and stays true. For example,
            // with owned A and B, unowned C, and then D: offset becomes 3, A to C get isSecond
            // true, and D gets false.
            found = found || !UserCannons.OwnCannonForever(cc.cannonId);

            pao.GetComponent<PaoGoods>().SetInfo(cc.name, cc.NoLimitWorth, cc.NoLimitReward, found, cc.cannonId, isSecond);

            Grid.GetComponent<UIGrid>().AddChild(pao.transform);
            pao.transform.localPosition = Vector3.zero;
            pao.transform.localEulerAngles = Vector3.zero;
            pao.transform.localScale = Vector3.one;
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;
        // With offset 3 the target x is -400 * 2 = -800. If every cannon is owned, offset equals
        // the number of cannons.
        scrollview.GetComponent<SpringPanel>().target = new Vector3(-400 * (offset - 1), 15);
        scrollview.GetComponent<SpringPanel>().enabled = true;

    }

    public void OnClose(GameObject go)
    {
        Destroy(gameObject);
    }

    public static void Show() {
        GameObject UIRes = ResManager.getOne().Load(ResKey.Common_Window_PaoUnlockPanel) as GameObject;
        Transform transGuoguan = GOManager.getOne().Get("QiePaoPanel").transform;
        // Each Show creates a new window and overwrites the static reference.
        instance = Instantiate(UIRes) as GameObject;
        instance.transform.parent = transGuoguan;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.transform.localScale = Vector3.one;
       
    }

    public static UnlockPaoPanel GetOne()
    {
        // Unity's null comparison also treats a destroyed window as null, so GetOne returns null
        // after OnClose.
        if (null == instance)
        {
            return null;
        }
        return instance.GetComponent<UnlockPaoPanel>();
    }
}
