/*
 * Lets the player move one kind of item between their own bag and the guild storehouse. Show(type,
 * itemId) opens or reuses the single panel and stores the mode (1 deposits, anything else
 * withdraws) and the item. SetContent then fills the icon, name and title, shows the button for
 * that mode and sets a starting amount. The plus and minus buttons step the amount in SelectNum by
 * the item's TradeCount, capped by the current holding. The mode's button parses SelectNum and
 * sends a GuildNet request. The static instance field links Show, GetOne and Close, and it is
 * cleared whenever the panel closes, so the next Show pushes a new panel.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using Msg;
using UnityEngine;

namespace SOLMEREN.Guild
{
    // 公会物品存入取出面板
    public class GuildSeveGetItemPanel : BasePanel
    {
        public GameObject BtnClose;

        public UISprite ItemIcon;
        public UILabel ItemName;
        public UILabel ItemNum;
        public UILabel SelectNum;
        public UILabel NumTitle;

        public GameObject BtnMin;
        public GameObject BtnAdd;

        public GameObject ButtonSeve;
        public GameObject ButtonGet;

        // 操作类型
        // 1 存入 2 取出
        private int type;

        // 道具id
        private int itemId;

        private static GuildSeveGetItemPanel instance = null;

        // Use this for initialization
        void Start()
        {
            // UIEventListener expects a handler that takes a GameObject, so this binds the private
            // Close(GameObject) overload rather than the static one.
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(ButtonSeve).onClick = onButtonSeve;
            UIEventListener.Get(ButtonGet).onClick = onButtonGet;
            UIEventListener.Get(BtnMin).onClick = onBtnMin;
            UIEventListener.Get(BtnAdd).onClick = onBtnAdd;

            // Unity runs Start once per instance, before its first frame and after Show has
            // already set type and itemId. ItemNum therefore shows the holding for that mode at
            // that moment: the bag count when depositing, the storehouse count otherwise.
            long count;
            if (type == 1)
            {
                count = Singleton<UserItemsModel>.Instance.GetCountById(itemId);
            }
            else
            {
                count = Singleton<GuildModel>.Instance.GetCangKuItemNum(itemId);
            }
            ItemNum.text = count.ToString();
        }

        /// <summary>
        /// 打开
        /// </summary>
        public static void Show(int type, int itemId)
        {
            // Reuses the open panel when there is one; only the first call pushes a new panel
            // through UIManager.
            if (instance == null)
            {
                instance = (GuildSeveGetItemPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildSeveGetItem, true, true);
            }
            // Both fields are set before SetContent because it reads type and itemId.
            GetOne().type = type;
            GetOne().itemId = itemId;
            GetOne().SetContent();
        }

        private void SetContent()
        {
            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(itemId);
            ItemIcon.spriteName = cfg.PicID.ToString();
            ItemName.text = cfg.ItemName;
            if (type == 1)
            {
                ButtonSeve.SetActive(true);
                ButtonGet.SetActive(false);
                NumTitle.text = "本次存入数量";

                // The starting amount is one TradeCount step if the bag holds at least that many,
                // else 0. With TradeCount 10, a holding of 7 starts at 0 and a holding of 25
                // starts at 10.
                if (Singleton<UserItemsModel>.Instance.GetCountById(itemId) < cfg.TradeCount)
                {
                    SelectNum.text = "0";
                }
                else
                {
                    SelectNum.text = cfg.TradeCount.ToString();
                }
            }
            else
            {
                ButtonSeve.SetActive(false);
                ButtonGet.SetActive(true);
                NumTitle.text = "本次取出数量";
                // Same starting rule as for deposits, measured against the guild storehouse count.
                if (Singleton<GuildModel>.Instance.GetCangKuItemNum(itemId) < cfg.TradeCount)
                {
                    SelectNum.text = "0";
                }
                else
                {
                    SelectNum.text = cfg.TradeCount.ToString();
                }
            }
        }

        public static GuildSeveGetItemPanel GetOne()
        {
            return instance;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public static void Close()
        {
            // Does nothing when no panel is open.
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        private void Close(GameObject go)
        {
            // Clearing the static reference first makes the next Show push a fresh panel instead
            // of reusing this closing one.
            instance = null;
            UIManager.GetInstance.CloseWin(this, false);
        }

        /// <summary>
        /// 存入
        /// </summary>
        /// <param name="go"></param>
        void onButtonSeve(GameObject go)
        {
            if (itemId <= 0)
            {
                return;
            }
            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(itemId);
            // SelectNum only ever holds numbers written by this class, so the parse reads back the
            // amount the player chose.
            long count = long.Parse(SelectNum.text);
            if (count <= 0)
            {
                MessageToast.Show("未达到最低存入限制", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // A deposit needs a bound phone; otherwise the binding panel opens and nothing is
            // sent.
            if (Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.IsBindPhone != 1)
            {
                Singleton<BindingPhone.BindingPhoneController>.Instance.Show(2);
                return;
            }
            // The request goes out only from the confirm button. count is fixed at click time,
            // while itemId is read from the field when the player confirms.
            MessageBox.Show(
               YLanguage.Format("[30ff00ff]本次存放{0}数量:{1}[-]\n道具一旦存入,公会其他任意成员都可提取,确定要存入吗？", cfg.ItemName, count),
               MessageBox.ButtonType.Back_Confirm,
               MessageBox.Skin.Normal,
               "取消", null, null, "取消", null, null, "确定", (GameObject g2) =>
               {
                   GuildCangkuItemSaveReq req = new GuildCangkuItemSaveReq();
                   req.ItemId = itemId;
                   req.ItemNum = count;
                   Singleton<GuildNet>.Instance.Send_CMD_GUILD_CANGKU_ITEM_SAVE_REQ(req);
               }, null
            );
        }
        /// <summary>
        /// 取出
        /// </summary>
        /// <param name="go"></param>
        void onButtonGet(GameObject go)
        {
            if (itemId <= 0)
            {
                return;
            }
            // Withdrawal skips the phone check and the confirmation box and sends at once.
            long count = long.Parse(SelectNum.text);
            if (count <= 0)
            {
                MessageToast.Show("未达到最低取出限制", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            GuildCangkuItemGetReq req = new GuildCangkuItemGetReq();
            req.ItemId = itemId;
            req.ItemNum = count;
            Singleton<GuildNet>.Instance.Send_CMD_GUILD_CANGKU_ITEM_GET_REQ(req);
        }

        void onBtnMin(GameObject go)
        {
            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(itemId);
            // Steps down by one TradeCount and clamps at 0, without rounding: with TradeCount 10,
            // 30 becomes 20 and 5 becomes 0.
            long count = long.Parse(SelectNum.text);
            count = count - cfg.TradeCount;
            if (count > 0)
            {
                SelectNum.text = count.ToString();
            }
            else
            {
                SelectNum.text = "0";
            }
        }

        void onBtnAdd(GameObject go)
        {
            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(itemId);
            long count = long.Parse(SelectNum.text);
            // Steps up by one TradeCount. When that passes the holding for the current mode, the
            // amount drops to the largest multiple of TradeCount not above the holding, using
            // integer division.
            count = count + cfg.TradeCount;
            if (type == 1)
            {
                if (count > Singleton<UserItemsModel>.Instance.GetCountById(itemId))
                {
                    // Example: TradeCount 10, bag holds 35, SelectNum 30. The new 40 exceeds 35,
                    // so 35 / 10 * 10 gives 30 and the amount stays at 30.
                    SelectNum.text = (Singleton<UserItemsModel>.Instance.GetCountById(itemId) / cfg.TradeCount* cfg.TradeCount).ToString();
                }
                else
                {
                    SelectNum.text = count.ToString();
                }
            }
            else
            {
                if (count > Singleton<GuildModel>.Instance.GetCangKuItemNum(itemId))
                {
                    SelectNum.text = (Singleton<GuildModel>.Instance.GetCangKuItemNum(itemId) / cfg.TradeCount* cfg.TradeCount).ToString();
                }
                else
                {
                    SelectNum.text = count.ToString();
                }
            }
            // Reaching 0 here means the holding is below one TradeCount, so a toast tells the
            // player the quantity is short.
            if (SelectNum.text == "0")
            {
                MessageToast.Show(YLanguage.Format("数量不足{0}个", cfg.TradeCount), MessageToast.speed.normal, "FFFFFF");
                return;
            }
        }
    }
}
