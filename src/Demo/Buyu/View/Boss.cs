/*
 * Fish type whose init sets a size of 480 by 480.
 */
namespace Demo.Buyu.View
{
	public class Boss : FishBase
	{
		protected override void _init()
		{
			fishWidth = 480;
			fishHeight = 480;
		}
	}
}
