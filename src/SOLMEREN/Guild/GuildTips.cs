/*
 * Shows a reward tooltip for one milestone node: pressing the node shows detailObj and releasing
 * it hides it. Before showing, the tooltip panel's depth and sorting order are raised to
 * UIManager's current maximum so it draws above other panels. SetTipReward rebuilds the listed
 * reward items from a template and sizes the background to fit them.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace SOLMEREN.Guild
{
    public class GuildTips : MonoBehaviour
    {
        /// <summary>
        /// 详情对象
        /// </summary>
        public GameObject detailObj;
        /// <summary>
        /// 描述
        /// </summary>
        public  UILabel Desc;

        public UISprite Bg;

        public GameObject Item;

        private List<GameObject> ItemList = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(gameObject).onPress = showDescription;
            detailObj.SetActive(false);
        }

        /// <summary>
        /// isShow is true on press and false on release, so the tooltip stays up only while held.
        /// </summary>
        private void showDescription(GameObject go, bool isShow)
        {
            // Only a detailObj that has its own UIPanel gets its depth raised.
            if (detailObj.GetComponent<UIPanel>())
            {
                detailObj.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
                detailObj.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
            }
            detailObj.SetActive(isShow);
        }
        public void SetTipReward(List<CommonItemNum> items, int gongXian)
        {
            // Earlier clones are destroyed first so repeated calls do not stack items.
            for (int i = 0; i < ItemList.Count; i++)
            {
                GameObject.Destroy(ItemList[i]);
            }
            ItemList.Clear();

            for (int i = 0;i < items.Count; i++)
            {
                GameObject role = UnityEngine.GameObject.Instantiate(Item);
                role.transform.parent = Item.transform.parent;
                role.transform.localScale = UnityEngine.Vector3.one;
                role.transform.localEulerAngles = Vector3.zero;

                role.transform.Find("num").GetComponent<UILabel>().text = items[i].itemNum.ToString();
                role.transform.Find("icon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem(items[i].itemId).PicID.ToString();

                role.SetActive(true);
                ItemList.Add(role);
            }
            Item.SetActive(false);
            // The background width is a base of 50 plus 90 per item, so three items give 320.
            Bg.width = 50 + 90 * items.Count;
            Desc.text = "随机获得以下任一奖励,领取需每日达到贡献" + gongXian;
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
