/*
 * Fish type whose init sets a size of 75 by 38.
 */
namespace Demo.Buyu.View
{
	public class ChangZuiYu : FishBase
	{
		protected override void _init()
		{
			fishWidth = 75;
			fishHeight = 38;
		}
	}
}
