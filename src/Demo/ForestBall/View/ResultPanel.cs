/*
 * Fills in the end-of-round result panel. SetData must run before Show. SetData destroys the
 * previous round's rank rows and splits the per-user results into ranked entries and the single
 * entry with rank 0. Show uses that rank-0 entry for the player's own bet, win and sound. It then
 * calls ShowResult to pick the title and icon set, clones the nickInfo template once per ranked
 * entry and resizes the background to fit. addedBgHeight carries the last height change from one
 * Show call to the next.
 */
using System.Collections.Generic;
using Demo.ForestBall.Network;
using Demo.ForestBall.Model;
using UnityEngine;

namespace Demo.ForestBall.View
{
    /*
     *描述：结算界面
    */
    public class ResultPanel : MonoBehaviour
    {
        /// <summary>
        /// Titles by result kind: 0 for one normal result, 1 for three results and 2 for four; all
        /// three must be assigned.
        /// </summary>
        public GameObject[] title;
        public GameObject[] myBet;
        public GameObject[] myGet;
        public GameObject[] normalBg;
        public GameObject[] dasanyuanBg;
        public GameObject[] zxhBg;
        public GameObject nickInfo;
        /// <summary>
        /// SetData stores the caller's list reference, so later changes to that list show up here.
        /// </summary>
        public List<GameUserResult> data = new List<GameUserResult>();
        private GameUserResult myData = new GameUserResult();
        private List<GameUserResult> ranksData = new List<GameUserResult>();
        /// <summary>
        /// Rows cloned by Show; SetData destroys them before the next round's rows are built.
        /// </summary>
        List<GameObject> rankObj = new List<GameObject>();
        /// <summary>
        /// Starts at 0, so the first Show applies the full height change.
        /// </summary>
        private int addedBgHeight = 0;

        public void SetData(List<GameUserResult> dataTmp)
        {
            data = dataTmp;
            myData = new GameUserResult();
            // Old rows go first so this round's rows are not stacked under last round's.
            for (int i = 0; i < rankObj.Count; i++)
            {
                Destroy(rankObj[i]);
            }
            ranksData.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                // Rank 0 marks the player's own entry and every other rank is listed; if several
                // entries have rank 0, the last one is kept.
                if (data[i].rank != 0)
                {
                    ranksData.Add(data[i]);
                }
                else
                {
                    myData = data[i];
                }
            }
        }

