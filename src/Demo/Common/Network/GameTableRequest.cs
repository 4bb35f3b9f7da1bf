/*
 * Table and seat pair, two ints in default sequential layout.
 */
namespace Demo.Common.Network
{
    public struct GameTableRequest
    {
        public int tableId;         //桌子id
        public int seatId;          //座位id
    }
}
