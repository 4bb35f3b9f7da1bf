/*
 * Lists guild bosses that can be summoned with items. One row is built for every boss in the
 * highest guild level's config, and each starts as a locked entry. Bosses available at the current
 * guild level then fill rows in order. Each of those rows shows its item cost and a click handler:
 * with enough items, a click sends UseSkillReq and closes the panel, otherwise it shows a toast.
 * Config strings are parsed by GetItemList, and a static instance tracks the open panel the same
 * way the other guild panels do.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using Google.Protobuf.Collections;
using Msg;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildBoss : BasePanel
    {
        public GameObject BtnClose;
        public GameObject Item;
        private GameObject Go;
        List<GameObject> ItemList = new List<GameObject>(); 
        private static GuildBoss instance = null;
        /// <summary>
        /// The level whose config lists every boss; the full set of rows is built from it.
        /// </summary>
        private int maxlevel = 5;

        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }
        public static void Show()
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildBoss, true, true) as GuildBoss;
            }
            GetOne().showUI();

        }

        void showUI()
        {
            // Rows from a previous Show are destroyed before rebuilding.
            for (int i = 0; i < ItemList.Count; i++)
            {
                Destroy(ItemList[i]);
            }
            ItemList.Clear();
            Cfg_Guild_Level cfg = CfgModel.Instance.GetCfg_Guild_Level(maxlevel);
            Dictionary<int, CommonItemNum> FullItem = GetItemList(cfg.AvailableItem);
            Cfg_Guild_Level cfglv = CfgModel.Instance.GetCfg_Guild_Level(GuildModel.Instance.guildInfoRep.GuildLevel);
            Dictionary<int, CommonItemNum> hasItems = GetItemList(cfglv.AvailableItem);
            foreach (var entry in FullItem)
            {
                GameObject chibang = GameObject.Instantiate(Item);
                chibang.transform.parent = Item.transform.parent;
                chibang.transform.localScale = Vector3.one;
                chibang.transform.localEulerAngles = Vector3.zero;
                // The parsed key is a fish id, which is used to look up the boss name and image.
                chibang.transform.Find("Name").GetComponent<UILabel>().text = CfgModel.Instance.GetCfgFish(entry.Key).FishName;
                chibang.transform.Find("Boss").GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgFish(entry.Key).FishImage;
                chibang.transform.Find("Icon").gameObject.SetActive(false);
                chibang.transform.Find("Icon").GetComponent<UISprite>().spriteName = entry.Value.itemId.ToString();
                chibang.transform.Find("Num").GetComponent<UILabel>().text = "升级公会可召唤";
                chibang.transform.Find("BtnCheck").gameObject.SetActive(false);
                chibang.SetActive(true);
                ItemList.Add(chibang);
            }
            int index = 0;
            // Rows are filled by position, so the n-th entry for the current level fills the n-th
            // row built from the max-level list.
            foreach (var entry in hasItems)
            {
                ItemList[index].transform.Find("Icon").gameObject.SetActive(true);
                ItemList[index].transform.Find("Icon").GetComponent<UISprite>().spriteName = entry.Value.itemId.ToString();
                ItemList[index].transform.Find("Num").GetComponent<UILabel>().text = entry.Value.itemNum.ToString();
                // The row stores the item id and its Boss child stores the fish id. OnSkill1 and
                // CallBack read both back when sending.
                GameObjectData.Get(ItemList[index]).SetValue(entry.Value.itemId);
                GameObjectData.Get(ItemList[index].transform.Find("Boss").gameObject).SetValue(entry.Key);
                // Compares the player's count of the item with its cost, which decides whether a
                // click sends the summon or only a toast.
                if (UserItemsModel.Instance.GetCountById(entry.Value.itemId) >= entry.Value.itemNum)
                {
                    UIEventListener.Get(ItemList[index]).onClick = OnSkill1;
                }else{
                    UIEventListener.Get(ItemList[index]).onClick = OnShowMessage;
                }
                ItemList[index].transform.Find("BtnCheck").gameObject.SetActive(true);
                index++;
            }
            Item.SetActive(false);
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;



        }
        void OnShowMessage(GameObject go)
        {
            MessageToast.Show("道具不足",MessageToast.speed.normal,"FFFFFF" );
        }
        /// <summary>
        /// Parses "fishId:itemId:count" segments separated by '|'. For example, "7:301:2|8:302:5"
        /// gives key 7 with item 301 ×2 and key 8 with item 302 ×5. A segment with fewer than three
        /// parts or a non-number throws and is skipped, so null or empty input yields an empty
        /// dictionary. A repeated fish id keeps its last segment.
        /// </summary>
        public Dictionary<int, CommonItemNum> GetItemList(string itemString)
        {
            Dictionary<int, CommonItemNum> itemDic = new Dictionary<int, CommonItemNum>();
            if (itemString == null) itemString = string.Empty;
            string[] itemList = itemString.Split('|');
            foreach (string item in itemList)
            {
                try
                {
                    string[] itemData = item.Split(':');
                    CommonItemNum commonItem = new CommonItemNum();
                    commonItem.itemId = Convert.ToInt32(itemData[1]);
                    commonItem.itemNum = Convert.ToInt64(itemData[2]);
                    itemDic[Convert.ToInt32(itemData[0])] = commonItem;
                }
                catch { }
            }
            return itemDic;
        }
        public static GuildBoss GetOne()
        { return instance; }

        private void OnClose(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this, false);
        }
        private void OnSkill1(GameObject go)
        {
            // Unboxes the ints stored by showUI; both must have been set for this row.
            int ItemId = (int)GameObjectData.Get(go).Data;
            int fishID = (int)GameObjectData.Get(go.transform.Find("Boss").gameObject).Data;
            UseSkillReq data = new UseSkillReq();
            data.ItemId = ItemId;
            data.FishId.Add(fishID);
            YLog.Log("使用技能 ID=" + ItemId + " FishID=" + fishID);
            SocketManager.Instance.SendMsg(PCK.UseSkillReqId, data);
            // The panel closes as soon as the request is sent.
            GetOne().OnClose(null);
        }
        private void OnSkill(GameObject go)
        {
            // The clicked row is kept for CallBack. Nothing starts while another download is
            // running.
            Go = go;
            if (Downloader.isDownloading)
            {

                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            Global.FindChild<Downloader>(go.transform, "Loading").StartDownloader(CallBack);
        }
        private void CallBack()
        {
            ABManager AB = new ABManager();
            // Loads the prefab from the asset bundle into FishManager and deactivates all its
            // children, then sends the same request as OnSkill1.
            Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab = AB.loadResource("JuLongChaoXueFishPrefab");
            for (int i = 0; i < Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab.transform.childCount; i++)
            {
                Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab.transform.GetChild(i).gameObject.SetActive(false);
            }

            int ItemId = (int)GameObjectData.Get(Go).Data;
            int fishID = (int)GameObjectData.Get(Go.transform.Find("Boss").gameObject).Data;
            UseSkillReq data = new UseSkillReq();
            data.ItemId = ItemId;
            data.FishId.Add(fishID);
            YLog.Log("使用技能 ID=" + ItemId + " FishID=" + fishID);
            SocketManager.Instance.SendMsg(PCK.UseSkillReqId, data);
            GetOne().OnClose(null);
        }
    }
}
