/*
 * Members run without gaps from 0 to 22, so (int)Btns.seaGoldActivity + 1 = 23 sizes an array
 * indexed by Btns, and Friend is the default.
 */
namespace SOLMEREN.Lobby
{
    public enum Btns
    {
        Friend = 0,
        BtnGuild = 1,
        Bag = 2,
        Task = 3,
        Mail = 4,
        MonthSignIn = 5,
        Chat = 6,
        Acticity = 7,
        LuckBag = 8,
        PlayGift = 9,
        FirstChargeGift = 10,
        FirstChargeRecharge = 11,
        Happy7 = 12,
        Tomorrow = 13,
        Weekcard = 14,
        Monthcard = 15,
        YaoYiYao = 16,
        TouZi = 17,
        DailyLiBao = 18,
        GoldPig = 19,
        Share = 20,
        continuitySeven = 21,
        seaGoldActivity = 22
    }
}
