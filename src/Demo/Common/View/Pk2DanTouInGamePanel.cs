/*
 * HUD for a two-player duel mode with a fixed bullet budget. Start decides whether the duel is
 * active. If it is, Start shows the race objects, moves the expand-button panel, and puts paoSelf
 * and paoEnemy into the scene's first two userInfo slots. It also hides the normal UI, shows
 * DaJiangBegin, and resets the bullet count. currentBulletNum is the bullet count, and each setter
 * keeps widgetBulletNum showing the same value.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;
using UnityEngine.UI;

namespace Demo.Common.View
{
    public class Pk2DanTouInGamePanel : MonoBehaviour
    {
        /// <summary>
        /// Static, so every instance shares these values. TotalBulletNum is both the widget total
        /// and the starting count.
        /// </summary>
        public static int TotalBulletNum = 500;
        public static int TotalTime = 150;
        public static Pk2DanTouInGamePanel instance;

        public GameObject paoSelf;
        public GameObject paoEnemy;
        public GameObject raceGameObjects;
        public GameObject[] normalUI;
        public Widget_BulletNum widgetBulletNum;
        public Pk2DanTouState raceState = Pk2DanTouState.normal;
        public int currentBulletNum = 500;
        public RaceAward raceAward;
        public GameObject finishPanel;
        public Transform expandButtonPanel;

        public static Pk2DanTouInGamePanel GetOne()
        {
            return instance;
        }

        void Start()
        {            
            // Set in Start; GetOne and SetResultInfo see null until then.
            instance = this.gameObject.GetComponent<Pk2DanTouInGamePanel>();
            // The race branch also runs when Role is null, whatever the game type.
            if (Model.UserInfo.Role != null && !Game.GetOne().isPlayingPk2DanTouType())
            {  
                raceGameObjects.SetActive(false);
            }
            else
            {
                raceGameObjects.SetActive(true);
                expandButtonPanel.localPosition = new Vector3(0, -290);                      
                // Overwrites the scene's player slots 0 and 1 with the self and enemy cannons.
                Demo.Buyu.View.Scene.GetOne().userInfo[0] = paoSelf;
                Demo.Buyu.View.Scene.GetOne().userInfo[1] = paoEnemy;          
                HideNormalUI();
                DaJiangBegin.Show(0);
                currentBulletNum =  TotalBulletNum;
                UpdateBulletNumInfo();
            }
        }

        void HideNormalUI()
        {
            for(int i = 0; i < normalUI.Length; i++)
            {
                normalUI[i].SetActive(false);
            }

        }

        public void UpdateBulletNumInfo()
        {
            // Pushes the static total and the current count to the widget together.
            SetTotalBulletNum(TotalBulletNum)  ;
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }

        public void SetTotalBulletNum(int bulletNum)
        {
            widgetBulletNum.SetTotalBulletNum(bulletNum);
        }

        public void SetCurrBulletNum(int bulletNum)
        {
            currentBulletNum = bulletNum;
            widgetBulletNum.SetCurrentBulletNum(bulletNum);
        }

        public void DecCurrBulletNum()
        {
            // The field changes before the widget, so both hold the same count after each call.
            currentBulletNum--;
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }

        public static void SetResultInfo(BigRaceFinishInfo data)
        {
            if (instance != null)
            {
            }
        }
    }
}