        public void Show(GameResult zxh, List<GameResult> normal)
        {
            //关闭开启界面
            ForestBallController.GetOne().funcMenuPanel.CloseMore();

            //音效
            if (myData.totalWin > 0)
            {
                // A zero or negative totalWin plays the lose sound.
                SoundForestBall.PlayWin();
            }
            else
            {
                SoundForestBall.PlayLose();
            }
            //我的数据更新
            for (int i = 0; i < 3; i++)
            {
                // Three copies of each widget are filled, so myBet, myGet and zxhBg each need at
                // least three elements.
                myBet[i].GetComponent<UILabel>().text = myData.winBet.ToString();
                myGet[i].GetComponent<UILabel>().text = myData.totalWin.ToString();
                // The ring comes from SetAnimalBg and the inner sprite from SetZXHName, both keyed
                // on the same animalType; for example 0 gives hongquan and zhuang.
                zxhBg[i].GetComponent<UISprite>().spriteName = SetAnimalBg(zxh.animalType);
                zxhBg[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = ZXHObjInfo.SetZXHName(zxh.animalType);
            }
            ShowResult(normal);
            //排行榜列表
            for (int i = 0; i < ranksData.Count; i++)
            {
                // Each row is cloned from the template under the same parent with reset scale and
                // rotation, so the UIGrid lays it out. Ranks 1 to 3 get a medal sprite and higher
                // ranks an empty sprite name.
                GameObject one = Instantiate(nickInfo);
                one.transform.parent = nickInfo.transform.parent;
                one.transform.localScale = Vector3.one;
                one.transform.localEulerAngles = Vector3.zero;
                one.SetActive(true);
                one.transform.Find("Bg/Ranking").GetComponent<UISprite>().spriteName = SetRankSprite(ranksData[i].rank);
                one.transform.Find("Bg/Vip").GetComponent<UISprite>().spriteName = "vip" + ranksData[i].vipLevel;
                one.transform.Find("Bg/TouXiang").GetComponent<UISprite>().spriteName = ranksData[i].headImg + "";
                one.transform.Find("Name").GetComponent<UILabel>().text = ranksData[i].nick;
                one.transform.Find("Name/Label").GetComponent<UILabel>().text = ranksData[i].totalWin + "";
                rankObj.Add(one);
            }
            // The template is hidden after cloning so only filled rows show, and repositionNow
            // makes the grid lay out the new children.
            nickInfo.SetActive(false);
            nickInfo.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // The parent background grows by 140 per row beyond the first, for example 3 rows add
            // 280. The height added by the previous call is taken back first.
            nickInfo.transform.parent.parent.GetComponent<UISprite>().height += 140 * (ranksData.Count - 1) - addedBgHeight;
            // With no ranked rows the change is 140 * (0 - 1) = -140, so the background ends below
            // its starting height.
            addedBgHeight = 140 * (ranksData.Count - 1);
        }

        //动物出结果展示
        //normal结果显示1或4 dasanyuan为3 
        //cByte 0:红 1:黄 2:绿 3、大三元
        public void ShowResult(List<GameResult> tmp)
        {
            // Picks the layout by result count. 1 shows title 0 with a normal icon and its
            // multiplier. 3 shows title 1 with the dasanyuandi ring. 4 shows title 2 with the
            // dasixitu sprite and no multiplier. Any other count leaves the panel unchanged. Only
            // tmp[0] is read.
            switch (tmp.Count)
            {
                case 1:
                    //标题
                    title[0].SetActive(true);
                    title[1].SetActive(false);
                    title[2].SetActive(false);
                    //图标 动物
                    for (int i = 0; i < 3; i++)
                    {
                        normalBg[i].SetActive(true);
                        dasanyuanBg[i].SetActive(false);
                        normalBg[i].GetComponent<UISprite>().spriteName = SetAnimalBg(tmp[0].colorType);
                        normalBg[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = RotateMiddlePanel.SetAnimalSprite(tmp[0].animalType);
                        normalBg[i].transform.Find("Label").GetComponent<UILabel>().text = "x" + tmp[0].multi;
                        normalBg[i].transform.Find("Label").gameObject.SetActive(true);
                    }
                    break;
                case 3:
                    //标题
                    title[0].SetActive(false);
                    title[1].SetActive(true);
                    title[2].SetActive(false);
                    //图标 动物
                    for (int i = 0; i < 3; i++)
                    {
                        normalBg[i].SetActive(false);
                        dasanyuanBg[i].SetActive(true);

                        // The ring is fixed to case 3 of SetAnimalBg, whatever the result's
                        // colour.
                        dasanyuanBg[i].GetComponent<UISprite>().spriteName = SetAnimalBg(3);
                        dasanyuanBg[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = RotateMiddlePanel.SetAnimalSprite(tmp[0].animalType);
                    }
                    break;
                case 4:
                    //标题
                    title[0].SetActive(false);
                    title[1].SetActive(false);
                    title[2].SetActive(true);
                    //图标 动物
                    for (int i = 0; i < 3; i++)
                    {
                        normalBg[i].SetActive(true);
                        dasanyuanBg[i].SetActive(false);
                        // The ring still follows tmp[0].colorType, while the sprite is always case
                        // 4 of SetAnimalSprite.
                        normalBg[i].GetComponent<UISprite>().spriteName = SetAnimalBg(tmp[0].colorType);
                        normalBg[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = RotateMiddlePanel.SetAnimalSprite(4);
                        normalBg[i].transform.Find("Label").gameObject.SetActive(false);

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a colour value to a ring sprite name; values outside 0 to 3 fall back to huangquan,
        /// the same as 1.
        /// </summary>
        public static string SetAnimalBg(int colorT)
        {
            string resSprie = "huangquan";
            switch (colorT)
            {
                case 0:
                    resSprie = "hongquan";
                    break;
                case 1:
                    //黄
                    resSprie = "huangquan";
                    break;
                case 2:
                    resSprie = "lvquan";
                    break;
                case 3:
                    resSprie = "dasanyuandi";
                    break;
            }
            return resSprie;
        }



        /// <summary>
        /// 转换排行榜
        /// </summary>
        private string SetRankSprite(int r)
        {
            // Ranks above 3 keep this empty name, so their rows show no medal.
            string resSprie = "";
            switch (r)
            {
                case 1:
                    resSprie = "jin";
                    break;
                case 2:
                    resSprie = "yin";
                    break;
                case 3:
                    resSprie = "tong";
                    break;
            }
            return resSprie;
        }

        /// <summary>
        /// Click handler; it destroys any iTween component on the panel so its tween stops, then
        /// hides the panel.
        /// </summary>
        public void onClose(GameObject go)
        {
            if (gameObject.GetComponent<iTween>() != null)
            {
                Destroy(gameObject.GetComponent<iTween>());
            }
            gameObject.SetActive(false);
        }

    }
}
