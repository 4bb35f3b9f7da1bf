/*
 * Shows a list of past reward records in a panel. The static Show either returns the panel the
 * controller already holds or takes the panel object from the main panel and fills it. show copies
 * the model's removal log and destroys the rows built last time. It then clones the hidden
 * RecordItem template once per entry, under the template's own parent, and asks that parent's
 * UIGrid to lay the rows out again. Closing hides the panel and clears the controller's
 * RewardPanel, so the next Show rebuilds the list.
 */
using GalveDor;
using UnityEngine;
using System.Collections.Generic;
using Msg;

namespace SOLMEREN.DaNaoLongGong
{
    public class BigRewardRecordPanel : MonoBehaviour
    {
        public GameObject BtnClose = null;
        public GameObject RecordItem;
        /// <summary>
        /// Rows cloned by the last show call, kept so the next call can destroy them before
        /// building new ones.
        /// </summary>
        List<GameObject> RewardItems = new List<GameObject>();

        private void OnClose(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnClose();
            // Clearing this reference makes the next Show go down the rebuild path instead of
            // returning this panel.
            Singleton<DaNaoLongGongController>.Instance.RewardPanel = null;
            gameObject.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        // Update is called once per frame
        void Update()
        {

        }
        public static BigRewardRecordPanel Show()
        {
            // This uses Unity's object truth test, so a destroyed panel counts as absent, not just
            // a null one.
            if (!Singleton<DaNaoLongGongController>.Instance.RewardPanel)
            {
                BigRewardRecordPanel tipPanel = Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance.mRewardPanel.GetComponent<BigRewardRecordPanel>();
                tipPanel.show();
                return tipPanel;
            }
            else
            {
                return Singleton<DaNaoLongGongController>.Instance.RewardPanel;
            }
        }

        public void show()
        {
            gameObject.SetActive(true);
            // Entries are copied into a local list first, so the loops below read one fixed set of
            // entries.
            List<DaNaoLongGongRemoveLogInfo> listData = new List<DaNaoLongGongRemoveLogInfo>();
            for (int i = 0; i < Singleton<DaNaoLongGongModel>.Instance.DaNaoLongGongRemoveLogList.Count; i++)
            {
                listData.Add(Singleton<DaNaoLongGongModel>.Instance.DaNaoLongGongRemoveLogList[i]);
            }

            for (int a = 0; a < RewardItems.Count; a++)
            {
                Destroy(RewardItems[a]);
            }
            RewardItems.Clear();

            // Alternating row flag. It flips only for rows actually built, so skipped entries
            // don't break the pattern: the first shown row gets false, the second true, the third
            // false.
            bool bBgTag = false;
            for (int i = 0; i < listData.Count; i++)
            {
                // Entries from the current round are left out only while that round is still in
                // progress. Once it ends, they appear like any other.
                if (listData[i].RoundID == Singleton<DaNaoLongGongModel>.Instance.RoundID && Singleton<DaNaoLongGongModel>.Instance.IsRounding)
                {
                    //跳过只是本局数据
                    continue;
                }

                GameObject item = GameObject.Instantiate(RecordItem) as GameObject;
                item.transform.parent = RecordItem.transform.parent;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, 0, 0);
                item.transform.GetComponent<RecordItem>().SetItemInfo(listData[i], bBgTag);

                item.SetActive(true);
                RewardItems.Add(item);
                bBgTag = !bBgTag;
            }
            // The template stays in the grid as a hidden source for clones. Hiding it keeps it out
            // of the visible list.
            RecordItem.SetActive(false);
            // Setting repositionNow makes the grid lay out the new children, which were all placed
            // at the local origin above.
            RecordItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
