/*
 * Renders one mall tile in one of two layouts: ordinary goods through SetData, or timed gift packs
 * through SetData_LB. Both go through ShowController, which hides both roots and then fills and
 * shows one. Ordinary goods get a name, icon, bonus tips, price and time tag, while gift packs get
 * a price or button-panel view, an icon, a countdown and click handlers. Prices read the shared
 * super-coupon data from ShoppingMallModel, and bonus amounts combine config, activity and VIP
 * rates. Update ticks the gift countdown and asks the model to drop the pack once it reaches zero.
 */
using UnityEngine;
using System;
using GalveDor;

using SOLMEREN.Common;
using SOLMEREN.Common.View;

using SOLMEREN.ChangeCannon;


using SOLMEREN.Lib;

using SOLMEREN.Bag;
using DG.Tweening;
using SOLMEREN.VIP;
using SOLMEREN.LuckyBag;
using SOLMEREN.FirstBuyRecharge;

namespace SOLMEREN.ShoppingMall
{
    public class MallGoodsItemPanel : BasePanel
    {
		public Cfg_Mall itemData;
        public UILabel goodsName;
        public UISprite goodsIcon;

        public GameObject additonal;
        public GameObject hotBuy;
        public GameObject doubleProfits;
        public GameObject huoDong;
        public UILabel   activityRate;
        public GameObject timeTag;
        public GameObject spr_LongTime;
        public GameObject spr_LimitTime;
        public UILabel price;
        public UILabel allPrice;
        public GameObject imageYB;
        public GameObject textYuan;
        public GameObject tips_GiveMore;
        public UILabel lab_MoreName;
        public UILabel lab_MoreNum;
        public GameObject tips_GiveGift;
        public UILabel lab_GiftNum;
        public UISprite spr_GiftIcon;

        public GameObject Cannon;
        public UILabel CannonTime;
        public UISprite VipAddMark;
        /// <summary>
        /// Bonus rate on a scale where 10000 adds an extra 100% of GiveItemNum; it is recomputed on
        /// every SetAdditionalTips call.
        /// </summary>
        float extraRate = 0f;

        [HideInInspector]
        public bool isLiBao = false;
        public GameObject goodsItem;
        public GameObject liBaoItem;
        public GameObject priceGo;
        public GameObject btnPanelGo;

        public Cfg_LiBao itemData_LB;
        public UILabel liBaoName;
        public UISprite liBaoIcon;

        public UILabel price_LB;
        public UILabel allPrice_LB;
        public GameObject imageYB_LB;
        public GameObject textYuan_LB;
        public UILabel remainSec;

        /// <summary>
        /// 初始化普通小碟的数据
        /// </summary>
        /// <param name="data"></param>
        public void SetData(Cfg_Mall data)
        {
            itemData = data;
            isLiBao = false;
            ShowController();
        }

        public void Show()
        {       
            SetName();
            SetGoodsIcon();
            SetPrice();
            SetAdditionalTips();
            SetTimeTag();
        }

        void SetName()
        {
            goodsName.SetText(itemData.GoodsTitle);
        }

        void SetGoodsIcon()
        {
            goodsIcon.spriteName = "g_" + itemData.PicId;
            SetCannonInfo();
        }

        void SetCannonInfo()
        {
            // Only cannon skin goods turn on the cannon badge, with SendItemNum shown as hours.
            if ((MallType)itemData.MallType == MallType.CannonSkinBuy)
            {
                Cannon.SetActive(true);
                CannonTime.SetText(itemData.SendItemNum + "小时");
            }
        }

