/*
 * Numbered codes for confirm kinds, a change kind and small-game kinds.
 */
using DG.Tweening;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Login;
using SOLMEREN.Tip;
using SOLMEREN.VIP;
namespace SOLMEREN.UserInfo
{
    public enum ConformType
    {
        SongConform = 1,
        BuyConform,
        UseConform
    }
	public enum PublicChangeType
	{
		Task=1
	}

    public enum SmallGameType
    {
        /// <summary>
        /// None is 99 rather than 0, so a default-initialized SmallGameType holds 0, which names no
        /// member; ConformType and PublicChangeType likewise start at 1.
        /// </summary>
        None = 99,
        PaTa = 100,
        BaoShiMiCheng = 101,
        WeekRank = 102,
        BaoShiMiChengBingJing = 103,
        DaNaoLongGong = 104,
        DaNaoLongGong_BingJing = 105,
        ShenHaiXunBaoSai = 106,
        ShenHaiXunBaoSaiL = 107,
        ShenHaiXunBaoSaiM = 108,
        ShenHaiXunBaoSaiH = 109,
        NewPaTa_JuQing = 110,
        NewPaTa_BossModel = 111,
        NewPaTa_DuoRen = 112,
        BaiGuiYeXing = 113,
    }
}
