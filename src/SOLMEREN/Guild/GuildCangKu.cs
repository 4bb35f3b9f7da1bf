/*
 * Builds two fixed grids of 18 cells each. One grid comes from GuildModel's CangKuItems list and
 * the other from the player's own items that are allowed to trade. SetCangKuContent destroys the
 * clones from its previous call and re-instantiates both grids from hidden template cells. It also
 * stores each item id on the cell's Icon through GameObjectData. Clicking a bag icon opens
 * GuildSeveGetItemPanel with 1 and clicking a guild icon opens it with 2. The refresh button sends
 * a request, and the grids only change when SetCangKuContent is called again.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildCangKu : BasePanel
    {
        public GameObject ContentCangKuCangKuItem;
        public GameObject ContentCangKuBagKuItem;
        public GameObject ContentCangKuBtnRefresh;

        /// <summary>
        /// Cell counts for each grid. Guild entries past CangkuGridNum are not shown, and
        /// qualifying bag items past BagGridNum are dropped.
        /// </summary>
        private int CangkuGridNum = 18;
        private int BagGridNum = 18;
        /// <summary>
        /// Clones made by the last SetCangKuContent call, kept so the next call can destroy them
        /// before rebuilding.
        /// </summary>
        private List<GameObject> cloneGameObjectCangku = new List<GameObject>();
        private List<GameObject> cloneGameObjectBag = new List<GameObject>();

        void Start()
        {

            UIEventListener.Get(ContentCangKuBtnRefresh).onClick = OnCangKuRefresh;
        }

        public void SetCangKuContent()
        {
            var rep = GuildModel.Instance.CangKuItems;

            // Old clones go first; without this each refresh would append another 18 cells to each
            // grid.
            for (int i = 0; i < cloneGameObjectCangku.Count; i++)
            {
                GameObject.Destroy(cloneGameObjectCangku[i]);
            }
            cloneGameObjectCangku.Clear();
            for (int i = 0; i < cloneGameObjectBag.Count; i++)
            {
                GameObject.Destroy(cloneGameObjectBag[i]);
            }
            cloneGameObjectBag.Clear();

            for (int i = 0; i < CangkuGridNum; i++)
            {
                GameObject go = GameObject.Instantiate(ContentCangKuCangKuItem);
                // Parenting to the template's grid lets UIGrid lay the clone out. Scale and
                // rotation are reset after the reparent.
                go.transform.parent = this.ContentCangKuCangKuItem.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObjectCangku.Add(go);

                // Cells past the end of GuildCangkuList stay as empty slots. With 5 entries, cells
                // 0 to 4 are filled and cells 5 to 17 have their icon and label hidden.
                if (rep.GuildCangkuList.Count > i)
                {

                    UISprite icon = go.transform.Find("Icon").GetComponent<UISprite>();
                    Cfg_Item item = CfgModel.Instance.GetCfgItem(rep.GuildCangkuList[i].ItemId);
                    icon.spriteName = item.PicID.ToString();

                    go.transform.Find("Label").GetComponent<UILabel>().text = rep.GuildCangkuList[i].ItemNum.ToString();

                    // GetCangKuItem reads this stored id back and casts it to int, so it must be
                    // stored as an int.
                    GameObjectData.Get(go.transform.Find("Icon").gameObject).SetValue(rep.GuildCangkuList[i].ItemId);
                    UIEventListener.Get(go.transform.Find("Icon").gameObject).onClick = GetCangKuItem;
                }
                else
                {
                    go.transform.Find("Icon").gameObject.SetActive(false);
                    go.transform.Find("Label").gameObject.SetActive(false);
                }
            }

            // The template is hidden after cloning so only the clones appear. repositionNow makes
            // the grid lay out its new children.
            this.ContentCangKuCangKuItem.SetActive(false);
            this.ContentCangKuCangKuItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;


            for (int i = 0; i < BagGridNum; i++)
            {
                GameObject go = GameObject.Instantiate(ContentCangKuBagKuItem);
                go.transform.parent = this.ContentCangKuBagKuItem.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObjectBag.Add(go);

                // Every bag cell starts empty, and the loop below fills only as many cells as
                // there are qualifying items.
                go.transform.Find("Icon").gameObject.SetActive(false);
                go.transform.Find("Label").gameObject.SetActive(false);
            }

            this.ContentCangKuBagKuItem.SetActive(false);
            this.ContentCangKuBagKuItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // index counts filled cells separately from i, so skipped items leave no gaps. If bag
            // entries 0 and 2 qualify, they land in cells 0 and 1.
            int index = 0;
            List<Msg.BagInfo> bags = UserItemsModel.Instance.userItems;
            for (int i = 0; i < bags.Count; i++)
            {
                if (index >= cloneGameObjectBag.Count)
                {
                    break;
                }
                // Items with a count of zero or less are skipped. Of the rest, an item is listed
                // only when its config has AllowTrade equal to 1 and a TradeLimitVip no higher
                // than the player's Vip.
                if (bags[i].ItemNum <= 0)
                {
                    continue;
                }
                var cfg = CfgModel.Instance.GetCfgItem(bags[i].ItemId);
                if (cfg.AllowTrade != 1)
                {
                    continue;
                }
                if (cfg.TradeLimitVip > UserInfoModel.Instance.UserInfo.Vip)
                {
                    continue;
                }

                UISprite icon = cloneGameObjectBag[index].transform.Find("Icon").GetComponent<UISprite>();

                icon.spriteName = cfg.PicID.ToString();

                cloneGameObjectBag[index].transform.Find("Label").GetComponent<UILabel>().text = bags[i].ItemNum.ToString();

                cloneGameObjectBag[index].transform.Find("Icon").gameObject.SetActive(true);
                cloneGameObjectBag[index].transform.Find("Label").gameObject.SetActive(true);

                GameObjectData.Get(cloneGameObjectBag[index].transform.Find("Icon").gameObject).SetValue(bags[i].ItemId);
                UIEventListener.Get(cloneGameObjectBag[index].transform.Find("Icon").gameObject).onClick = SaveCangKuItem;
                index++;

            }
        }

        void SaveCangKuItem(GameObject go)
        {
            // Reads the id that SetCangKuContent stored on this Icon. The unboxing cast requires
            // that the stored value is an int.
            int itemId = (int)GameObjectData.Get(go).Data;
            GuildSeveGetItemPanel.Show(1, itemId);
        }

        void GetCangKuItem(GameObject go)
        {
            int itemId = (int)GameObjectData.Get(go).Data;
            GuildSeveGetItemPanel.Show(2, itemId);

        }

        void OnCangKuRefresh(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_CANGKU_REQ();
        }

    }
}
