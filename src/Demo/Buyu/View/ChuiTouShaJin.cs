/*
 * Fish type whose init sets a size of 300 by 180.
 */
namespace Demo.Buyu.View
{
	public class ChuiTouShaJin : FishBase
	{
		protected override void _init()
		{
			fishWidth = 300;
			fishHeight = 180;
		}
	}
}
