/*
 * Drives a pop-up reward window with six tabs, built on Unity and the NGUI widgets it references
 * (UIEventListener, UISprite, UILabel, UIPanel). Server data arrives through setData, which stores
 * it in the static data field and recomputes the static isLanzuan and hasReward flags. Show then
 * creates the single window if it is not open and renders the chosen tab: setTypeButtonStatus
 * highlights the tab and sets each tab's tip dot, and showInfo rebuilds the right-hand panel from
 * data. Claim buttons send a request carrying a number stored on the button. The reply comes back
 * through setResult or setResult2, which update data, recompute the flags and render the current
 * tab again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using SOLMEREN.Lib;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using GameObjectData = Demo.Lib.GameObjectData;

namespace Demo.Common.View
{
    public class QQlanzuan : MonoBehaviour
    {
        /// <summary>
        /// The root object of the one open window, or null when none is open. Show creates it,
        /// OnCancel clears it, and getOne reads the component back from it.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Must be assigned through setData before Show is first called, because
        /// setTypeButtonStatus and showInfo read its fields with no null check.
        /// </summary>
        public static QQLanZuanUserInfo data;
        /// <summary>
        /// Tab number from 1 to 6. It is static, so it outlives the window, and setResult and
        /// setResult2 use it to render the same tab again after a claim.
        /// </summary>
        private static int currentType = 1;
        /// <summary>
        /// Recomputed only by setStatus, so it keeps its previous value until setData or a claim
        /// result comes in.
        /// </summary>
        public static bool isLanzuan = false;                                                                                                                                                                                                                                                           //是否是蓝钻
        /// <summary>
        /// True while at least one tip dot condition holds. setStatus computes it with the same
        /// rules setTypeButtonStatus uses for the dots, so the two must be changed together.
        /// </summary>
        public static bool hasReward = false;
        public GameObject back;                             //取消
        public GameObject ButtonKaiTong;
        public GameObject Buttonlzxslb;
        public GameObject Buttonlzmrlb;
        public GameObject Buttonlzhhb;
        public GameObject Buttonnflz;
        public GameObject Buttonlztq;
        public GameObject Buttonlzsjlb;
        public GameObject Rightlibao;
        public GameObject Rightdescription;
        public GameObject Rightmeiri;
        public GameObject Rightshengji;
        public GameObject libaoItem;                                                        //礼包物品模板
        public GameObject libaoSubmit;                                                      //领取按钮
        public GameObject libaoDesc;                                                        //礼包描述
        public GameObject libaoDescInfo;                                                    //礼包描述内容
        public GameObject descriptionKaiTong;                                               //蓝钻官网
        /// <summary>
        /// Each numbered submit object pairs with the got object of the same number. The level 6
        /// tab shows at most one of each pair, and hides both while the player is not eligible.
        /// </summary>
        public GameObject shengjiSubmit1;                                               //等级礼包 5
        public GameObject shengjiSubmit2;                                               //等级礼包 10
        public GameObject shengjiSubmit3;                                               //等级礼包 15
        public GameObject shengjiSubmit4;                                               //等级礼包 20
        public GameObject shengjiGetted1;                                               //等级礼包 5
        public GameObject shengjiGetted2;                                               //等级礼包 10
        public GameObject shengjiGetted3;                                               //等级礼包 15
        public GameObject shengjiGetted4;                                               //等级礼包 20
        public GameObject meiriItem;                                                        //每日礼 礼包

        /// <summary>
        /// Clones made by the current render. showInfo destroys them at its start so that switching
        /// tabs does not stack rows. The templates they are copied from are never added here.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();                   //需要清理的临时物品
        // Use this for initialization
        void Start()
        {
            // Start runs after Show has already rendered the first tab, so the first render must
            // not depend on these listeners. The claim buttons are not wired here; they get their
            // handlers in showInfo and showLibao on every render.
            UIEventListener.Get(back).onClick = OnCancel;
            UIEventListener.Get(ButtonKaiTong).onClick = OnKaiTong;
            UIEventListener.Get(descriptionKaiTong).onClick = OnGuanwang;
            UIEventListener.Get(Buttonlzxslb).onClick = Onlzxslb;
            UIEventListener.Get(Buttonlzmrlb).onClick = Onlzmrlb;
            UIEventListener.Get(Buttonlzhhb).onClick = Onlzhhb;
            UIEventListener.Get(Buttonnflz).onClick = Onnflz;
            UIEventListener.Get(Buttonlztq).onClick = Onlztq;
            UIEventListener.Get(Buttonlzsjlb).onClick = Onlzsjlb;
            UIEventListener.Get(libaoDesc).onHover = OnlibaoDesc;
            UIEventListener.Get(libaoDesc).onClick = openlibaoDesc;
            // Hides the description pop-up after the first render has already set its text, so it
            // stays hidden until it is hovered or clicked.
            libaoDescInfo.SetActive(false);
        }

        /// <summary>
        /// 获得实例
        /// </summary>
        public static QQlanzuan getOne()
        {
            // Returns null when the window is closed, so callers other than Show must check for
            // null before using the result.
            if (instance != null)
            {
                return instance.GetComponent<QQlanzuan>();  
            }
            return null;
        }

        /// <summary>
        /// Reuses the open window when there is one, so the tab buttons call this just to switch
        /// tabs without building a new window.
        /// </summary>
        public static void Show(int type = 1)
        {
            if (instance == null)
            {
                // Hides the main panel while this window is open. OnCancel undoes this with
                // HideMainPanel(false).
                HallController.HideMainPanel(true);
                GameObject UIWindow = ResManager.getOne().Load(ResKey.Common_Window_QQlanzuan, string.Empty) as GameObject;
                instance = GameObject.Instantiate(UIWindow);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                // Takes a fresh depth from PanelDepth and sets a fixed sorting order of 400 so the
                // window draws above what is already on screen.
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
            // setTypeButtonStatus must run first, because it stores currentType and showInfo
            // chooses its panel from that value.
            getOne().setTypeButtonStatus(type);
            getOne().showInfo();
        }

        /// <summary>
        /// Turns off every tab's "current" marker and then turns on the marker for type. It also
        /// sets each tab's icon_tishi dot to show whether that tab has a gift the player can claim
        /// right now.
        /// </summary>
        private void setTypeButtonStatus(int type)
        {
            currentType = type;
            Buttonlzxslb.transform.Find("current").gameObject.SetActive(false);
            Buttonlzmrlb.transform.Find("current").gameObject.SetActive(false);
            Buttonlzhhb.transform.Find("current").gameObject.SetActive(false);
            Buttonnflz.transform.Find("current").gameObject.SetActive(false);
            Buttonlztq.transform.Find("current").gameObject.SetActive(false);
            Buttonlzsjlb.transform.Find("current").gameObject.SetActive(false);
            // Any value other than 2 to 6, including 0 or a negative number, selects the first
            // tab. This matches the default branch in showInfo.
            switch (type)
            {
                case 2:
                    Buttonlzmrlb.transform.Find("current").gameObject.SetActive(true);
                    break;
                case 3:
                    Buttonlzhhb.transform.Find("current").gameObject.SetActive(true);
                    break;
                case 4:
                    Buttonnflz.transform.Find("current").gameObject.SetActive(true);
                    break;
                case 5:
                    Buttonlztq.transform.Find("current").gameObject.SetActive(true);
                    break;
                case 6:
                    Buttonlzsjlb.transform.Find("current").gameObject.SetActive(true);
                    break;
                default:
                    Buttonlzxslb.transform.Find("current").gameObject.SetActive(true);
                    break;
            }

            // A dot shows only when the player has the matching flag (1 means yes) and has not yet
            // claimed that gift. Both the daily tab and the first tab depend on is_blue.
            if (data.is_blue == 1 && !data.LZ_DailyRewardGet)
            {
                Buttonlzmrlb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }
            else 
            {
                Buttonlzmrlb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }

            if (data.is_blue == 1 && !data.LZ_NormalRewardGet)
            {
                Buttonlzxslb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }
            else 
            {
                Buttonlzxslb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }

            if (data.is_high_blue == 1 && !data.LZ_HighRewardGet)
            {
                Buttonlzhhb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }
            else 
            {
                Buttonlzhhb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }

            if (data.is_year_blue == 1 && !data.LZ_YearRewardGet)
            {
                Buttonnflz.transform.Find("icon_tishi").gameObject.SetActive(true);
            }
            else 
            {
                Buttonnflz.transform.Find("icon_tishi").gameObject.SetActive(false);
            }

            // LZ_LvlLibaoGet lists claimed levels separated by '|'. For example, "|5|10" splits
            // into "", "5" and "10". With is_blue 1 at level 12, levels 5 and 10 count as claimed
            // and 15 is not reached, so the dot stays off. An empty string splits to one empty
            // entry, so every level already reached counts as unclaimed.
            string[] lvlRewardedArr = data.LZ_LvlLibaoGet.Split('|');
            bool IfTipsShow = false;
            if (data.is_blue == 1)
            {
                // The four checks look for exact string matches, and any one that passes turns the
                // dot on. Level is read from the player's experience through UserInfo each time.
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5 && Array.IndexOf(lvlRewardedArr, "5") == -1)
                {
                    IfTipsShow = true;
                }
            }

            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10 && Array.IndexOf(lvlRewardedArr, "10") == -1)
                {
                    IfTipsShow = true;
                }
            }

            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15 && Array.IndexOf(lvlRewardedArr, "15") == -1)
                {
                    IfTipsShow = true;
                }
            }
            
            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20 && Array.IndexOf(lvlRewardedArr, "20") == -1)
                {
                    IfTipsShow = true;
                }
            }

            if (IfTipsShow)
            {
                Buttonlzsjlb.transform.Find("icon_tishi").gameObject.SetActive(true);
            }
            else 
            {
                Buttonlzsjlb.transform.Find("icon_tishi").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys the previous clones, hides all four right-hand panels, and then fills and shows
        /// only the one panel for currentType.
        /// </summary>
        private void showInfo()
        {
            //清理缓冲中物品
            for (int i = 0; i < getOne().cloneGameObject.Count; i++)
            {
                // Destroys the clones first, then clears the list, so each render starts with only
                // the templates left.
                GameObject.Destroy(getOne().cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            // Hides every panel before the switch turns one back on, so changing tabs never leaves
            // two panels showing.
            Rightlibao.SetActive(false);
            Rightmeiri.SetActive(false);
            Rightdescription.SetActive(false);
            Rightshengji.SetActive(false);

            // The open button uses sprite "lanzuan-2" when is_blue is 1 and "lanzuan-1" otherwise.
            if (data.is_blue == 1)
            {
                ButtonKaiTong.GetComponent<UISprite>().spriteName = "lanzuan-2";
            }
            else 
            {
                ButtonKaiTong.GetComponent<UISprite>().spriteName = "lanzuan-1";
            }

            switch(currentType)
            {
                case 2:
                    // Builds one row for each item in data.DailyReward, parsed by
                    // ArrayUtil.GetItemList. Row i stands for blue_level i + 1.
                    List<CommonItemNum> itemArr = Lib.ArrayUtil.GetItemList(data.DailyReward);
                    for (int i = 0; i < itemArr.Count; i++)
                    {
                        //克隆物品
                        GameObject meiriItemTmp = GameObject.Instantiate<GameObject>(meiriItem);
                        meiriItemTmp.transform.parent = meiriItem.transform.parent;
                        // Each row sits 75 units below the previous one, starting at the
                        // template's position. For example, row 2 is placed at template y minus
                        // 150.
                        meiriItemTmp.transform.localPosition = new Vector3(meiriItem.transform.localPosition.x, meiriItem.transform.localPosition.y - (i) * 75, 0);
                        meiriItemTmp.transform.localEulerAngles = Vector3.zero;
                        meiriItemTmp.transform.localScale = Vector3.one;
                        meiriItemTmp.SetActive(true);
                        cloneGameObject.Add(meiriItemTmp);
                        // The row's badge sprite is numbered from 1, so row 0 uses "zuan-1".
                        meiriItemTmp.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zuan-" + (i + 1);

                        ItemInfo itemId = Items.getItemById(itemArr[i].itemId);
                        // An item whose ID is not positive has its icon and count hidden instead
                        // of filled in.
                        if (itemId.ID > 0)
	                    {
                            meiriItemTmp.transform.Find("img").GetComponent<UISprite>().spriteName = itemId.ImgID.ToString();
                            meiriItemTmp.transform.Find("num").GetComponent<UILabel>().text = itemId.Name + " x" + itemArr[i].itemNum;
	                    }
                        else
	                    {
                            meiriItemTmp.transform.Find("img").gameObject.SetActive(false);
                            meiriItemTmp.transform.Find("num").gameObject.SetActive(false);
                        } 

                        // Only the row matching the player's blue_level can be claimed. Every
                        // other row, and every row for a player whose is_blue is not 1, hides both
                        // the button and the claimed mark.
                        if (data.blue_level == i + 1 && data.is_blue == 1)
                        {
                            if (data.LZ_DailyRewardGet)
                            {
                                meiriItemTmp.transform.Find("ButtonSubmit").gameObject.SetActive(false);
                            }
                            else
                            {
                                meiriItemTmp.transform.Find("yiling").gameObject.SetActive(false);
                                // Stores 1, the reward type for the daily gift. setResult treats
                                // reasonCode 1 as the daily gift being claimed.
                                GameObjectData.Get(meiriItemTmp.transform.Find("ButtonSubmit").gameObject).SetValue(1);
                                UIEventListener.Get(meiriItemTmp.transform.Find("ButtonSubmit").gameObject).onClick = OnLingJiang;
                            }
                        }
                        else
                        {
                            meiriItemTmp.transform.Find("ButtonSubmit").gameObject.SetActive(false);
                            meiriItemTmp.transform.Find("yiling").gameObject.SetActive(false);
                        }
                    }
                    //隐藏模板物品
                    meiriItem.SetActive(false);

                    Rightmeiri.SetActive(true);
                    break;
                case 3:
                    // The second argument decides whether the player is eligible, the fourth is
                    // the tip shown to players who are not, and the last is the reward type sent
                    // when claiming: 3 here, matching reasonCode 3 in setResult.
                    showLibao(data.HighReward, data.is_high_blue == 1, data.LZ_HighRewardGet, "开通蓝钻豪华版即可领取本礼包！", 3);
                    break;
                case 4:
                    showLibao(data.YearReward, data.is_year_blue == 1, data.LZ_YearRewardGet, "开通年费蓝钻即可领取本礼包！", 4);
                    break;
                case 5:
                    // This tab only shows a static description panel. It clones nothing and has no
                    // claim button.
                    Rightdescription.SetActive(true);
                    break;
                case 6:
                    // Each level gift (5, 10, 15, 20) ends in one of three states. If it is
                    // unclaimed and the level is reached, the button shows and is wired. If it is
                    // already claimed, the claimed mark shows. Otherwise both are hidden, which
                    // includes every case where is_blue is not 1.
                    string[] lvlRewardedArr = data.LZ_LvlLibaoGet.Split('|');
                    if (data.is_blue == 1)
                    {
                        if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5)
                        {
                            if (Array.IndexOf(lvlRewardedArr, "5") == -1)
                            {
                                shengjiSubmit1.SetActive(true);
                                shengjiGetted1.SetActive(false);
                                // Stores the gift's level on the button, and OnGetlzsjlb sends
                                // that level with its request.
                                GameObjectData.Get(shengjiSubmit1).SetValue(5);
                                UIEventListener.Get(shengjiSubmit1).onClick = OnGetlzsjlb;
                            }
                            else
                            {
                                shengjiSubmit1.SetActive(false);
                                shengjiGetted1.SetActive(true);
                            }
                        }
                        else
                        {
                            shengjiSubmit1.SetActive(false);
                            shengjiGetted1.SetActive(false);
                        }
                    }
                    else
                    {
                        shengjiSubmit1.SetActive(false);
                        shengjiGetted1.SetActive(false);
                    }

                    if (data.is_blue == 1)
                    {
                        if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10)
                        {
                            if (Array.IndexOf(lvlRewardedArr, "10") == -1)
                            {
                                shengjiSubmit2.SetActive(true);
                                shengjiGetted2.SetActive(false);
                                GameObjectData.Get(shengjiSubmit2).SetValue(10);
                                UIEventListener.Get(shengjiSubmit2).onClick = OnGetlzsjlb;
                            }
                            else
                            {
                                shengjiSubmit2.SetActive(false);
                                shengjiGetted2.SetActive(true);
                            }
                        }
                        else
                        {
                            shengjiSubmit2.SetActive(false);
                            shengjiGetted2.SetActive(false);
                        }
                    }
                    else
                    {
                        shengjiSubmit2.SetActive(false);
                        shengjiGetted2.SetActive(false);
                    }

                    if(data.is_blue == 1)
                    {
                        if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15)
                        {
                            if (Array.IndexOf(lvlRewardedArr, "15") == -1)
                            {
                                shengjiSubmit3.SetActive(true);
                                shengjiGetted3.SetActive(false);
                                GameObjectData.Get(shengjiSubmit3).SetValue(15);
                                UIEventListener.Get(shengjiSubmit3).onClick = OnGetlzsjlb;
                            }
                            else 
                            {
                                shengjiSubmit3.SetActive(false);
                                shengjiGetted3.SetActive(true);
                            }
                        }
                        else 
                        {
                            shengjiSubmit3.SetActive(false);
                            shengjiGetted3.SetActive(false);
                        }
                    }
                    else 
                    {
                        shengjiSubmit3.SetActive(false);
                        shengjiGetted3.SetActive(false);
                    }
                    
                    if (data.is_blue == 1)
                    {
                        if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20)
                        {
                            if (Array.IndexOf(lvlRewardedArr, "20") == -1)
                            {
                                shengjiSubmit4.SetActive(true);
                                shengjiGetted4.SetActive(false);
                                GameObjectData.Get(shengjiSubmit4).SetValue(20);
                                UIEventListener.Get(shengjiSubmit4).onClick = OnGetlzsjlb;
                            }
                            else 
                            {
                                shengjiSubmit4.SetActive(false);
                                shengjiGetted4.SetActive(true);
                            }
                        }
                        else
                        {
                            shengjiSubmit4.SetActive(false);
                            shengjiGetted4.SetActive(false);
                        }
                    }
                    else
                    {
                        shengjiSubmit4.SetActive(false);
                        shengjiGetted4.SetActive(false);
                    }
                    Rightshengji.SetActive(true);
                    break;
                default:
                    // The first tab, and any unknown type, shows the normal gift with reward type
                    // 2.
                    showLibao(data.NormalReward, data.is_blue == 1, data.LZ_NormalRewardGet, "开通蓝钻即可领取本礼包！", 2);
                    break;
            }
        }

        /// <summary>
        /// Shared by the first tab and tabs 3 and 4. It lays out one clone per reward item in a
        /// centered row, then sets the single claim button to one of three states based on canGet
        /// and Getted.
        /// </summary>
        private void showLibao(string Reward, bool canGet, bool Getted, string tips, int RewardType)
        {
            List<CommonItemNum> itemArr = Lib.ArrayUtil.GetItemList(Reward);
            for (int i = 0; i < itemArr.Count; i++)
            {
                //克隆物品
                GameObject libaoItemTmp = GameObject.Instantiate<GameObject>(libaoItem);
                libaoItemTmp.transform.parent = libaoItem.transform.parent;
                // Clones are 200 units apart and centered on the template's x position. For
                // example, with 3 items the offsets are -200, 0 and +200, and with 1 item the
                // clone sits exactly on the template.
                libaoItemTmp.transform.localPosition = new Vector3(libaoItem.transform.localPosition.x - (itemArr.Count - 1) * (float)(100) + i * (float)(200), libaoItem.transform.localPosition.y, 0);
                libaoItemTmp.transform.localEulerAngles = Vector3.zero;
                libaoItemTmp.transform.localScale = Vector3.one;
                libaoItemTmp.SetActive(true);
                cloneGameObject.Add(libaoItemTmp);

                ItemInfo itemId = Items.getItemById(itemArr[i].itemId);
                if (itemId.ID > 0)
	            {
                    libaoItemTmp.transform.Find("img").GetComponent<UISprite>().spriteName = itemId.ImgID.ToString();
                    libaoItemTmp.transform.Find("num").GetComponent<UILabel>().text = itemArr[i].itemNum.ToString();
	            }
                else
	            {
                    libaoItemTmp.transform.Find("img").gameObject.SetActive(false);
                    libaoItemTmp.transform.Find("num").gameObject.SetActive(false);
                }               
            }
            //隐藏模板物品
            libaoItem.SetActive(false);
             
            // When the gift is eligible and unclaimed, the button is clickable and labelled "领取".
            // When it is already claimed, it is grey, disabled and labelled "已领取". When the player
            // is not eligible, it is grey and disabled but still labelled "领取".
            if (canGet && !Getted)
            {
                libaoSubmit.GetComponent<BoxCollider>().enabled = true;
                libaoSubmit.GetComponent<UIButton>().normalSprite = "anniu-xiaohuang";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取";
                // This number is passed to OnLingJiang through GameObjectData.
                GameObjectData.Get(libaoSubmit).SetValue(RewardType);
                UIEventListener.Get(libaoSubmit).onClick = OnLingJiang;
            }
            else if (canGet && Getted)
            { 
                libaoSubmit.GetComponent<BoxCollider>().enabled = false;
                libaoSubmit.GetComponent<UISprite>().spriteName = "anniu-hui";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "已领取";
            }
            else
            {
                libaoSubmit.GetComponent<BoxCollider>().enabled = false;
                libaoSubmit.GetComponent<UISprite>().spriteName = "anniu-hui";
                libaoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取";
            }
            // The tip is set on every render, even when the player can claim, so the hover pop-up
            // always matches the current tab.
            libaoDescInfo.transform.Find("Content").GetComponent<UILabel>().text = tips;

            Rightlibao.SetActive(true);
        }

        /// <summary>
        /// 打开礼包描述
        /// </summary>
        private void openlibaoDesc(GameObject go)
        {
            // Clicking toggles the pop-up, and hovering (below) shows or hides it directly, so
            // hover events can undo a click.
            if (libaoDescInfo.activeSelf)
            {
                libaoDescInfo.SetActive(false);
            }
            else
            {
                libaoDescInfo.SetActive(true);
            }
        }
        

        /// <summary>
        /// 移动礼包描述
        /// </summary>
        private void OnlibaoDesc(GameObject go, bool state)
        {
            // state is true while the pointer is over libaoDesc and false when it leaves.
            if (state)
            {
                libaoDescInfo.SetActive(true);
            }
            else
            {
                libaoDescInfo.SetActive(false);
            }
        }

        /// <summary>
        /// 关闭提示窗口
        /// </summary>
        private void OnCancel(GameObject button)
        {
            // Gives the main panel back and clears instance before destroying the window, so the
            // next Show builds a fresh one. currentType and data are static and are kept.
            HallController.HideMainPanel(false);
            instance = null;
            GameObject.Destroy(this.gameObject);
        }


        /// <summary>
        /// Each tab handler calls Show with its tab number. The window is already open, so Show
        /// only renders the tab again.
        /// </summary>
        private void Onlzxslb(GameObject button)
        {
            QQlanzuan.Show();
        }

        private void Onlzmrlb(GameObject button)
        {
            QQlanzuan.Show(2);
        }

        private void Onlzhhb(GameObject button)
        {
            QQlanzuan.Show(3);
        }

        private void Onnflz(GameObject button)
        {
            QQlanzuan.Show(4);
        }

        private void Onlztq(GameObject button)
        {
            QQlanzuan.Show(5);
        }

        private void Onlzsjlb(GameObject button)
        {
            QQlanzuan.Show(6);
        }

        /// <summary>
        /// 开通服务
        /// </summary>
        private void OnKaiTong(GameObject button)
        {
        }

        /// <summary>
        /// 启动官网
        /// </summary>
        private void OnGuanwang(GameObject button)
        {
            string vipUrl = "http://gamevip.qq.com/?ADTAG=VIP.WEB.RRBY";
            YLog.Log("蓝钻官网url" + vipUrl);
            // Application.OpenURL hands the address to the platform, which normally opens it in
            // the default browser.
            UnityEngine.Application.OpenURL(vipUrl);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void OnLingJiang(GameObject button)
        {
            // The cast assumes the button's stored value is an int set by SetValue in showInfo or
            // showLibao. The reply comes back through setResult.
            int rewordType = (int)GameObjectData.Get(button).Data;
            PackSender.Send_CMD_QQ_LANZUAN_GETLIBAO_REQ(rewordType);
        }

        /// <summary>
        /// 领取等级礼包
        /// </summary>
        private void OnGetlzsjlb(GameObject button)
        {
            // The level stored on the button (5, 10, 15 or 20) is sent with the request. The reply
            // comes back through setResult2.
            int lvl = (int)GameObjectData.Get(button).Data;
            PackSender.Send_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ(lvl);
        }

        /// <summary>
        /// 更新蓝钻数据
        /// </summary>
        public static void setData(QQLanZuanUserInfo dataTmp)
        {
            // Replaces the whole data object and updates the static flags. It does not render
            // anything, so an open window shows the new values only at its next Show.
            data = dataTmp;
            setStatus();
        }

        /// <summary>
        /// 礼包领取结果
        /// </summary>
        public static void setResult(ResultResponse dataTmp)
        {
            // A failure is shown as a toast. The reasonCode check below runs only on success, so
            // codes 1 to 4 mark the matching gift claimed only when isSuccessed is true.
            if (!dataTmp.isSuccessed)
            {
                MessageToast.Show(dataTmp.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            if (dataTmp.isSuccessed && dataTmp.reasonCode == 1)
                data.LZ_DailyRewardGet = true;
            if (dataTmp.isSuccessed && dataTmp.reasonCode == 2)
                data.LZ_NormalRewardGet = true;
            if (dataTmp.isSuccessed && dataTmp.reasonCode == 3)
                data.LZ_HighRewardGet = true;
            if (dataTmp.isSuccessed && dataTmp.reasonCode == 4)
                data.LZ_YearRewardGet = true;
            // The flags are recomputed before the render, so they match the updated data. Show
            // also creates the window again if it was closed when the reply arrived.
            setStatus();
            Show(currentType);
        }

        /// <summary>
        /// 等级礼包领取结果
        /// </summary>
        public static void setResult2(ResultResponse dataTmp)
        {
            if (!dataTmp.isSuccessed)
            {
                MessageToast.Show(dataTmp.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else 
            {
                // The level comes back in reasonCode and is added as a new '|' entry. For example,
                // "5" becomes "5|10", which the split-based checks then treat as levels 5 and 10
                // claimed.
                data.LZ_LvlLibaoGet = data.LZ_LvlLibaoGet + "|" + dataTmp.reasonCode;
            }
            setStatus();
            Show(currentType);
        }

        /// <summary>
        /// Sets hasReward and isLanzuan from data and the player's current level without touching
        /// any UI, so it works with no window open. Its level checks copy those in
        /// setTypeButtonStatus.
        /// </summary>
        private static void setStatus()
        {
            string[] lvlRewardedArr = data.LZ_LvlLibaoGet.Split('|');
            bool lvlRewardGet = false;
            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 5 && Array.IndexOf(lvlRewardedArr, "5") == -1)
                {
                    lvlRewardGet = true;
                }
            }

            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 10 && Array.IndexOf(lvlRewardedArr, "10") == -1)
                {
                    lvlRewardGet = true;
                }
            }

            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 15 && Array.IndexOf(lvlRewardedArr, "15") == -1)
                {
                    lvlRewardGet = true;
                }
            }

            if (data.is_blue == 1)
            {
                if (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= 20 && Array.IndexOf(lvlRewardedArr, "20") == -1)
                {
                    lvlRewardGet = true;
                }
            }
            // hasReward is true when at least one tab would show its dot. Both the daily and
            // normal gifts depend on is_blue.
            if ((data.is_blue == 1 && !data.LZ_DailyRewardGet)
                || (data.is_blue == 1 && !data.LZ_NormalRewardGet) 
                || (data.is_high_blue == 1 && !data.LZ_HighRewardGet)
                || (data.is_year_blue == 1 && !data.LZ_YearRewardGet)
                || lvlRewardGet
                )
            {
                hasReward = true;
            }
            else 
            {
                hasReward = false;
            }

            if (data.is_blue == 1)
            {
                isLanzuan = true;
            }
            else 
            {
                isLanzuan = false;
            }
        } 
    }
}
