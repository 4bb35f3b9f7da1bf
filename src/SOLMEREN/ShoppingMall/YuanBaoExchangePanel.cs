/*
 * Lets the player turn the third currency (Money3) into gold or diamonds through mall goods 191
 * and 192. Each side keeps a quantity that the minus, plus and max buttons change through setNum,
 * which picks the side from the button's MallTypeTag. The exchange button stores RefreshExchangeYB
 * in the controller's dicFinishBuy under the goods id and sends the buy request. The refresh sets
 * both quantities back to 1 and closes the panel when Money3 is zero. One instance is kept in a
 * static field, which Show creates and OnClose clears.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.ShoppingMall
{
    public class YuanBaoExchangePanel : BasePanel
    {

        public UILabel yuanBaoNum;
        public GameObject btnGoldReduce, btnGoldPlus, btnGoldMax;
        public UILabel goldNum, exGoldNum;
        public GameObject btnZuanShiReduce, btnZuanShiPlus, btnZuanShiMax;
        public UILabel zuanShiNum, exZuanShiNum;

        public GameObject btnExchangeGold, btnExchangeZuanShi;
        public GameObject btnClose;

        int useGoldNum = 1;
        int useZuanShiNum = 1;
        /// <summary>
        /// The field initializer reads Money3 when the component is created. ShowMoneyNum reads it
        /// again on each UserInfoChange event.
        /// </summary>
        long maxNum = UserInfoModel.Instance.UserInfo.Money3;
        int mallTag = 10;


        private void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnGoldReduce).onClick = OnGoldReduceNum;
            UIEventListener.Get(btnZuanShiReduce).onClick = OnShellReduceNum;

            UIEventListener.Get(btnGoldMax).onClick = OnBtnMax;
            UIEventListener.Get(btnZuanShiMax).onClick = OnBtnMax;

            UIEventListener.Get(btnGoldPlus).onClick = OnGoldPlusNum;
            UIEventListener.Get(btnZuanShiPlus).onClick = OnShellPlusNum;
            UIEventListener.Get(btnExchangeGold).onClick = OnBtnExchageYB;
            UIEventListener.Get(btnExchangeZuanShi).onClick = OnBtnExchageYB;
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, ShowMoneyNum);

        }
        /// <summary>
        /// Shared by all instances. Show instantiates the prefab under the UI canvas only while it
        /// is null, and OnClose sets it back to null so the next Show builds a new panel.
        /// </summary>
        static GameObject instance = null;
        public static BasePanel Show()
        {
            if (instance == null)
            {
                instance = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.YuanBaoExchangePanel))) as GameObject;
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
            }
            YuanBaoExchangePanel panel = instance.GetComponent<YuanBaoExchangePanel>();
            return panel;
        }

        void ShowMoneyNum(object o = null)
        {
            maxNum = UserInfoModel.Instance.UserInfo.Money3;
            yuanBaoNum.SetText(maxNum.ToString());
            // A Money3 of zero closes the panel. Both quantities are then set back to 1, and the
            // gold side shows 500 for one unit.
            if (maxNum == 0)
            {
                OnClose(null);
            }
            useGoldNum = 1;
            useZuanShiNum = 1;
            exGoldNum.SetText("1");
            exZuanShiNum.SetText("1");
            goldNum.SetText("500");
            zuanShiNum.SetText("1");
        }

        public void RefreshExchangeYB(int goodsId)
        {
            ShowMoneyNum();
        }

        /// <summary>
        /// 点击兑换按钮
        /// </summary>
        /// <param name="button"></param>
        void OnBtnExchageYB(GameObject button)
        {
            Cfg_Mall data = new Cfg_Mall();
            //兑换的次数数;
            int num = 1;
            //C/S中的 ID
            int mallId = 191;
            // The button's MallTypeTag picks the side. When Money3 covers the quantity, the goods
            // config is loaded and its title is set to the amount received, so 3 units on the gold
            // side give 1500 plus the translated gold word.
            if (button.GetComponent<MallTypeTag>().mallType == MallType.Gold)
            {
                if (UserInfoModel.Instance.UserInfo.Money3 >= useGoldNum)
                {
                    //金币
                    mallId = 191;
                    data = CfgModel.Instance.GetCfgMall(191);
                    data.GoodsTitle = useGoldNum * 500 + YLanguage.Translate("金币");
                    num = useGoldNum;
                }

            }
            else
            {
                if (UserInfoModel.Instance.UserInfo.Money3 >= useZuanShiNum)
                {
                    mallId = 192;
                    data = CfgModel.Instance.GetCfgMall(192);
                    data.GoodsTitle = useZuanShiNum + YLanguage.Translate("钻石");
                    num = useZuanShiNum;
                }

            }
            // RefreshExchangeYB is stored under mallId in dicFinishBuy before the request goes
            // out, so it is already registered when the reply arrives.
            ShoppingMallController.Instance.dicFinishBuy[mallId] = RefreshExchangeYB;
            ShoppingMallController.Instance.SendGoodsReq(data, num);
        }

        void OnGoldReduceNum(GameObject button)
        {
            if (useGoldNum > 1)
            {
                setNum(useGoldNum - 1, (int)button.GetComponent<MallTypeTag>().mallType);
            }
        }
        void OnGoldPlusNum(GameObject button)
        {
            // Plus is bounded by maxNum, the Money3 balance read most recently.
            if (useGoldNum < maxNum)
            {
                setNum(useGoldNum + 1, (int)button.GetComponent<MallTypeTag>().mallType);
            }
        }

        void OnShellReduceNum(GameObject button)
        {
            if (useZuanShiNum > 1)
            {
                setNum(useZuanShiNum - 1, (int)button.GetComponent<MallTypeTag>().mallType);
            }
        }
        void OnShellPlusNum(GameObject button)
        {
            if (useZuanShiNum < maxNum)
            {
                setNum(useZuanShiNum + 1, (int)button.GetComponent<MallTypeTag>().mallType);
            }
        }

        void OnBtnMax(GameObject button)
        {
            // Max sets that side's quantity to the whole balance, cast to int.
            setNum((int)maxNum, (int)button.GetComponent<MallTypeTag>().mallType);
        }

        /// <summary>
        /// A tag of 3 updates the gold side and any other tag updates the diamond side. The gold
        /// side shows the unit count and the count times 500, so 4 units show 2000.
        /// </summary>
        void setNum(int data = 1, int mallTag = 3)
        {
            if (mallTag == 3)
            {
                useGoldNum = data;
                goldNum.SetText((useGoldNum * 500).ToString());
                exGoldNum.SetText(useGoldNum.ToString());
            }
            else
            {
                useZuanShiNum = data;
                zuanShiNum.SetText(useZuanShiNum.ToString());
                exZuanShiNum.SetText(useZuanShiNum.ToString());
            }
        }

        void OnClose(GameObject go)
        {
            // Clearing the static instance lets Show create a new panel, and the controller is
            // then told the exchange panel has closed.
            Destroy(this.gameObject);
            instance = null;
            ShoppingMallController.Instance.CancleYuanBaoExchangePanel();
        }

        private void OnDestroy()
        {
            // Removes the Start registration, so user-info changes stop reaching this panel.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, ShowMoneyNum);
        }

    }
}
