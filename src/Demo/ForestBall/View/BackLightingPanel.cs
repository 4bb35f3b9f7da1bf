/*
 * Shows one of up to four result lights and switches them off again after a delay. A non-normal
 * result also shakes the scene, opens rotatePanel's DSYDSX and keeps the light on for 15 seconds
 * instead of 7.
 */
using UnityEngine;
using System.Collections;

namespace Demo.ForestBall.View
{
    public class BackLightingPanel : MonoBehaviour
    {
      
        public GameObject[] lightMode;
		
		public void ShowColorByResult(int result,bool isNormal)
        {
            int opentime = 7;
            // CloseAll also calls CloseDSYDSX, so it has to run before OpenDSYDSX below or it
            // would undo it.
            CloseAll();
            if(isNormal == false)
            {
                opentime = 15;
                ForestBallController.GetOne().Shake();
                
                ForestBallController.GetOne().rotatePanel.OpenDSYDSX();
            }
            // Results 0 to 3 light the matching lightMode entry. Any other value lights nothing,
            // but the close is still scheduled.
            switch (result)
            {
                case 0:
                    lightMode[0].SetActive(true);
                    break;
                case 1:
                    lightMode[1].SetActive(true);
                    break;
                case 2:
                    lightMode[2].SetActive(true);
                    break;
                case 3:
                    lightMode[3].SetActive(true);
                    break;
                default:
                    break;
            }

            StartCoroutine(CloseLight(opentime));
		}

         IEnumerator CloseLight(int timer)
        {
            yield return new WaitForSeconds(timer);

            CloseAll();
        }

         private void CloseAll()
        {
            for (int i = 0; i < lightMode.Length; i++)
            {
                lightMode[i].SetActive(false);
            }
            ForestBallController.GetOne().rotatePanel.CloseDSYDSX();
        }
    }
}
