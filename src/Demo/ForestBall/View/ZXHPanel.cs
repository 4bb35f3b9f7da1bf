/*
 * Shows the drawn ZXH option by tweening a grid from the origin up to a fixed height per type.
 */
using UnityEngine;

namespace Demo.ForestBall.View
{
    /*
	 *描述：庄闲合界面
	*/
    public class ZXHPanel : MonoBehaviour
    {
        public GameObject uiGrid;

        //动画展示开奖的那个
        public void RotateTarget(int type)
        {
            // Targets step up by 62 per type. An unknown type leaves 0, so the grid tweens only to
            // the origin.
            int targetY = 0;
            switch (type)
            {
                case 0:
                    targetY = 1302;
                    break;
                case 1:
                    targetY = 1364;
                    break;
                case 2:
                    targetY = 1426;
                    break;
                default:
                    break;
            }
            uiGrid.GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
            uiGrid.GetComponent<TweenPosition>().to = new Vector3(0, targetY, 0);
            // Resetting before enabling replays the tween from the start even if it ran before.
            uiGrid.GetComponent<TweenPosition>().ResetToBeginning();
            uiGrid.GetComponent<TweenPosition>().enabled = true;
        }
    }


}
