/*
 * Holds fixed length constants for names, descriptions and card arrays.
 */
namespace Demo.Buyu.Network
{
	class MessageLength
	{
		public const int nameLength = 20;
		public const int descLength = 30;
		public const int pokersLength = 3;

		public MessageLength()
		{
		}
	}
}
