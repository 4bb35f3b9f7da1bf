/*
 * Fish type whose init sets a size of 500 by 500.
 */
namespace Demo.Buyu.View
{
	public class AnYeZhuZai : FishBase
	{
		protected override void _init()
		{
			fishWidth = 500;
			fishHeight = 500;
		}
	}
}
