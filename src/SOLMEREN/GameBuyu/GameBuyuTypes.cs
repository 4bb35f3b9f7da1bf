/*
 * Enums, a path point value and a two-method interface, with no logic; UnityEngine is imported
 * only for the Vector3 in FishPathPoint.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public enum CoinType
    {
        YinBi = 0,
        JinBi = 1,
        MoJing = 2,
        BingJing = 3,
        JiFen = 4
    }

    public struct FishPathPoint
    {
        public Vector3 pos;

        public float rotation;
    }

    /// <summary>
    /// Values are explicit, out of order and sparse (302 to 800), so they cannot serve as array
    /// indexes; casting an unlisted int still yields a FishType value without error.
    /// </summary>
    public enum FishType
    {
        Fish_HuangJinSha = 302,
        Fish_ZhangYu = 400,
        Fish_ChiYanLong = 401,
        Fish_CaiShen = 402,
        Fish_BingLong = 403,
        Fish_AnYeMoLong = 404,
        Fish_AnYeMoLong2 = 502,
        Fish_AnYeMoLong3 = 503,
        Fish_JiJiaShouXiao = 405,
        Fish_JiJiaShouXiaoJin = 406,
        Fish_JiJiaShou = 407,
        Fish_XinJiJiaShou = 408,
        Fish_XingYunCaiShen = 409,
        Fish_LongXia = 410,
        Fish_DianMan = 500,
        Fish_RenYuWangHouBoss = 800,
        Fish_JinMeiRenYu = 308,
        Fish_JuBaoPen = 309,
        Fish_JinZhu = 336,
        Fish_DaShaYu = 411,
        Fish_DaShaYu2 = 412,
        BaoFuLa = 504,
        YuKongDANiao = 505,
        ZuLianFeiChuan = 506,
        shentou = 507,
        Fish_BiBi = 601,
        Fish_FeiTouMan = 602,
        Fish_ZhuYin = 603,
        Fish_BuZhiHuo = 604
    }

    /// <summary>
    /// Declares no order between the two calls; implementers decide what repeated or out-of-order
    /// calls do.
    /// </summary>
    public interface IBoss
    {
        void BossDisappear();

        void BossAppear();
    }

    /// <summary>
    /// None is 0 and the default; the lettered members follow from 1 to 17 in declaration order.
    /// </summary>
    public enum QuYuScreen
    {
        None = 0,
        A = 1,
        B = 2,
        C = 3,
        D = 4,
        E = 5,
        F = 6,
        G = 7,
        H = 8,
        I = 9,
        J = 10,
        K = 11,
        L = 12,
        M = 13,
        N = 14,
        O = 15,
        P = 16,
        Q = 17
    }

    public enum SKILLID
    {
        zhaDan = 300,
        suoDing = 301,
        bingDong = 302,
        zhaoHuan = 303,
        qingTong = 304,
        baiYin = 305,
        huangJin = 306,
        baiJin = 307,
        kuangBao1 = 308,
        kuangBao2 = 309,
        jiJiaHaoJiao = 310,
        xinShouDanTou = 311,
        /// <summary>
        /// Stands apart from the 300 to 311 run, so range checks over these ids have to treat it on
        /// its own.
        /// </summary>
        kuangBaoBeiDong = 10000
    }
}
