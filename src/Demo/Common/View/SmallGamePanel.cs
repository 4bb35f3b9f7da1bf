/*
 * Lists the small games in the hall and hides those the player cannot open. Each time the panel is
 * enabled, showSmallList rebuilds ForbidList from GameCommonConfig for four fixed game types. It
 * then shows or hides each button's grandparent cell by checking the button's GameInfo.gameType
 * against that list, and repositions the grid. When every cell is hidden, the panel returns to the
 * main panel with a toast. Clicking a game swaps its cell to a loading view unless a download is
 * running.
 */
using System;
using System.Collections.Generic;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.View
{
    public class SmallGamePanel : MonoBehaviour
    {
        /// <summary>
        /// Static and cleared at the start of each showSmallList, so it reflects only the latest
        /// check.
        /// </summary>
        private static List<int> ForbidList = new List<int>();

        public static Dictionary<string, AssetBundleVersionInfo> ABVerInfoMap =
            new Dictionary<string, AssetBundleVersionInfo>();

        public GameObject ButtonBack;
        public GameObject ButtonNiuniu;
        public GameObject ButtonNiuzai;
        public GameObject ButtonSHZ;
        public GameObject ButtonForestBall;

        /// <summary>
        /// Found through HallController's SmallGamePanel object rather than a stored instance.
        /// </summary>
        public static SmallGamePanel GetOne()
        {
            return HallController.GetOne().SmallGamePanel.GetComponent<SmallGamePanel>();
        }

        void Start()
        {
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(ButtonNiuniu).onClick = onButtonSmallGame;
            UIEventListener.Get(ButtonNiuzai).onClick = onButtonSmallGame;
            UIEventListener.Get(ButtonForestBall).onClick = onButtonSmallGame;
            UIEventListener.Get(ButtonSHZ).onClick = onButtonSmallGame;
        }

        void OnEnable()
        {
            // Re-checks on every enable, so a VIP level or cannon multiple gained since the last
            // visit is picked up.
            showSmallList();
        }

        private void showSmallList()
        {
            ForbidList.Clear();

            var v = GameCommonConfig.GetSmallGameDisplayByGameType(10000);
            // A game is forbidden if it is switched off, needs a higher VIP level than the role's
            // viplv, or needs a higher multiple than MyCurrentMaxPaoBeishu; for example, vipLevel
            // 3 with viplv 2 forbids it.
            if (v.display == false || v.vipLevel > UserInfo.Role.viplv || v.curMultiple > UserInfo.MyCurrentMaxPaoBeishu)
                ForbidList.Add(10000);
            v = GameCommonConfig.GetSmallGameDisplayByGameType(10100);
            if (v.display == false || v.vipLevel > UserInfo.Role.viplv || v.curMultiple > UserInfo.MyCurrentMaxPaoBeishu)
                ForbidList.Add(10100);
            v = GameCommonConfig.GetSmallGameDisplayByGameType(10200);
            if (v.display == false || v.vipLevel > UserInfo.Role.viplv || v.curMultiple > UserInfo.MyCurrentMaxPaoBeishu)
                ForbidList.Add(10200);
            v = GameCommonConfig.GetSmallGameDisplayByGameType(10400);
            if (v.display == false || v.vipLevel > UserInfo.Role.viplv || v.curMultiple > UserInfo.MyCurrentMaxPaoBeishu)
                ForbidList.Add(10400);

            bool hasGame = false;

            // Only the four types checked above can be forbidden; a button whose gameType has any
            // other value stays visible.
            if (ForbidList.Contains(ButtonNiuniu.GetComponent<GameInfo>().gameType))
            {
                ButtonNiuniu.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                hasGame = true;
                ButtonNiuniu.transform.parent.parent.gameObject.SetActive(true);
            }
            if (ForbidList.Contains(ButtonNiuzai.GetComponent<GameInfo>().gameType))
            {
                ButtonNiuzai.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                hasGame = true;
                ButtonNiuzai.transform.parent.parent.gameObject.SetActive(true);
            }
            if (ForbidList.Contains(ButtonSHZ.GetComponent<GameInfo>().gameType))
            {
                ButtonSHZ.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                hasGame = true;
                ButtonSHZ.transform.parent.parent.gameObject.SetActive(true);
            }
            if (ForbidList.Contains(ButtonForestBall.GetComponent<GameInfo>().gameType))
            {
                ButtonForestBall.transform.parent.parent.gameObject.SetActive(false);
            }
            else
            {
                hasGame = true;
                ButtonForestBall.transform.parent.parent.gameObject.SetActive(true);
            }

            if (hasGame)
            {
                // The UIGrid sits three levels above the button, and repositioning closes the gaps
                // left by hidden cells.
                ButtonNiuniu.transform.parent.parent.parent.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                // No game is left to show, so the panel goes back to the main panel.
                onBack(null);
                MessageToast.Show("敬请期待...", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        void onBack(GameObject go)
        {
            HallController.GetOne().ShowMainPanel();
        }

        private void onButtonSmallGame(GameObject go)
        {
            // Only one download runs at a time; a click during a download only shows a toast.
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            // This handler only swaps the cell's GameObject child for its Loading child.
            go.transform.parent.parent.Find("GameObject").gameObject.SetActive(false);
            go.transform.parent.parent.Find("Loading").gameObject.SetActive(true);
        }

        public static void Show()
        {
            HallController.GetOne().ShowSmallGamePanel();
        }

        public static void SetABVerInfo(List<AssetBundleVersionInfo> List_tmp)
        {
            for (int i = 0; i < List_tmp.Count; i++)
            {
                // Keyed by name, so a repeated name overwrites the earlier entry.
                ABVerInfoMap[List_tmp[i].name] = List_tmp[i];
            }
        }
    }
}
