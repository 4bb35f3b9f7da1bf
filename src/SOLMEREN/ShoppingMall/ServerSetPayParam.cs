/*
 * Numbered codes for payment platform, mall category, payment type and gift-pack kind, plus a
 * struct carrying two strings and two Int32 codes. Most values are set explicitly, so stored or
 * compared numbers, not declaration order, decide which member a value maps to.
 */
using SOLMEREN.ShoppingMall;

using System;
using UnityEngine;

namespace SOLMEREN.ShoppingMall
{
	public enum PayPlatform
	{
		None = 0,
		Both = 1,
		ZhiFuBao = 2,
		WeiXin = 3
	}
	public enum MallType
	{
        /// <summary>
        /// LiBao is the only negative value.
        /// </summary>
        LiBao = -1,
		YuanBao360 = 1,
		YuanBao= 2,
		Gold = 3,
		ZuanShi = 4,
		MonthCard = 5,
		XingYunFuDai = 6,
		ShouChong = 7,
		ChangWan = 8,
		CannonSkinBuy = 9,
		RemainYuanBao = 10,
		CannonSkinXuFei = 11,
		HuaFei = 12,
		XuNiDaoJu = 13,
		ShiWu = 14,
		SkillCard = 15,
		InviteJifen = 16,
        YaoYiYao = 17,
        SuperCoupon = 18,
		TZJH_Coin = 19,
		TZJH_Diamond = 20,
		TZJH_Cannon = 21,
		DailyLiBao = 22,
		DouEBaHuaFei =23,
		DouEBaItem = 24,
		DouEBaShiWu = 25,
		SevenDayHuaFei = 26,
        /// <summary>
        /// No member holds 27 or 28; casting either still yields a MallType, but Enum.IsDefined
        /// reports false for it.
        /// </summary>
        WeekCard = 29,
        SeaGoldActivity = 30,
        ZhiShengLiBao = 31,
        CannonRate = 32,
        Yueka = 33,
        Retriever_Pack = 34,
        BMLabradorRetrieverYueKa_Pack = 35,
        Mall7ChargeReward = 36,
        VIPLiBao = 37,
     }
    public enum PayType
    {
        Gold = 1,
        ZuanShi,
        YuanBao,
        JiangQuan,
        YaoQingJiFen,
        RMB,
        /// <summary>
        /// ZuanShi and YuanBao already get 2 and 3 by counting on from Gold = 1, so a cast from 2
        /// or 3 cannot tell them apart from these two.
        /// </summary>
        AliPayType = 2,
        WeChatPayType = 3,
    }

    public enum MallLiBaoType
    {
        normalLB = 1,
        limitLB = 2,
    	btnPanelLB = 3,
    }

    public struct ServerSetPayParam
    {
        public string SpName;
        public string Ext;
        public Int32 PayChannelType;
        public Int32 PayType;
    }
}
