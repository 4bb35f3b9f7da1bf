/*
 * Runs a daily mall window. setData parses the server result into a list of bought goods IDs and
 * decides whether the window may open and whether hasNew is set. Show builds one shared window
 * when that is allowed, and SetJiesuoyouliInfo lays out one item for each entry in the static
 * goods list. The goods, bought IDs and flags are all static, so they outlive the window when it
 * is closed and reopened. goods stays empty until checkStatus has run, and setData calls it only
 * on success.
 */
using UnityEngine;
using Demo.Lib;
using System.Collections.Generic;
using Demo.Common.Network;
using System;
using System.Linq;
using Demo.Common.Model;
using Demo.Buyu.Model;
using Demo.Common.Controller;

namespace Demo.Common.View
{
    public class EverydayMall : MonoBehaviour
    {
        /// <summary>
        /// Root object of the open window, or null when none is open; Show sets it and Close clears
        /// it.
        /// </summary>
        public static GameObject instance = null;
        public static bool canShow = false;
        public static bool hasNew = false;
        private static List<MallConfig> goods = new List<MallConfig>();
        /// <summary>
        /// Goods IDs the server reports as bought; every setData call rebuilds it from scratch.
        /// </summary>
        private static List<int> alreadyBuy = new List<int>();
        public GameObject CloseBtn;
        public GameObject ItemScrollView;
        public GameObject ItemScrollBar;
        public GameObject ItemPrefab;
        private List<GameObject> CloneGameObject = new List<GameObject>();

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(CloseBtn).onClick = Close;
        }

        public static EverydayMall GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<EverydayMall>();
        }

        /// <summary>
        /// reason carries the bought IDs joined by '|', so "3|7" gives [3, 7], and an empty reason
        /// leaves the list empty. int.Parse throws on any entry that is not a number. A failed
        /// result hides the mall and clears hasNew. Whatever the result, an open window is redrawn.
        /// </summary>
        public static void setData(ResultResponseLong data)
        {
            alreadyBuy = new List<int>();
            if (data.isSuccessed)
            {
                canShow = true;
                if (data.reason.Length > 0)
                {
                    string[] temp = data.reason.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        alreadyBuy.Add(int.Parse(temp[i]));
                    }
                }
                checkStatus();
            }
            else
            {
                canShow = false;
                hasNew = false;
            }
            if (GetOne() != null)
            {
                GetOne().SetJiesuoyouliInfo();
            }
        }

        /// <summary>
        /// Reloads goods for mall type 16 and sets hasNew when fewer IDs are bought than goods are
        /// listed. Only the counts are compared: 2 bought of 3 listed gives true.
        /// </summary>
        public static void checkStatus()
        {
            int mallType = 15;
            mallType = 16;
            goods.Clear();
            goods.AddRange(MallGoods.getMallGoodsList(mallType));
            if (alreadyBuy.Count < goods.Count)
            {
                hasNew = true;
            }else{
                hasNew = false;
            }
        }

        /// <summary>
        /// Does nothing until a successful setData has set canShow.
        /// </summary>
        public static void Show()
        {
            if(!canShow){
                return;
            }
            if (instance == null)
            {
                GameObject Prefab = ResManager.getOne().Load(ResKey.Common_Window_EverydayMall, string.Empty) as GameObject;
                instance = GameObject.Instantiate(Prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                // Each getDepth call returns a higher value, so the scroll view panel set just
                // after draws above the window panel.
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
                instance.GetComponent<EverydayMall>().ItemScrollView.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<EverydayMall>().ItemScrollView.GetComponent<UIPanel>().sortingOrder = 400;
            }
            GetOne().SetJiesuoyouliInfo();
        }

        private void SetJiesuoyouliInfo()
        {
            // Clones from a previous layout are destroyed first, so a redraw does not stack
            // duplicates.
            for (int i = 0; i < CloneGameObject.Count; i++)
            {
                Destroy(CloneGameObject[i]);
            }
            CloneGameObject.Clear();
            for (int i = 0; i < goods.Count; i++)
            {
                // Items are cloned from the template and spaced 470 units apart along x, starting
                // from the template's own position.
                GameObject clone = GameObject.Instantiate(ItemPrefab) as GameObject;
                clone.transform.parent = ItemPrefab.transform.parent;
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = new Vector3(ItemPrefab.transform.localPosition.x + i * 470, ItemPrefab.transform.localPosition.y, 0);
                clone.SetActive(true);
                CloneGameObject.Add(clone);
                // Status 2 means the good's ID is not among the bought IDs and 3 means it is;
                // EverydayMallItem shows the matching marker.
                int status = alreadyBuy.IndexOf(goods[i].goodsId) == -1 ? 2 : 3;
                EverydayMallItem EverydayMallItemNew = clone.GetComponent<EverydayMallItem>();
                EverydayMallItemNew.setInfo(status, i, goods[i]);
            }
            // The template stays in the scene as the source for clones, so it is hidden rather
            // than destroyed.
            ItemPrefab.SetActive(false);
            ItemScrollBar.GetComponent<UIScrollBar>().ForceUpdate();
        }

        private void Close(GameObject go)
        {
            // Clearing instance lets the next Show build a fresh window.
            instance = null;
            Destroy(this.gameObject);
            DragonBall_Old.isPushing = false;
        }

    }
}
