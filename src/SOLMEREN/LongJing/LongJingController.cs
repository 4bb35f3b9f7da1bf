/*
 * Exchanges between warhead items and the LongJing balance. The controller pushes one exchange
 * panel and reuses it until the panel's OnExit clears the reference. The panel checks the typed
 * count, and LongJingNet sends one of two requests depending on the direction. Both reply ids go
 * to one handler, which shows the server message and, on success, asks again for the bag and for
 * money. BackLongJingNum stores a money reply's number as the balance and redraws an open panel.
 */
using GalveDor;
using Msg;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.LongJing
{
    /// <summary>The LongJing (dragon crystal) balance used as gold in the JuLong/BingJing modes.</summary>
    public class LongJingModel : Singleton<LongJingModel>
    {
        public long LongJingNum;
    }

    /// <summary>Tops LongJing up by exchanging warhead items for it (or back).</summary>
    public class LongJingController : Singleton<LongJingController>
    {
        private LongJingExchangePanel panel;

        /// <summary>Opens the exchange for the warhead item; toDanTou turns LongJing back into it.</summary>
        public void Show(GameObject go, int itemId, bool toDanTou)
        {
            if (panel == null)
            {
                // The panel is pushed only when none is held, so a second Show with a different
                // item reuses the open panel.
                panel = (LongJingExchangePanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.LongJingExchangePanel, true, false);
            }
            panel.Show(itemId, toDanTou);
        }

        public void CancelPanel()
        {
            // Called from the panel's OnExit; without it, Show would keep using a closed panel.
            panel = null;
        }

        public void BackLongJingNum(GetMoneyRep data)
        {
            LongJingModel.Instance.LongJingNum = data.Number;
            if (panel != null)
            {
                // A balance can arrive while no panel is open; only the model is updated then.
                panel.Refresh();
            }
        }
    }

    public class LongJingNet : Singleton<LongJingNet>
    {
        public LongJingNet()
        {
            // Observers are registered in the constructor, so replies are handled only after
            // Instance has been touched once.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ExchangeDanTouToLongJingRepId, OnExchangeRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ExchangeLongJingToDanTouRepId, OnExchangeRep);
        }

        public void SendExchange(int itemId, int num, bool toDanTou)
        {
            if (toDanTou)
            {
                // toDanTou picks the LongJing-to-item request; otherwise items are turned into
                // LongJing.
                SocketManager.Instance.SendMsg(PCK.ExchangeLongJingToDanTouReqId, new ExchangeLongJingToDanTouReq { ItemId = itemId, Num = num });
            }
            else
            {
                SocketManager.Instance.SendMsg(PCK.ExchangeDanTouToLongJingReqId, new ExchangeDanTouToLongJingReq { ItemId = itemId, Num = num });
            }
        }

        private void OnExchangeRep(byte[] msgData)
        {
            // Both reply ids are parsed with this one message type.
            ExchangeDanTouToLongJingRep rep = SocketManager.ProtoBuf_Deserialize<ExchangeDanTouToLongJingRep>(msgData);
            MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
            // Only Tag 1 triggers the refresh requests; the toast is shown either way.
            if (rep.Tag == 1)
            {
                BagNet.Instance.Send_GetUserBagReq();
                // The money request with argument 8 is expected to bring the new balance back to
                // BackLongJingNum.
                UserInfoNet.Instance.GetUserMoneyReq(8);
            }
        }
    }

    /// <summary>Exchange dialog: the item, how many the bag holds, the LongJing balance and a count.</summary>
    public class LongJingExchangePanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnConfirm;
        public UISprite ItemIcon;
        public UILabel ItemCount;
        public UILabel LongJingCount;
        public UIInput InputNum;

        private int itemId;
        private bool toDanTou;

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
            UIEventListener.Get(BtnConfirm).onClick = OnConfirm;
        }

        public void Show(int item, bool back)
        {
            itemId = item;
            toDanTou = back;
            // The icon sprite name is the item config's PicID as text.
            ItemIcon.spriteName = CfgModel.Instance.GetCfgItem(item).PicID.ToString();
            Refresh();
        }

        public void Refresh()
        {
            // Shows the bag count for the item and the stored LongJing balance, both read fresh
            // from the models on each call.
            ItemCount.SetText(UserItemsModel.Instance.GetCountById(itemId).ToString());
            LongJingCount.SetText(LongJingModel.Instance.LongJingNum.ToString());
        }

        private void OnConfirm(GameObject go)
        {
            int num;
            // Non-numeric text, zero and negative counts are rejected before anything is sent; for
            // example, "5" sends 5 and "-5" shows the toast.
            if (!int.TryParse(InputNum.value, out num) || num <= 0)
            {
                MessageToast.Show("请输入数量");
                return;
            }
            LongJingNet.Instance.SendExchange(itemId, num, toDanTou);
        }

        public override void OnExit()
        {
            LongJingController.Instance.CancelPanel();
        }
    }
}
