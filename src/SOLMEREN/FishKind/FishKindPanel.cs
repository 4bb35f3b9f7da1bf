/*
 * Fills a panel with the fish kinds of the current game, split into three sections: bosses, kinds
 * flagged IsCaiJinYu, and all others. SetUI filters the config rows by scene and sorts them into
 * the three groups. It hides any section with no rows and moves the sections below it up, then
 * clones one item per row from each section's template. SetUI saves the section positions when it
 * starts and OnClose puts them back, so the next SetUI begins from the original layout. Clones are
 * kept in three lists so each rebuild destroys the previous ones first.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;


namespace SOLMEREN.FishKind
{
    public class FishKindPanel : BasePanel
    {

        public GameObject BtnClose;

        /// <summary>
        /// Templates for boss, IsCaiJinYu and other kinds. Each is cloned under its own parent,
        /// which must carry a UIGrid, and is hidden after cloning so only the clones show.
        /// </summary>
        public GameObject BossItem;

        public GameObject GoldFishItem;

        public GameObject NormalFishItem;

        /// <summary>
        /// Roots of the three sections; SetUI hides an empty section and shifts the ones below it
        /// into its place.
        /// </summary>
        public GameObject boss;

        public GameObject goldFish;

        public GameObject normalFish;

        /// <summary>
        /// Clones made by the last build of each section; the next build destroys them and clears
        /// the list.
        /// </summary>
        private List<GameObject> BossItems = new List<GameObject>();

        private List<GameObject> GoldFishItems = new List<GameObject>();

        private List<GameObject> NormalFishItems = new List<GameObject>();
        /// <summary>
        /// Section positions as they were when SetUI started; OnClose writes them back so a shift
        /// made for an empty section does not carry into the next layout.
        /// </summary>
        private Vector3 bossPos , glodFishPos , normalFishPos;

        private void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        public void SetUI()
        {
            List<Cfg_FishKind> cfgkinds = Singleton<CfgData>.Instance.Cfg_FishKinds;
            List<Cfg_FishKind> cfgkindres = new List<Cfg_FishKind>();
            // Keeps only rows whose SceneId equals the current game type, compared as an int.
            for (int i = 0; i < cfgkinds.Count; i++)
            {
                if (cfgkinds[i].SceneId == (int)Game.GetOne().GetGameType())
                {
                    cfgkindres.Add(cfgkinds[i]);
                }
            }
            List<Cfg_FishKind> bossKind = new List<Cfg_FishKind>();
            List<Cfg_FishKind> goldKind = new List<Cfg_FishKind>();
            List<Cfg_FishKind> normalKind = new List<Cfg_FishKind>();
            bossPos = boss.transform.localPosition;
            glodFishPos = goldFish.transform.localPosition;
            normalFishPos = normalFish.transform.localPosition;
            //额外判断 boss鱼 黄金鱼的数量 没有 就隐藏相应预制
            for (int i = 0; i < cfgkindres.Count; i++)
            {
                // Boss wins over IsCaiJinYu: a row with both flags set goes only to the boss list,
                // and any flag value other than 1 counts as unset.
                if (cfgkindres[i].IsBoss == 1)
                {
                    bossKind.Add(cfgkindres[i]);
                }
                else if (cfgkindres[i].IsCaiJinYu == 1)
                {
                    goldKind.Add(cfgkindres[i]);
                }
                else
                {
                    normalKind.Add(cfgkindres[i]);
                }
            }

            // With no bosses every section moves up one slot: normal takes gold's place and gold
            // takes boss's. Normal must copy gold's position before gold is overwritten.
            if (bossKind.Count <= 0)
            {
                boss.SetActive(false);
                normalFish.transform.localPosition = goldFish.transform.localPosition;
                goldFish.transform.localPosition = boss.transform.localPosition;
            }
            else
            {
                SetBoss(bossKind);
            }
            // Normal takes gold's current spot, which is boss's original spot if bosses were also
            // missing, so with both groups empty the normal section sits at the top.
            if (goldKind.Count <= 0)
            {
                goldFish.SetActive(false);
                normalFish.transform.localPosition = goldFish.transform.localPosition;
            }
            else
            {
                SetGoldFish(goldKind);
            }
            if (normalKind.Count <= 0)
            {
                normalFish.SetActive(false);
            }
            else
            {
                SetNormalFish(normalKind);
            }
        }

        /// <summary>
        /// Rebuilds the boss grid from at most the first six boss rows; rows past six are dropped.
        /// </summary>
        private void SetBoss(List<Cfg_FishKind> listFish)
        {
            for (int i = 0; i < BossItems.Count; i++)
            {
                Destroy(BossItems[i]); //销毁之前创建的预制体
            }
            BossItems.Clear();
            for (int i = 0; i < listFish.Count; i++)
            {
                if (i < 6)
                {
                    // The clone is parented to the grid and reset to zero rotation, unit scale and
                    // origin; the grid positions it afterwards.
                    GameObject go = Instantiate(BossItem);
                    go.transform.parent = BossItem.transform.parent;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = new Vector3(0, 0, 0);
                    if (Game.GetOne().isPlayBaiGuiYeXing())
                    {
                        //百鬼夜行游戏，使用百鬼的倍率图集
                        go.transform.Find("FishIcon").GetComponent<UISprite>().atlas = Singleton<BaiGuiYeXingController>.Instance.GetGameObject("BaoJiPanel").GetComponent<BaoJiPanel>().NumSprite.atlas;
                    }
                    go.transform.Find("FishIcon").GetComponent<UISprite>().spriteName = listFish[i].FishImage;
                    // Multiple ranges are stored with '|' and shown with '~', so "10|50" shows as
                    // "10~50".
                    go.transform.Find("TexMultiple").GetComponent<UILabel>().text = listFish[i].FishMultiple.Replace('|', '~');
                    // Needed because the template is deactivated after the first build and a clone
                    // copies its inactive state.
                    go.SetActive(true);
                    BossItems.Add(go);
                }
            }
            // Hide the template so only clones show, then ask the grid to lay the clones out
            // again.
            BossItem.SetActive(false);
            BossItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        private void SetGoldFish(List<Cfg_FishKind> listFish)
        {
            for (int i = 0; i < GoldFishItems.Count; i++)
            {
                Destroy(GoldFishItems[i]);
            }
            GoldFishItems.Clear();
            for (int i = 0; i < listFish.Count; i++)
            {
                GameObject go = Instantiate(GoldFishItem);
                go.transform.parent = GoldFishItem.transform.parent;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, 0);
                if (Game.GetOne().isPlayBaiGuiYeXing())
                {
                    //百鬼夜行游戏，使用百鬼的倍率图集
                    go.transform.Find("FishIcon").GetComponent<UISprite>().atlas = Singleton<BaiGuiYeXingController>.Instance.GetGameObject("BaoJiPanel").GetComponent<BaoJiPanel>().NumSprite.atlas;
                }
                go.transform.Find("FishIcon").GetComponent<UISprite>().spriteName = listFish[i].FishImage;
                go.transform.Find("TexMultiple").GetComponent<UILabel>().text = listFish[i].FishMultiple.Replace('|', '~');
                go.SetActive(true);
                GoldFishItems.Add(go);
            }
            GoldFishItem.SetActive(false);
            GoldFishItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // Shifts the normal section from its saved position by -110 × (count / 7 − 1): 7 gold
            // items give no shift, 14 give -110, 3 give about +63. It starts from the saved
            // position, so it replaces the move SetUI made when there were no bosses.
            normalFish.transform.localPosition = normalFishPos + new Vector3(0, -110 * (listFish.Count / 7.0f - 1), 0);
        }

        /// <summary>
        /// Same rebuild as SetGoldFish for the remaining kinds, with no cap on count and no section
        /// moved.
        /// </summary>
        private void SetNormalFish(List<Cfg_FishKind> listFish)
        {
            for (int i = 0; i < NormalFishItems.Count; i++)
            {
                Destroy(NormalFishItems[i]);
            }
            NormalFishItems.Clear();
            for (int i = 0; i < listFish.Count; i++)
            {
                GameObject go = Instantiate(NormalFishItem);
                go.transform.parent = NormalFishItem.transform.parent;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, 0);
                if (Game.GetOne().isPlayBaiGuiYeXing())
                {
                    //百鬼夜行游戏，使用百鬼的倍率图集
                    go.transform.Find("FishIcon").GetComponent<UISprite>().atlas = Singleton<BaiGuiYeXingController>.Instance.GetGameObject("BaoJiPanel").GetComponent<BaoJiPanel>().NumSprite.atlas;
                }
                go.transform.Find("FishIcon").GetComponent<UISprite>().spriteName = listFish[i].FishImage;
                go.transform.Find("TexMultiple").GetComponent<UILabel>().text = listFish[i].FishMultiple.Replace('|', '~');
                go.SetActive(true);
                NormalFishItems.Add(go);
            }
            NormalFishItem.SetActive(false);
            NormalFishItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }


        /// <summary>
        /// Restores the positions saved in SetUI before closing, so a shifted layout does not carry
        /// over into the next SetUI.
        /// </summary>
        private void OnClose(GameObject go)
        {
            boss.transform.localPosition = bossPos;
            goldFish.transform.localPosition = glodFishPos;
            normalFish.transform.localPosition = normalFishPos;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
