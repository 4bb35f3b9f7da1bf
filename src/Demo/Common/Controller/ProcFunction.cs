/*
 * Holds a game id/type pair and a signature for handlers that take a byte buffer and its length.
 */
namespace Demo.Common.Controller
{
	public struct GameType_Id
	{
		public int gameId;
		public int gameType;

	}
	public delegate void ProcFunction(byte[] recv, int length);
}
