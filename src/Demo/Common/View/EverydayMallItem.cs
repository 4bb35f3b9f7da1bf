/*
 * Fills one daily mall entry. setInfo sets the price label, shows the marker for the status the
 * caller chose, and clones the Reward template once for each reward in the good's detail, placing
 * each clone with getRewardPos. Clicking submit opens the mall window for this good.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class EverydayMallItem : MonoBehaviour
    {

        public GameObject title;
        public GameObject Reward;
        public GameObject submit;

        public GameObject status1;
        public GameObject status2;
        public GameObject status3;

        /// <summary>
        /// setInfo sets this and getReward reads it, so setInfo must run before submit is clicked.
        /// </summary>
        private MallConfig mallConfig;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(submit).onClick = getReward;
        }

        public void setInfo(int statusTmp, int keyTmp, MallConfig mallConfigTmp)
        {
            mallConfig = mallConfigTmp;
            // Mall type 15 prices get the 元 suffix, and every other type gets 元宝.
            title.GetComponent<UILabel>().text = mallConfig.costNum + (mallConfig.mallType == 15 ? "元" : "元宝");
            // All markers are hidden first. Only status 2 or 3 turns one back on, so any other
            // value leaves none shown.
            status1.SetActive(false);
            status2.SetActive(false);
            status3.SetActive(false);
            if (statusTmp == 2)
            {
                status2.SetActive(true);
            }
            if (statusTmp == 3)
            {
                status3.SetActive(true);
            }
            var detailNow = ArrayUtil.GetItemList(mallConfig.detail);
            for (int i = 0; i < detailNow.Count; i++)
            {
                GameObject clone = GameObject.Instantiate(Reward) as GameObject;
                clone.transform.parent = Reward.transform.parent;
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = getRewardPos(Reward.transform.localPosition, detailNow.Count, i);

                // Rewards whose item ID is missing from Items.itemDict keep a hidden clone, so
                // their slot still counts in the layout.
                if (Items.itemDict.ContainsKey(detailNow[i].itemId))
                {
                    clone.SetActive(true);
                    ItemInfo itemInfo = Items.getItemById(detailNow[i].itemId);
                    clone.GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
                    clone.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + itemInfo.FrameLevel;
                    clone.transform.Find("num").GetComponent<UILabel>().text = FormatOutput.GetItemShow(detailNow[i].itemId, detailNow[i].itemNum);
                }
                else
                {
                    clone.SetActive(false);
                }
            }
            // The template is hidden once the clones exist, as in EverydayMall.
            Reward.SetActive(false);
        }

        private void getReward(GameObject go)
        {
            Window_Mall.openMall(mallConfig, 1);
        }

        /// <summary>
        /// Places count rewards around referencePos in steps of 136, with a half step of 68 from
        /// integer division. Fewer than 3 items form one centered row: count 2 gives x offsets -68
        /// and +68. Otherwise the first count/2 items sit 68 above and the rest 68 below, each row
        /// centered. Count 5 gives -68 and +68 on top and -136, 0 and +136 below, so an odd count
        /// puts its extra item in the bottom row.
        /// </summary>
        public static Vector3 getRewardPos(Vector3 referencePos, int count, int index)
        {
            int len = 136;
            if (count < 3)
            {
                return new Vector3(referencePos.x - (count - 1) * (len / 2) + index * len, referencePos.y, 0);
            }
            float xTmp = 0;
            float yTmp = 0;
            if (index < count / 2)
            {
                xTmp = referencePos.x - (count / 2 - 1) * (len / 2) + index * len;
                yTmp = referencePos.y + len / 2;
            }
            else
            {
                xTmp = referencePos.x - ((count + 1) / 2 - 1) * (len / 2) + (index - count / 2) * len;
                yTmp = referencePos.y - len / 2;
            }
            return new Vector3(xTmp, yTmp, 0);
        }
    }
}
