/*
 * Result panel that lists each player's reward by cloning the mItem template once per entry of the
 * end report. Close and confirm share one handler, which shuts the window and asks the game
 * controller to leave the table. itemList tracks the clones, so calling SetData again replaces the
 * rows rather than appending to them.
 */
using SOLMEREN.GameBuyu;
using Msg;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.FriendlyMatch
{
    public class FMClearingPanel : BasePanel
    {

        public GameObject mClose;//关闭按钮
        public GameObject mItem;//奖励物品
        public GameObject mQueDing;//确定按钮

        List<GameObject> itemList = new List<GameObject>();
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(this.mClose).onClick = this.OnCloseClick;
            UIEventListener.Get(this.mQueDing).onClick = this.OnCloseClick;
        }

        public void SetData(YouYiSaiEndReport data)
        {
            // Only clones are in itemList. The template itself is never destroyed, so later calls
            // can still copy it.
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject.Destroy(itemList[i]);
            }
            itemList.Clear();

            var array = data.Info;
            for (int i = 0; i < array.Count; i++)
            {
                var obj = GameObject.Instantiate<GameObject>(mItem);
                obj.transform.parent = mItem.transform.parent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<FMClearingItem>().SetData(array[i]);

                obj.SetActive(true);
                itemList.Add(obj);
            }

            // Every clone starts at local zero, so the grid reposition is what spreads the rows
            // out.
            mItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        //事件与方法
        public void OnCloseClick(GameObject btu)
        {
            UIManager.GetInstance.CloseWin(this, false);//关闭窗口

            SOLMEREN.GameBuyu.GamePuTongController.Instance.SendLeaveTabel();
        }
    }
}
