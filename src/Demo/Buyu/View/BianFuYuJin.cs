/*
 * Fish type whose init sets a size of 210 by 210.
 */
namespace Demo.Buyu.View
{
	public class BianFuYuJin : FishBase
	{
		protected override void _init()
		{
			fishWidth = 210;
			fishHeight = 210;
		}
	}
}
