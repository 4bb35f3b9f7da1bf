/*
 * Turns on the child effect at Fish/Bone001/effect when the fish initializes and turns it off
 * before death; both steps do nothing if that child is missing.
 */
namespace SOLMEREN.GameBuyu
{
	public class XingYunXing : SOLMEREN.GameBuyu.FishBase
	{
		public XingYunXing()
		{
		}
		protected override void _init()
		{
			base._init();
			if (base.transform.Find("Fish/Bone001/effect") != null)
			{
				base.transform.Find("Fish/Bone001/effect").gameObject.SetActive(true);
			}
		}
		public override void BeforeDead()
		{
			base.BeforeDead();
			if (base.transform.Find("Fish/Bone001/effect") != null)
			{
				base.transform.Find("Fish/Bone001/effect").gameObject.SetActive(false);
			}
		}
	}
}
