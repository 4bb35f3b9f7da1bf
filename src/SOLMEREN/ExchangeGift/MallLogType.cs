/*
 * Numbering starts at 1, so a default MallLogType of 0 matches no named member.
 */
namespace SOLMEREN.ExchangeGift
{
    public enum MallLogType
    {
        Payed = 1,
        Verifing = 2,
        Verified = 3,
        YiFaHuo = 4,
        Done = 5,
        Cancel = 6
    }
}
