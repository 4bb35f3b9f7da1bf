/*
 * Declares view-level enums and a few nested integer constants, none with any behaviour; unless
 * set explicitly, members count up from 0 in declaration order.
 */
namespace Demo.Common.View
{
    public enum ActivityType
    {
        none,
        bindPhone
    }

    /// <summary>
    /// ShowPanel_None is 0, the value a new ShowPanel field starts with.
    /// </summary>
    public enum ShowPanel
    {
        ShowPanel_None,
        ShowPanel_Guest,
        ShowPanel_Main,
        ShowPanel_JingDian,
        ShowPanel_JingJiChang,
        ShowPanel_JJC8Ren,
        ShowPanel_DaJiangSai,
        ShowPanel_SmallGame
    }

    public enum PlayType
    {
        Once,
        Loop,
        OneTime
    }

    public enum BossState
    {
        bossNotFound,
        bossCannotAttack,
        bossNormal,
        bossDisappear
    }

    public enum ReasonType
    {
        NotEnoughGold = 1,
        GoldOutDif = 2,
        NotEnoughCannonMultiple = 3,
        RoomFull = 5,
        /// <summary>
        /// Follows RoomFull = 5 and so is 6; no member is 4, so casting 4 gives an unnamed value.
        /// </summary>
        CanootBuyShouQiPs
    }

    public enum StartFunctionType
    {
        jingjichang,
        daodan,
        kuangbao
    }

    public enum GameTypeEnum
    {
        GameType_DaJiangSai
    }

    public enum RaceState
    {
        normal,
        finished
    }

    public enum RaceType
    {
        xinshou,
        chuji,
        gaoji,
        dashi
    }

    public enum Pk2DanTouState
    {
        normal,
        finished
    }

    /// <summary>
    /// Uses the same four names and the values 0 to 3 like RaceType, but the two are distinct types
    /// and need a cast between them.
    /// </summary>
    public enum Pk2DanTouType
    {
        xinshou,
        chuji,
        gaoji,
        dashi
    }

    public class GoodType
    {
        public const int Gift = 0;
    }

    public class LaddingStyleTypeNum
    {
        public const int GAME_STANDARD = 75;
    }

    public class Shop
    {
        public class enMALL_TAB_TYPE
        {
            public const int eMALL_TAB_TYPE_PURCHASE_XzYx = 0;
        }
    }
}
