/*
 * Drives the race HUD. The race objects are turned on when no role is loaded or the game is in a
 * DuiKang type mode. In that case the panel registers itself as the shared instance, sets the
 * title and tracks the remaining bullet count shown by widgetBulletNum. Other views reach it
 * through GetOne, which stays null until Start takes the race branch.
 */
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using EventDelegate = UIEventListener.VoidDelegate;

namespace Demo.Common.View
{
    public class RacePanel : MonoBehaviour
    {
        public GameObject raceGameObjects;

        public UILabel labelTitle;

        public GameObject finishPanel;

        /// <summary>
        /// RaceAward resets this to normal on close, and RankListPanel stops its countdown whenever
        /// it is not normal.
        /// </summary>
        [System.NonSerialized]
        public RaceState raceState = RaceState.normal;

        public static RacePanel instance = null;
        
        public Widget_BulletNum widgetBulletNum;

        public RaceAward raceAward;

        [System.NonSerialized]
        public int currentBulletNum = 800;

        public static RacePanel GetOne()
        {
            if (instance == null)
                return null;
            return instance;
        }

        void Start()
        {
            // Outside a race the objects are hidden and instance stays unset, so GetOne keeps
            // returning null.
            if(UserInfo.Role != null && !Game.GetOne().isPlayingDuiKangType())
            {
                raceGameObjects.SetActive(false);
                return;
            }
            raceGameObjects.SetActive(true);
            instance = this.gameObject.GetComponent<RacePanel>();

            if (!Game.GetOne().isPlayingDuiKangJinBiType())
            {
                labelTitle.text = "8人珍珠赛";
            }
            else
            {
                labelTitle.text = "8人金币赛";
            }
            RaceBegin.Show();
            UpdateBulletNumInfo();
        }

        public void UpdateBulletNumInfo()
        {
            // Both the total and the current count start at the race's limitBulletCount, replacing
            // the 800 default.
            currentBulletNum = BaoMingPanel.CurrentRaceInfo.limitBulletCount;
            SetTotalBulletNum(BaoMingPanel.CurrentRaceInfo.limitBulletCount);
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
            // Decrements by one with no lower bound and pushes the new value to the widget.
            currentBulletNum -= 1;
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }
    }
}