        void SetAdditionalTips()
        {
            // All markers are switched off first so that a tile reused for other goods does not
            // keep stale tags.
            additonal.SetActive(false);
            hotBuy.SetActive(false);
            doubleProfits.SetActive(false);
            huoDong.SetActive(false);
            if (itemData.HotType == 1)
            {
                hotBuy.SetActive(true);
                additonal.SetActive(true);
            }

            // Double gold takes priority over an activity bonus. It applies only while
            // HasMallDoubleGold is false for this goods id and the config marks it Avaliable, and
            // it sets extraRate to 10000, which doubles the gift amount.
            if (!ShoppingMallModel.Instance.HasMallDoubleGold(itemData.GoodsId)
                && itemData.DoubleGold == (int)DoubleGold.Avaliable)
            {
                extraRate = 10000;
                doubleProfits.SetActive(true);
                additonal.SetActive(true);
            }
            else if (itemData.ActivityRate > 0 && itemData.MallType == (int)MallType.ZuanShi)
            {
                // Activity and config rates add up, e.g. an ExtraRate of 500 plus an ActivityRate
                // of 1000 gives 1500. The label shows ActivityRate divided by 100, so 1000 reads
                // as 10%.
                extraRate = itemData.ExtraRate + itemData.ActivityRate;
                activityRate.SetText((itemData.ActivityRate / 100) + "%");
                huoDong.SetActive(true);
                additonal.SetActive(true);
            }
            else
            {
                extraRate = itemData.ExtraRate;
            }

            if (SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Vip > 0 && itemData.MallType == (int)MallType.ZuanShi)
            {
                // The VIP config is indexed by the user's VIP level, and its ChargeRate is added
                // on top of whichever branch ran above, for ZuanShi goods only.
                Cfg_Vip cfgVip = CfgModel.Instance.GetCfgVip()[SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Vip];
                extraRate += Convert.ToSingle(cfgVip.ChargeRate);
            }

            tips_GiveMore.SetActive(false);
            tips_GiveGift.SetActive(false);

            if (extraRate > 0)
            {
                lab_MoreName.SetText(CfgModel.Instance.GetErrMsg(14000202,ViewUtil.GetRealGoodsName(itemData.MallType).ToString()));
                // The extra amount is GiveItemNum * extraRate / 10000, rounded by Convert.ToInt32,
                // e.g. 600 * 1500 / 10000 = 90.
                lab_MoreNum.SetText(Convert.ToInt32(itemData.GiveItemNum * extraRate / 10000f).ToString());
                tips_GiveMore.SetActive(true);
            }

            // VIP gift packs show the sent item's name, count and icon, all taken from the item
            // config.
            if (itemData.MallType == (int)MallType.VIPLiBao)
            {
                lab_GiftNum.SetText(CfgModel.Instance.GetErrMsg(14000203, new[] { CfgModel.Instance.GetCfgItem(itemData.SendItemId).ItemName, itemData.SendItemNum.ToString() }));
                spr_GiftIcon.spriteName = CfgModel.Instance.GetCfgItem(itemData.SendItemId).PicID.ToString();
                tips_GiveGift.SetActive(true);
            }
        }

        void SetTimeTag()
        {
            timeTag.SetActive(false);
            spr_LongTime.SetActive(false);
            spr_LimitTime.SetActive(false);


            if ((MallType)itemData.MallType == MallType.CannonSkinBuy)
            {
                timeTag.SetActive(true);
                // A GiveItemNum of exactly 720 picks the limit-time sprite; any other value on a
                // cannon skin shows the long-time sprite.
                if (itemData.GiveItemNum == 720)
                {
                    spr_LimitTime.SetActive(true);
                }
                else
                {
                    spr_LongTime.SetActive(true);
                }
            }
        }

        void SetPrice()
        {
			Msg.SuperCouponInfoRep superCoupDat = SOLMEREN.ShoppingMall.ShoppingMallModel.Instance.superCouponData;
			// With a super-coupon Tag of 1, the price becomes CostItemNum * Discount / 100, e.g.
			// 600 * 80 / 100 = 480, and the original price is shown as well.
			if (superCoupDat.Tag == 1)
			{
				price.SetText((itemData.CostItemNum * superCoupDat.Discount / 100).ToString());
				// The price label sits at x -22 while the original price is shown and at x 18 when
				// that label is hidden.
				price.transform.localPosition = new Vector3(-22f, 0f, 0f);
				allPrice.SetText(YLanguage.Translate("原价") + ":" + itemData.CostItemNum);
				allPrice.gameObject.SetActive(true);
			}
			else
			{
				price.SetText(itemData.CostItemNum.ToString());
				price.transform.localPosition = new Vector3(18f, 0f, 0f);
				allPrice.gameObject.SetActive(false);
			}
            		
			imageYB.SetActive(false);
            textYuan.SetActive(true);
            int fanLiLevel = VIPModel.Instance.GetFanLiLevel();

            // The VIP bonus mark appears only for ZuanShi goods, once the user's VIP level reaches
            // the level from VIPModel.GetFanLiLevel.
            if (itemData.MallType == (int)MallType.ZuanShi && UserInfo.UserInfoModel.Instance.UserInfo.Vip >= fanLiLevel)
            {
                VipAddMark.gameObject.SetActive(true);
            }
            else
            {
                VipAddMark.gameObject.SetActive(false);
            }
        }

        public void ShowController()
        {
            // Both roots are hidden first; then only the layout that matches isLiBao is filled and
            // shown.
            goodsItem.SetActive(false);
            liBaoItem.SetActive(false);
            if (isLiBao)
            {
                Show_LB();
                liBaoItem.SetActive(true);
            }
            else
            {
                Show();
                goodsItem.SetActive(true);
            }
        }

        public void SetData_LB(Cfg_LiBao data)
        {
            // itemData is also set from the pack's mallInfo, so the click and countdown code that
            // reads itemData works for packs too.
            itemData = data.mallInfo;
            itemData_LB = data;
            isLiBao = true;
            ShowController();
        }


