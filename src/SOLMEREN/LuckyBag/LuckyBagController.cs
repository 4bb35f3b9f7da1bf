/*
 * Lucky bag data and its red-dot state. The model takes the first good of the XingYunFuDai mall
 * type from ShoppingMallModel and turns its Detail into reward items. LuckyBagNet asks for the
 * remaining time on every UserEnter event and stores the reply, then posts the red-dot state (1 or
 * 0) taken from the controller. The controller keeps a single panel, cleared again through
 * CancleLuckyBagPanel.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.LuckyBag
{
    /// <summary>The lucky bag (mall type XingYunFuDai): its goods, rewards and remaining time.</summary>
    public class LuckyBagModel : Singleton<LuckyBagModel>
    {
        public long LuckyBagRemainTime;

        public Cfg_Mall CfgLuckyBag
        {
            get
            {
                List<Cfg_Mall> goods = ShoppingMallModel.Instance.GetGoodsSortByMallType((int)MallType.XingYunFuDai);
                // With no goods of that type the property returns default(Cfg_Mall).
                return goods.Count > 0 ? goods[0] : default(Cfg_Mall);
            }
        }

        /// <summary>The bag's contents, from the goods' Detail ("id:count|id:count").</summary>
        public List<LuckyBagItem> GetRewardItems()
        {
            List<LuckyBagItem> items = new List<LuckyBagItem>();
            // Detail is split into item/count pairs by ArrayUtil.GetItemList.
            foreach (CommonItemNum item in SOLMEREN.Lib.ArrayUtil.GetItemList(CfgLuckyBag.Detail))
            {
                // Counts are narrowed from long to int for LuckyBagItem.
                items.Add(new LuckyBagItem { itemId = item.itemId, itemNum = (int)item.itemNum });
            }
            return items;
        }
    }

    public class LuckyBagNet : Singleton<LuckyBagNet>
    {
        public LuckyBagNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.XingYunFuDaiRemainTimeRepId, OnRemainTimeRep);
            // The remaining time is requested again on each UserEnter event.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o => SendLuckyBagRemainTime());
        }

        public void SendLuckyBagRemainTime()
        {
            SocketManager.Instance.SendMsg(PCK.XingYunFuDaiRemainTimeReqId, new XingYunFuDaiRemainTimeReq());
        }

        private void OnRemainTimeRep(byte[] msgData)
        {
            XingYunFuDaiRemainTimeRep rep = SocketManager.ProtoBuf_Deserialize<XingYunFuDaiRemainTimeRep>(msgData);
            LuckyBagModel.Instance.LuckyBagRemainTime = rep.RemainTime;
            // The red dot is posted as 1 when time remains, else 0.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LuckyBagRedDotStatusChange, LuckyBagController.Instance.IsShowRedDot() ? 1 : 0);
        }
    }

    public class LuckyBagController : Singleton<LuckyBagController>
    {
        private LuckyBagPanel panel;

        public void ShowLuckyBagPanel()
        {
            if (panel == null)
            {
                // The panel is pushed only once, then reused until CancleLuckyBagPanel clears it.
                panel = (LuckyBagPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.LuckyBagPanel, true, false);
            }
            panel.Show();
        }

        public void CancleLuckyBagPanel()
        {
            panel = null;
        }

        /// <summary>The bag can still be bought.</summary>
        public bool IsShowRedDot()
        {
            // A remaining time of zero or less hides the red dot.
            return LuckyBagModel.Instance.LuckyBagRemainTime > 0;
        }
    }
}
