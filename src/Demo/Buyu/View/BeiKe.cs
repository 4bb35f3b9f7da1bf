/*
 * Fish type sized 120 by 120 that now and then plays a cute animation and changes its speech text,
 * showing it again 2.5 seconds later.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class BeiKe : FishBase
	{
		public UILabel labelSpeech;

		private int subClassFrame;
		private string str1 = "抓住我有机率获得珍珠哟~";
		private string str2 = "珍珠可以兑换各种奖励哟~";

		protected override void _init()
		{
			labelSpeech.gameObject.SetActive(true);
			fishWidth = 120;
			fishHeight = 120;
		}

		protected override void SubClassUpdate()
		{
			subClassFrame++;
			// Every 150 frames, Random.Range(0, 100) gives 0 to 99. A roll of 81 to 99 plays the
			// animation; 91 to 99 then picks str1 and 81 to 90 picks str2.
			if (subClassFrame % 150 == 0)
			{
				int rand = Random.Range(0, 100);
				if (rand > 80)
				{
					animateCute();
					if (labelSpeech != null)
					{
						labelSpeech.gameObject.SetActive(false);
						if (rand > 90)
						{
							labelSpeech.text = str1;
						}
						else
						{
							labelSpeech.text = str2;
						}
						// _init reactivates the label hidden above.
						GlobalTaskQueue.AddTask(_init, 2.5f);
					}
				}
			}
		}
	}
}