        private void Show_LB()
        {
            priceGo.SetActive(false);
            btnPanelGo.SetActive(false);

            // Button-panel packs hide the price and show the goods title in the button's Price_LB
            // child label instead; other packs show the price.
            if (itemData_LB.mallInfo.MallLiBaoType == (int)MallLiBaoType.btnPanelLB)
            {
                btnPanelGo.SetActive(true);
                btnPanelGo.transform.Find("Price_LB").GetComponent<UILabel>().SetText(itemData.GoodsTitle);
            }
            else
            {
                priceGo.SetActive(true);
                SetPrice_LB();
            }
            
            liBaoName.SetText(itemData_LB.mallInfo.GoodsTitle);
            SetLiBaoIcon();
            RefreshRemainTime();

            UIEventListener.Get(liBaoItem).onClick = OnClickItem;
            UIEventListener.Get(liBaoIcon.gameObject).onClick = OnClickOpenPanel;

        }

        void OnClickOpenPanel(GameObject go)
        {
            ShoppingMallController.Instance.BtnPanelByGoodsID((MallType)itemData.MallType);
        }

        void OnClickItem(GameObject go)
        {
            // Button-panel packs open the related panel for their mall type; other packs send a
            // buy request for one unit and record the click.
            if (itemData.MallLiBaoType == (int)MallLiBaoType.btnPanelLB)
            {
                OnClickOpenPanel(null);
            }
            else
            {
                ShoppingMallController.Instance.SendGoodsReq(itemData, 1);
                ClickMonitor.recordClick(ClickMonitorType.ShoppingMall_buy);
            }
                
        }

        void SetLiBaoIcon()
        {
            liBaoIcon.spriteName = "icon_libao" + itemData_LB.mallInfo.PicId;
            if (itemData_LB.mallInfo.MallType == (int)MallType.DailyLiBao)
            {
                // Daily packs always use the icon_libao13 sprite, overriding the name built from
                // PicId.
                liBaoIcon.spriteName = "icon_libao13";
            }
        }

        void SetPrice_LB()
        {
            Msg.SuperCouponInfoRep superCoupDat = SOLMEREN.ShoppingMall.ShoppingMallModel.Instance.superCouponData;
            if (superCoupDat.Tag == 1)
            {
                price_LB.SetText((itemData_LB.mallInfo.CostItemNum * superCoupDat.Discount / 100).ToString());
                price_LB.transform.localPosition = new Vector3(-22f, 0f, 0f);
                allPrice_LB.SetText(YLanguage.Translate("原价") + ":" + itemData_LB.mallInfo.CostItemNum);
                allPrice_LB.gameObject.SetActive(true);
            }
            else
            {
                price_LB.SetText(itemData_LB.mallInfo.CostItemNum.ToString());
                price_LB.transform.localPosition = new Vector3(18f, 0f, 0f);
                allPrice_LB.gameObject.SetActive(false);
            }
            imageYB_LB.SetActive(false);
            textYuan_LB.SetActive(true);
        }

        void RefreshRemainTime()
        {
            remainSec.gameObject.SetActive(false);
            // The countdown label is shown only while time remains; RefreshRemainTimer fills in
            // its text later.
            if (itemData_LB.remainSec > 0)
            {
                remainSec.gameObject.SetActive(true);
            }
        }


        int frame = 0;
        void Update()
        {
            // A remainSec of -1 means there is no countdown. While time remains, the label
            // refreshes every 11th frame, because frame is compared before it is incremented and
            // is reset to 0 when it matches.
            if (isLiBao && itemData_LB.remainSec != -1)
            {
                if (itemData_LB.remainSec > 0)
                {
                    if (frame++ == 10)
                    {
                        frame = 0;
                        RefreshRemainTimer();
                    }
                }
                else
                {
                    // At zero, an UpdType 2 update for this goods id is passed to the model, the
                    // same path that server updates take.
                    Msg.LimitMallListUpd updlimitMallData = new Msg.LimitMallListUpd();
                    updlimitMallData.UpdType = 2;
                    updlimitMallData.GoodsID = itemData.GoodsId;
                    ShoppingMallModel.Instance.UpdLstLiBao(updlimitMallData);
                }
            }           
        }

        void RefreshRemainTimer()
        {

            // Lucky bag and first-charge packs pull the remaining seconds from their own models;
            // other packs keep the stored value, which is then formatted for the label.
            if (itemData.MallType == (int)MallType.XingYunFuDai)
            {
                itemData_LB.remainSec = LuckyBagModel.Instance.LuckyBagRemainTime;
            }
            else if (itemData.MallType == (int)MallType.ShouChong)
            {
                itemData_LB.remainSec = FirstBuyRechargeModel.Instance.FirstBuyRechargeRestSeconds;
            }



            remainSec.SetText(TimeUtil.seconds2FormatStr1(itemData_LB.remainSec).ToString());
        }
    }
}
