/*
 * One entry in the exchange list. SetData stores a DuiHuanConfig, and ShowItem looks up the mall
 * config by its GoodsID to fill the name, icon and cost labels. The stock label takes its text
 * from the config's des field. On click, the mall config is looked up again, and the Money12
 * balance is compared with the cost. If it falls short, the lacking panel opens. If it is enough,
 * MallType 23 goods open the exchange info panel and all other goods send the DUIHUAN operation
 * with the goods id.
 */
using SOLMEREN;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.ExchangeGift;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.DouEBa
{
    /// <summary>
    /// Code Desc:代金券商城对应对应的每个，兑换物品界面每个物品的item界面
    /// </summary>
    public class AwardItemPanel : BasePanel
    {
        /// <summary>
        /// 兑换物品的信息 根据兑换物品的物品id来配置
        /// </summary>
        public DuiHuanConfig lstDuiHuanConfig;
        /// <summary>
        /// 文字，显示每项兑换物品的名字
        /// </summary>
        public UILabel        labName;
        /// <summary>
        /// 图片，在界面中显示的每项兑换物品的图片
        /// </summary>
        public UISprite       sptIcon;
        /// <summary>
        /// 文字，显示兑换1个商品需多少代金券
        /// </summary>
        public UILabel        labNeedNum;
        /// <summary>
        /// 文字，每个商品库存数量
        /// </summary>
        public UILabel        labKuCunNum;
        /// <summary>
        /// 兑换物品的按钮
        /// </summary>
        public GameObject     BtnGetClick;
        /// <summary>
        /// 代金券不足的时候显示界面
        /// </summary>
        public JiFenLackingPanel lackingPanel;
        void Start()
        {
            //添加  兑换1个商品的点击事件
            UIEventListener.Get(BtnGetClick).onClick = ClickDuiHuan;
        }

        public void SetData(DuiHuanConfig cfg)
        {
            lstDuiHuanConfig = cfg;
            ShowItem();
        }
        private void ShowItem()
        {
            //通过物品id在solider_mall里头查找数据
            Cfg_Mall mall = ShoppingMallModel.Instance.GetMallConfigAboutDouEBa(lstDuiHuanConfig.GoodsID);
            labName.SetText(mall.GoodsTitle.ToString());
            // Icon sprite names are "e_" followed by the mall PicId.
            sptIcon.spriteName = "e_" + mall.PicId;
            labNeedNum.SetText(mall.CostItemNum + YLanguage.Translate("积分可兑换"));
            string temp = lstDuiHuanConfig.des;
            // Stock is shown as the config's des text unchanged, not as a number taken from the
            // mall config.
            labKuCunNum.SetText(YLanguage.Translate("库存") + "：" + temp);
        }

        /// <summary>
        /// 点击按钮的方法，兑换物品
        /// </summary>
        public void ClickDuiHuan(GameObject go)
        {
            Cfg_Mall mall = ShoppingMallModel.Instance.GetMallConfigAboutDouEBa(lstDuiHuanConfig.GoodsID);
            // A balance equal to the cost is enough, so only a strictly smaller Money12 blocks the
            // exchange.
            if (UserInfoModel.Instance.Money12 < mall.CostItemNum)
            {
                //代金券数量不多
                lackingPanel.Show();
            }
            else
            {
                // Type 23 goods go through the info panel instead of sending the exchange
                // directly.
                if (mall.MallType == 23)
                {
                    //显示填写信息
                    ExchangeGiftController.Instance.ShowExchangeInfoPanel(mall);
                }
                else
                {
                    //发协议
                    SOLMEREN.Activity.ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.DUIHUAN, mall.GoodsId + "");
                }
            }
        }
    }
}
