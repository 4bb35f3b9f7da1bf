/*
 * Shows the player's profile and a bag grid in one popup. show() hides the main panel and builds
 * the window once under the UI root. It then reassigns the depths of the outer panel and the
 * right-hand panel, fills the profile from UserInfo.Role and rebuilds the grid. setEmptyGird
 * clones BagItem into empty cells and calls showBag when the user owns items. showBag fills those
 * cells, and clicking a cell marks it chosen and passes its ItemInfo to showItem. Handlers that
 * leave the window go through OnClose, which clears the static instance, syncs the main panel's
 * title sprite and shows the main panel again.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.Model;
using System.Collections.Generic;
using Demo.Common.View;
using System;

namespace Demo.Common.View
{
    public class Window_UserInfo : MonoBehaviour
    {
        /// <summary>
        /// The open window, or null; GetOne() returns null in that case.
        /// </summary>
        public static GameObject instance = null;

        public GameObject zhezhao;
        public GameObject BtnClose;
        public GameObject BindingPhone;
        public GameObject ChangeNick;
        public GameObject ChangeTitle;
        public GameObject ChangeAvatar;
        public GameObject BtnVIP;

        public GameObject Avatar;
        public GameObject Nick;
        public GameObject Vip;
        public GameObject Level;
        public GameObject UserTitle;
        public GameObject ID;
        public GameObject ProgressBar;

        public GameObject BagItem;
        private string my_nick;
        private string my_sex;
        /// <summary>
        /// Filled by showUserInfo and passed to the avatar window by OnChangeAvatar.
        /// </summary>
        private UInt32 my_avatar;
        private int my_vip;
        private long my_level;

        /// <summary>
        /// Cells built by setEmptyGird, indexed in the order showBag fills them.
        /// </summary>
        private List<GameObject> gameObjectItems = new List<GameObject>();
        /// <summary>
        /// Number of empty cells cloned on each rebuild.
        /// </summary>
        private int cellNum = 36;

        // Use this for initialization


        void Start() {

            // Hides the nickname button for two specific SDK platform strings.
            if (SdkConnect.SdkOthers.getsdkSP() == "vivo" || SdkConnect.SdkOthers.getsdkSP() == "bydjs_self_huawei") 
            {
                ChangeNick.SetActive(false);
            }

            if (SdkConnect.SdkOthers.getCpsID() == 23)//不需要绑定手机
            {
                BindingPhone.SetActive(false);
            }

            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BindingPhone).onClick = OnBindingPhone;
            UIEventListener.Get(ChangeNick).onClick = OnChangeNick;
            UIEventListener.Get(ChangeTitle).onClick = OnChangeTitle;
            UIEventListener.Get(BtnVIP).onClick = OnVIP;
            UIEventListener.Get(ChangeAvatar).onClick = OnChangeAvatar;

            SoundCommon.PlayUiCloseOpen();
        }

        void OnChangeAvatar(GameObject go)
        {
            Window_ChangeAvatar.show(my_avatar);
        }

        void OnVIP(GameObject go)
        {
        }

        void OnChangeNick(GameObject button)
        {
            // The item with ID 31 must exist in itemMap with a positive count; both a missing key
            // and a zero count show the same toast.
            int itemid = 31;
            if (UserItems.itemMap.ContainsKey(itemid))
            {
                if (UserItems.itemMap[itemid].Count > 0)
                {
                    // The profile window closes before the rename window opens.
                    OnClose(button);
                    Window_ChangeNick.show();
                } else
                {
                    MessageToast.Show("背包内没有改名卡，无法修改昵称", MessageToast.speed.normal, "[73BDEE]");
                }
            } else
            {
                MessageToast.Show("背包内没有改名卡，无法修改昵称", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        void OnBindingPhone(GameObject go)
        {
            OnClose(go);
            Window_BindPhone.show();
        }
        void OnChangeTitle(GameObject btu)
        {
            // OnClose ignores its argument, so null is passed; the main panel is hidden again
            // after OnClose re-showed it.
            OnClose(null);
            Window_UserTitlePanel.Show();
            HallController.HideMainPanel(true);
        }

        public static Window_UserInfo GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_UserInfo>();
        }


        public static void show()
        {
            if (instance == null)
            {
                // The main panel is hidden only when the window is first created.
                HallController.HideMainPanel(true);
                GameObject asset = ResManager.getOne().Load(ResKey.Common_Window_UserInfoPanel) as GameObject;
                instance = GameObject.Instantiate(asset);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }
            // Depth and sorting order are reassigned on every call, including when the window
            // already exists.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // The Body/Right child has its own UIPanel, so it needs its own depth and sorting
            // order.
            instance.transform.Find("Body/Right").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("Body/Right").GetComponent<UIPanel>().sortingOrder = 400;

            // Both refreshes run on every show(), so reopening re-reads the role and rebuilds the
            // grid.
            GetOne().showUserInfo();
            GetOne().setEmptyGird();
        }

        public void showUserInfo()
        {
            my_nick = UserInfo.Role.NickName;
            my_avatar = UserInfo.Role.Avatar;
            my_sex = UserInfo.Role.Sex.ToString();
            my_vip = UserInfo.Role.viplv;
            my_level = UserInfo.Role.exp;
            
            Avatar.GetComponent<UISprite>().spriteName = UserInfo.Role.Avatar.ToString();
            Nick.GetComponent<UILabel>().text = UserInfo.Role.NickName;
            Vip.GetComponent<UISprite>().spriteName = UserInfo.Role.viplv.ToString();
            ID.GetComponent<UILabel>().text = UserInfo.Role.Id.ToString();

            var cLvlConfig = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);
            // Both title widgets are hidden first, then exactly one is shown: the sprite named by
            // UserTitleData when TitleId > 0, otherwise the label.
            UserTitle.transform.Find("Lable_UserTitle").gameObject.SetActive(false);
            UserTitle.transform.Find("Sprite_UserTitle").gameObject.SetActive(false);
            if (UserInfo.Role.TitleId > 0)
            {
                UserTitle.transform.Find("Sprite_UserTitle").gameObject.SetActive(true);
                UserTitle.transform.Find("Sprite_UserTitle").GetComponent<UISprite>().spriteName = DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
            }
            else
            {
                UserTitle.transform.Find("Lable_UserTitle").gameObject.SetActive(true);
            }
            Level.GetComponent<UILabel>().text = "等级"+ cLvlConfig.lvl;
            float progressbar = 0;

            if (UserInfo.GetExpLevelConfig().ContainsKey(cLvlConfig.lvl + 1))
            {
                progressbar = UserInfo.Role.exp * 1f / UserInfo.GetExpLevelConfig()[cLvlConfig.lvl + 1].exp;
                // The label shows total exp over the next level's threshold exp.
                ProgressBar.transform.Find("Label").GetComponent<UILabel>().text = UserInfo.Role.exp + "/"+ UserInfo.GetExpLevelConfig()[cLvlConfig.lvl + 1].exp;
                // Progress within the current level, e.g. current threshold 100, next 300 and exp
                // 200 give (200-100)/(300-100) = 0.5.
                progressbar = (UserInfo.Role.exp - cLvlConfig.exp) * 1f / (UserInfo.GetExpLevelConfig()[cLvlConfig.lvl + 1].exp - cLvlConfig.exp);

            }
            else
            {
                // With no entry for the next level the bar is full, and the label shows exp over
                // the current level's threshold.
                progressbar = 1F;
                ProgressBar.transform.Find("Label").GetComponent<UILabel>().text = UserInfo.Role.exp + "/" + UserInfo.GetExpLevelConfig()[(int)cLvlConfig.lvl].exp;
            }

            // Scales the fraction to a 390-pixel width, e.g. 0.5 becomes 195.
            ProgressBar.transform.Find("Sprite").GetComponent<UISprite>().width = Convert.ToInt32(progressbar * 390);

            // The binding button is hidden when the channel has binding turned off or the phone is
            // already bound.
            if ((Window_BindPhone.getCpsIsOpenBindPhone() == false) || UserInfo.Role.isBindPhone == true)
            {
                BindingPhone.SetActive(false);
            }
        }

        void setEmptyGird()
        {
            // Earlier cells are destroyed first, so repeated show() calls don't stack duplicate
            // cells.
            for (int i = 0; i < gameObjectItems.Count; i++)
            {//先要销毁后创建
                GameObject.Destroy(gameObjectItems[i]);
            }
            gameObjectItems.Clear();

            for (int i = 0; i < cellNum; i++)
            {
                GameObject go = Instantiate(BagItem);
                go.transform.parent = BagItem.transform.parent;
                // Placed far off-screen until the grid repositions it.
                go.transform.localPosition = new Vector3(-4000, -2000, 0);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                gameObjectItems.Add(go);

                
                go.SetActive(true);
                // Disables every child, then re-enables only Bg, leaving an empty-looking slot.
                foreach (Transform tran in go.transform)
                {
                    tran.gameObject.SetActive(false);
                }
                go.transform.Find("Bg").gameObject.SetActive(true);
            }
            BagItem.SetActive(false);
            // Asks the NGUI grid to lay out the new cells.
            BagItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;


            //检测背包信息
            if (UserItems.userItems.Count > 0)
            {
                // Runs only when the user owns items; otherwise the cells stay empty and nothing
                // is selected.
                GetOne().showBag();
            }
        }

        public void showBag()
        {
            int i = 0;
            // i advances only when an item is placed, so shown items fill cells in itemList order
            // with no gaps.
            foreach (ItemInfo itemInfo in Items.itemList)

            { 
                // Items beyond the last cell are skipped.
                if (i >= gameObjectItems.Count)
                {

                }
                else
                {
                    int count = UserItems.GetCountById(itemInfo.ID);
                    if (count > 0)
                    {
                        gameObjectItems[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
                        // The frame sprite name uses integer division, e.g. FrameLevel 250 gives
                        // (250+100)/100 = 3 and FrameLevel 0 gives 1.
                        gameObjectItems[i].transform.Find("Bg").GetComponent<UISprite>().spriteName = ((itemInfo.FrameLevel + 100) / 100).ToString();
                        gameObjectItems[i].transform.Find("Icon").gameObject.SetActive(true);
                        gameObjectItems[i].transform.Find("Num").GetComponent<UILabel>().text = "" + count;
                        gameObjectItems[i].transform.Find("Num").gameObject.SetActive(true);

                        UIEventListener.Get(gameObjectItems[i].transform.Find("Icon").gameObject).onClick = OnClickItem;
                        // Attaches the ItemInfo to the icon so OnClickItem can read it back.
                        GameObjectData.Get(gameObjectItems[i].transform.Find("Icon").gameObject).SetValue(itemInfo);

                        // TipsNew appears for use-type 4 items whose level and VIP limits the
                        // player meets, and for item ID 15.
                        if ((itemInfo.UseType == 4 && (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= itemInfo.LevelLimit && UserInfo.Role.viplv >= itemInfo.UseLimitVip)) || itemInfo.ID == 15)
                        {
                            gameObjectItems[i].transform.Find("TipsNew").gameObject.SetActive(true);

                        }
                        i++;
                    }
                    else
                    {
                        // Unowned items take a cell only if AllowBuyInBag is set, and show a count
                        // of 0 and the buy tip.
                        if (itemInfo.AllowBuyInBag)
                        {
                            gameObjectItems[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
                            gameObjectItems[i].transform.Find("Bg").GetComponent<UISprite>().spriteName = ((itemInfo.FrameLevel + 100) / 100).ToString();
                            gameObjectItems[i].transform.Find("Icon").gameObject.SetActive(true);
                            gameObjectItems[i].transform.Find("Num").GetComponent<UILabel>().text = "" + 0;
                            gameObjectItems[i].transform.Find("TipsBuy").gameObject.SetActive(true);

                            UIEventListener.Get(gameObjectItems[i].transform.Find("Icon").gameObject).onClick = OnClickItem;
                            GameObjectData.Get(gameObjectItems[i].transform.Find("Icon").gameObject).SetValue(itemInfo);
                            i++;
                        }
                    }
                }
            }
            // Selects the first cell by default; this expects cell 0 to have been filled with an
            // item.
            GetOne().OnClickItem(gameObjectItems[0].transform.Find("Icon").gameObject);
        }
        void OnClickItem(GameObject Go)
        {
            // Clears Choose on every cell, then sets it on the clicked icon's parent cell.
            foreach (GameObject tmp in gameObjectItems)
            {
                tmp.transform.Find("Choose").gameObject.SetActive(false);
            }
            Go.transform.parent.Find("Choose").gameObject.SetActive(true);

            ItemInfo itemInfo = (ItemInfo)GameObjectData.Get(Go).GetValue();
            GetOne().showItem(itemInfo);
        }

        public void showItem(ItemInfo itemInfo)
        {
            // Looks up the mall entry for the item's GoodsId, the item used as its cost and the
            // owned count.
            MallConfig mallConfig = MallGoods.getMallGoodsById(itemInfo.GoodsId);
            ItemInfo costItem = Items.getItemById(mallConfig.costType);

            int count = UserItems.GetCountById(itemInfo.ID);


            if (itemInfo.FrameLevel == 2)
            {//背景框为高亮
                
            }
            else if (itemInfo.FrameLevel == 3)
            {//背景框为动效

            }
            else if (itemInfo.FrameLevel == 4)
            {//背景框为VIP专属

            }
            else
            {

            }
        }

        void OnClose(GameObject button)
        {
            // The static field is cleared before Destroy, so GetOne() returns null from here on.
            instance = null;
            Destroy(gameObject);
            // The main panel's title sprite is hidden for "userTitle_0" and otherwise set to the
            // current title name.
            if (DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle == "userTitle_0")
            {
                Window_MainPanel.sprite_UserTitle.gameObject.SetActive(false);
            }
            else
            {
                Window_MainPanel.sprite_UserTitle.gameObject.SetActive(true);
                Window_MainPanel.sprite_UserTitle.spriteName = DevelopEngine.MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
            }
            // Shows the main panel that show() hid.
            HallController.HideMainPanel(false);
            SoundCommon.PlayUiCloseOpen();
        }
    }
}
