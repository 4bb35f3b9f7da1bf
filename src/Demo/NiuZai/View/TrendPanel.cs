/*
 * Shows a row of result dots. refreshTrend stores the new list, moves the win effect from the
 * winner's area to a fixed end point, and slides each dot into its left neighbour's place over 2
 * s. After 2.8 s EndAnimate hides the effect, snaps the dots back to their home slots and repaints
 * them from the new list, so the row looks scrolled.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.View
{
    public class TrendPanel:MonoBehaviour
    {
        public UISprite[] trendGOList;
        public GameObject winFx;
        /// <summary>
        /// Start points indexed by winSite1, from 0 to 2.
        /// </summary>
        List<Vector3> winFxPosList= new List<Vector3> {            
            new Vector3(-420, -180, 0),
            new Vector3(0, -180, 0),                        
            new Vector3(420, -180, 0)
        };
        Vector3 winFxPosEnd= new Vector3(234, 0, 0);
        /// <summary>
        /// Placeholder of nine zeros for the first EndAnimate call in Start. Any list passed in
        /// must be at least as long as trendGOList.
        /// </summary>
        List<int> trendList= new List<int> { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        void Start()
        {
            EndAnimate();
        }

        //路纸刷新动画
        public void refreshTrend(List<int> list)
        {
            trendList= list;
            winFx.SetActive(true);
            SoundNiuZai.PlayTrendWin();

            // Skipped while winSite1 is -1, before any result in this round.
            if(NiuZaiController.GetOne().winSite1!= -1) {
                TweenUtil.TweenMove(winFx, winFxPosList[NiuZaiController.GetOne().winSite1], winFxPosEnd, 2f, 0.5f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            }            


            for (int i= 0; i< trendGOList.Length; i++) {
                // The first dot is hidden because it slides out of the row.
                if(i== 0)
                trendGOList[i].gameObject.SetActive(false);
                else 
                    TweenUtil.TweenMove(trendGOList[i].gameObject, trendGOList[i].transform.localPosition, trendGOList[i - 1].transform.localPosition, 2f, 0.5f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            }

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(EndAnimate), 2.8f);
        }

        public void EndAnimate()
        {
            winFx.SetActive(false);
            for (int i = 0; i < trendGOList.Length; i++)
            {
                trendGOList[i].gameObject.SetActive(true);
                // Home x is -228 + i*57; for example, i = 8 gives 228.
                trendGOList[i].transform.localPosition = new Vector3(-228 + i * 57, 0, 0);

                // 1 shows a red dot, 3 a blue dot, and any other value a third sprite.
                if (trendList[i] == 1)
                {
                    trendGOList[i].spriteName = "niuzai-hongdian";
                }
                else if (trendList[i] == 3)
                {
                    trendGOList[i].spriteName = "niuzai-landian";
                }
                else
                {
                    trendGOList[i].spriteName = "lanhongdi";
                }
            }
        }

       
    }
}
