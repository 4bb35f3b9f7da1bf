/*
 * Lists the round history from the model's DicLogList as cloned RecordItem rows in a UIGrid;
 * BtnClose hides the panel. Show returns the controller's RewardPanel when it is set. Otherwise it
 * takes the component from baoshiPanel.mRewardPanel and resets its transform and sort order.
 * Lower-case show then rebuilds the rows on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using Msg;

namespace SOLMEREN.BaoShiMiCheng
{
    public class BigRewardRecordPanel : BasePanel
    {
        public GameObject BtnClose, RecordItem;
        List<GameObject> RewardItems = new List<GameObject>();
        private void OnClose(GameObject go)
        {
            gameObject.SetActive(false);
        }
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;//关闭
        }
        // Update is called once per frame
        void Update()
        {

        }
        public static BigRewardRecordPanel Show()
        {
            // The fetched panel is not stored back into RewardPanel, so this branch repeats on
            // every call while RewardPanel stays null.
            if (Singleton<BaoShiMiChengController>.Instance.RewardPanel == null)
            {
                BigRewardRecordPanel data = Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mRewardPanel.GetComponent<BigRewardRecordPanel>();
                data.transform.localPosition = Vector3.zero;
                data.transform.localScale = Vector3.one;
				data.transform.localEulerAngles = Vector3.zero;
                UIManager.RChangeSortOrder(data.transform, 800);
                return data;
            }
            return Singleton<BaoShiMiChengController>.Instance.RewardPanel;

        }

        public void show()
        {
            gameObject.SetActive(true);
            var data = Singleton<BaoShiMiChengModel>.Instance.DicLogList;
            // Earlier rows are destroyed first, so repeated calls do not stack duplicates.
            for (int i = 0; i < RewardItems.Count; i++)
            {
                Destroy(RewardItems[i]);
            }
            RewardItems.Clear();
            bool isShow = false;
            foreach (var item in data)
            {
                //如果是当前轮数并且本地当前也是玩游戏的状态就没有显示记录
                if (item.Value.RoundID > Singleton<BaoShiMiChengModel>.Instance.RoundID && Singleton<BaoShiMiChengModel>.Instance.RoundID > 0 && Singleton<BaoShiMiChengModel>.Instance.isPlay)
                {
                    continue;
                }
                var obj = Instantiate(RecordItem);
                obj.transform.parent = RecordItem.transform.parent;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.transform.GetComponent<RecordItem>().SetItemInfo(item.Value, isShow);
                obj.SetActive(true);
                RewardItems.Add(obj);
                // The flag passed to SetItemInfo alternates for each shown row, starting at false;
                // skipped rounds do not flip it.
                isShow = !isShow;
            }
            // The template is hidden after cloning, and the grid is asked to lay out the clones
            // again.
            RecordItem.SetActive(false);
            RecordItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

    }
}
