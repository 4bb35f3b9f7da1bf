/*
 * Keeps a vertical list of up to five recent elimination records, plus a running count stored in
 * the model. InstantiateItem clones the hidden template, labels it with the gem image and count,
 * inserts it at the top, trims the list to five and increases BombNum by one. SetItemListMove then
 * tweens every item to its slot. SetBombNum writes the count back to the model and shows its label
 * only when the count is non-zero.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;

namespace SOLMEREN.BaoShiMiCheng
{
public class GemRecordPanel : MonoBehaviour
{
    public GameObject mItem;

    [HideInInspector]
    public List<GameObject> itemList = new List<GameObject>();//保存所有生成的奖励
    public UILabel mBombNum;  // 表示消除数量

    /// <summary>
    /// Set in Start, so it stays null until this panel has started.
    /// </summary>
    public static GemRecordPanel Instance;

    private GameObject oldGo;
	// Use this for initialization
	void Start ()
	{
        Instance = this;
        SetBombNum(Singleton<BaoShiMiChengModel>.Instance.BombNum);

	}
    public void SetBombNum(int num)
    {
        Singleton<BaoShiMiChengModel>.Instance.BombNum = num;
        // A count of 0 hides the label. Any other value, negative included, shows it.
        this.mBombNum.gameObject.SetActive(Singleton<BaoShiMiChengModel>.Instance.BombNum == 0 ? false : true);
        this.mBombNum.text = Singleton<BaoShiMiChengModel>.Instance.BombNum.ToString();
    }
    
    void OnGUI()
    {
    }

    //生成图标及显示动画
    public void InstantiateItem(int color, int bombNum)
    {
        // Deactivating the template first makes the clone start inactive, so it stays hidden until
        // SetItemListMove activates it.
        mItem.SetActive(false);
        GameObject go = GameObject.Instantiate(mItem);
        go.transform.parent = mItem.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        // New items start above the first slot, at y 45, and slide down into place.
        go.transform.localPosition = new Vector3(0, 45, 0);

        go.SetActive(false);
        // Label_2 is used when the award gold for this color and count exceeds the model's
        // userButNum, and Label_1 otherwise. Only the chosen label is shown.
        bool IsGreaterThan = Singleton<BaoShiMiChengController>.Instance.baoshiPanel.GetAwardGold((int)color, bombNum) > Singleton<BaoShiMiChengModel>.Instance.userButNum;
        go.transform.Find("GemItem").GetComponent<UISprite>().spriteName
            = Singleton<BaoShiMiChengModel>.Instance.GetBaoShiImg(Singleton<BaoShiMiChengModel>.Instance.MissionID, (BaoShiType)color);

        UILabel label = IsGreaterThan ? go.transform.Find("Label_2").GetComponent<UILabel>()
          : go.transform.Find("Label_1").GetComponent<UILabel>();
        go.transform.Find("Label_2").gameObject.SetActive(IsGreaterThan);
        go.transform.Find("Label_1").gameObject.SetActive(false == IsGreaterThan);
        label.text = "X" + bombNum;
        // Once an earlier item exists, the new clone's finished callbacks are removed before
        // SetDelayedTask is added.
        if (oldGo)
        {
            TweenPosition tween = go.GetComponent<TweenPosition>();
            for (int i = 0; i < tween.onFinished.Count; i++)
            {
                tween.RemoveOnFinished(tween.onFinished[i]);
            }
        }


        go.GetComponent<TweenPosition>().AddOnFinished(Singleton<BaoShiMiChengController>.Instance.SetDelayedTask);

        oldGo = go;

        // The newest item goes to index 0. At five or more items, the last entry is destroyed and
        // removed first, so at most five remain. BombNum rises by one in both branches.
        if (itemList.Count >= 5)
        {
            GameObject.Destroy(itemList[itemList.Count - 1]);
            itemList.RemoveAt(itemList.Count - 1);
            itemList.Insert(0, go);
            SetBombNum(Singleton<BaoShiMiChengModel>.Instance.BombNum + 1);
        }
        else
        {
            itemList.Insert(0, go);
            SetBombNum(Singleton<BaoShiMiChengModel>.Instance.BombNum + 1);
        }
        //每次生成就坐标上升
        SetItemListMove();
    }


    //设置每个item的坐标，并重新播放动画
    void SetItemListMove()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            TweenPosition tween = itemList[i].GetComponent<TweenPosition>();
            // An item without a TweenPosition gets one added, so every item can be moved.
            if (!tween)
            {
                tween = itemList[i].AddComponent<TweenPosition>();
            }
            tween.from = itemList[i].transform.localPosition;
            // Each slot sits 65 units below the previous one, so index 2 ends at y -130. Each
            // tween starts from the item's current position, so an item already moving continues
            // from where it is.
            tween.to = new Vector3(0, -65 * i, 0);
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
            itemList[i].SetActive(true);
        }
    }

    /// <summary>
    /// Calls OpenBomb(false) on each listed item's DiaoLuoGem, forgets the last created item, and
    /// sets the count back to 0, which also hides the count label.
    /// </summary>
    public void ResetData()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].GetComponent<DiaoLuoGem>().OpenBomb(false);
        }
        oldGo = null;
        Singleton<BaoShiMiChengModel>.Instance.BombNum = 0;
        SetBombNum(Singleton<BaoShiMiChengModel>.Instance.BombNum);
    }
}
}
