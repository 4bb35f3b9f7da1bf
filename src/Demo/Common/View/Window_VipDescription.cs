/*
 * Builds the VIP overview panel: a horizontal strip with one cloned block per non-zero VIP level
 * listing that level's gift items, plus the player's current and target level badges and a
 * recharge progress bar. The static show creates the panel once from a loaded prefab under the UI
 * root, restacks it, then refills the content through the single instance. Closing destroys the
 * panel and clears instance, so the next show rebuilds it from the prefab. Tapping a block opens
 * Window_VipDescriptionInfo at that block's level, and the recharge button opens the mall before
 * closing this panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_VipDescription : MonoBehaviour
    {   
 
        public GameObject ButtonClose;
        public GameObject Buttonzhezhao;
        public GameObject VipBlock;
        public GameObject VipNow;
        public GameObject VipNext;
        public GameObject VipJindutiao;
        public GameObject levelupTips;
        public GameObject ChargeButton;
        public UIAtlas AtlasPao;
        /// <summary>
        /// One-based page index used by the three-blocks-per-page paging in TrunLeft, TrunRight and
        /// setcurrent.
        /// </summary>
        int current = 1;
        /// <summary>
        /// Horizontal spacing between cloned level blocks, and the unit of the page step in
        /// setcurrent.
        /// </summary>
        float VipJianju = 400.0f;

        /// <summary>
        /// Level blocks cloned by the last refill; they are destroyed at the start of the next
        /// refill so repeated show calls do not stack duplicates.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();     

        void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(ChargeButton).onClick = GoToCharge;
        }
        public static GameObject instance = null;

        /// <summary>
        /// Works only after show has run, because instance is null before the first show and after
        /// a close.
        /// </summary>
        public static Window_VipDescription GetOne()
        {
            return instance.GetComponent<Window_VipDescription>();
        }

        public static void show()
        {
            // Hides the main hall panel while this window is up; OnClose shows it again.
            HallController.HideMainPanel(true);
            if (instance == null)
            {
                GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_VipDescriptionPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(obj) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
				instance.transform.localScale = Vector3.one;
			}
            // The root panel and its scroll view each take a depth from PanelDepth so the window
            // stacks above what is already open, also when show is called again on an existing
            // instance.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400; 
            instance.transform.Find("Body/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/ScrollView").GetComponent<UIPanel>().sortingOrder = 400; 
            GetOne().VipDescsSetToContent();
        }

        void OnClose(GameObject button)
        {
            HallController.HideMainPanel(false);
            // Clearing instance before Destroy makes the next show load and instantiate a fresh
            // prefab instead of reusing a destroyed object.
            instance = null;

            GameObject.Destroy(gameObject);
            DragonBall_Old.isPushing = false;
        }

        void GoToCharge(GameObject button)
        {
            // Opens the mall and then closes this window, which also restores the main hall panel.
            Window_Mall.AutoShow(12,false);
            OnClose(button);
        }

        void OnShowTeQuan(GameObject go)
        {
            // The level was stored on the block through GameObjectData when it was cloned, so this
            // cast expects an int.
            int vipNum = (int)GameObjectData.Get(go).Data;
            Window_VipDescriptionInfo.show(vipNum);
        }

        void VipDescsSetToContent()
        { 
            Dictionary<int, VipConfig> VipDict = UserInfo.GetVipLevelConfig();
            // With an empty config no blocks are rebuilt, but the template is still hidden and the
            // progress section is still updated below.
            if(VipDict.Count > 0)
            {
                for (int i = 0; i < GetOne().cloneGameObject.Count;i++) 
                {
                    GameObject.Destroy(GetOne().cloneGameObject[i]);
                }
                cloneGameObject.Clear();
                // Counts only the blocks actually placed, so the skipped level 0 leaves no gap;
                // e.g. the third placed block sits 800 units right of the template.
                int ii = 0;
                foreach (VipConfig vip in UserInfo.GetVipLevelConfig().Values)
                {
                    if (vip.vipLevel == 0)
                    {
                        continue;
                    }
                    GameObject go;
                    Vector3 pos = new Vector3(VipBlock.transform.localPosition.x + VipJianju * ii, VipBlock.transform.localPosition.y, VipBlock.transform.localPosition.z);
                    go = GameObject.Instantiate(VipBlock) as GameObject;
                    go.transform.parent = VipBlock.transform.parent;
                    go.transform.localPosition = pos;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    cloneGameObject.Add(go);

                    GameObjectData.Get(go).SetValue(vip.vipLevel);
                    UIEventListener.Get(go).onClick = OnShowTeQuan;
                    // The label is a fixed prefix followed by the level number.
                    go.transform.Find("vipLevel").GetComponent<UILabel>().text = "贵族" + vip.vipLevel;

                    // The first grid cell is the template for gift icons; it is hidden after the
                    // clones are made.
                    GameObject sample = go.transform.Find("Grid/Sprite").gameObject;

                    List<CommonItemNum> cin = ArrayUtil.GetItemList(vip.vipPresents);
                    foreach (CommonItemNum d in cin)
                    {
                        if (Items.itemDict.ContainsKey(d.itemId))
                        {
                            ItemInfo item = Items.getItemById(d.itemId);
                            // Items with UseType 10 do not go into the grid; they fill the block's
                            // separate SpritePao image and name label, so a later such item
                            // overwrites an earlier one.
                            if (item.UseType == 10)
                            {
                                go.transform.Find("SpritePao").GetComponent<UISprite>().spriteName = "base_" + item.ImgID;
								go.transform.Find("name").GetComponent<UILabel>().text = item.Name;
                                continue;
                            }
                            GameObject sprite = GameObject.Instantiate(sample) as GameObject;
                            sprite.transform.parent = sample.transform.parent;
                            // Each clone starts at a far-off position; the grid reposition below
                            // moves it into its slot.
                            sprite.transform.localPosition = new Vector3(4000.0f, 2000.0f, 0);
                            sprite.transform.localEulerAngles = Vector3.zero;
                            sprite.transform.localScale = Vector3.one;
                            sprite.transform.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                            // The frame sprite name is built from the item's FrameLevel.
                            sprite.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                            sprite.transform.Find("Label").GetComponent<UILabel>().text = "" + d.itemNum;
                        }
                    }
                    sample.SetActive(false);
                    // Gift entries whose id is not in Items.itemDict were skipped above and get no
                    // icon.
                    sample.transform.parent.GetComponent<UIGrid>().repositionNow = true;
                    go.SetActive(true);
                    ii++;
                }
            }
            
            
            // The template stays in the scene only as a source for clones.
            VipBlock.SetActive(false);
            if (UserInfo.Role != null)
            {
                // The target is the next level, unless the player is already at the last index
                // (Count - 1), where it stays the current level; e.g. with levels 0 to 10 (Count
                // 11), viplv 4 targets 5 and viplv 10 targets 10. If the chosen level is missing
                // from the config, the badges and bar are left untouched.
                int level = (UserInfo.Role.viplv == UserInfo.GetVipLevelConfig().Count - 1) ? UserInfo.Role.viplv : UserInfo.Role.viplv + 1;
                if (UserInfo.GetVipLevelConfig().ContainsKey(level))
                {
                    setVipLv(VipNow, UserInfo.Role.viplv);
                    setVipLv(VipNext, level);
                    VipJindutiao.transform.Find("shuzhi").GetComponent<UILabel>().text = Convert.ToInt32(UserInfo.Role.DepTolMoney) + "/" + (UserInfo.GetVipLevelConfig()[level].needMoney);

                    // Below the requirement, the bar width is the paid fraction of 603; paying 150
                    // of 300 gives 301.5, which rounds to 302. The tip shows the remaining amount
                    // and the target level using NGUI color markup. Otherwise the bar is full and
                    // the tip is cleared.
                    if (UserInfo.GetVipLevelConfig()[level].needMoney > UserInfo.Role.DepTolMoney)
                    {
                        VipJindutiao.transform.Find("JinDuTiao").GetComponent<UISprite>().width = Convert.ToInt32((UserInfo.Role.DepTolMoney / UserInfo.GetVipLevelConfig()[level].needMoney) * 603f);
                        levelupTips.GetComponent<UILabel>().text = "[2D60AFFF]您只需要再充值 [-][EB6C41FF]" + (UserInfo.GetVipLevelConfig()[level].needMoney - UserInfo.Role.DepTolMoney) + "[-] [2D60AFFF]元，即可升级到[-] [EB6C41FF]贵族" + level + "[-]";
                    }
                    else
                    {
                        VipJindutiao.transform.Find("JinDuTiao").GetComponent<UISprite>().width = 603;
                        levelupTips.GetComponent<UILabel>().text = string.Empty;
                    }
                }
            }
        }
 
        void TrunLeft(GameObject button)
        {
            if (current > 1)
            {
                current -= 1;
                setcurrent();
            }
        }
 
        void TrunRight(GameObject button)
        {
            // Pages hold three blocks; e.g. Count 11 allows pages 1 to 4.
            if (current < (UserInfo.GetVipLevelConfig().Count + 1) / 3)
            {
                current += 1;
                setcurrent();
            }
        }

        void setcurrent()
        {
            // Springs the block container left by three block widths per page; page 2 targets x =
            // -1200.
            VipBlock.transform.parent.GetComponent<SpringPanel>().target = new Vector3(-VipJianju * 3 * (current - 1), VipBlock.transform.parent.localPosition.y, 0);
            VipBlock.transform.parent.GetComponent<SpringPanel>().enabled = true;
        }
        public void setVipLv(GameObject go, int Lv)
        {
            // Badge sprite names are "vip" followed by the level number.
            go.GetComponent<UISprite>().spriteName = "vip" + Lv;
        }
    }
}
