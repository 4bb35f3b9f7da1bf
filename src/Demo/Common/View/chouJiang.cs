/*
 * Runs a prize wheel window. Show builds one window under the UI root and asks the server for
 * pool, config and rank data. The static set… handlers store each reply in static dictionaries
 * and, through getOne, push it into the open window. A draw raises the input mask and sends a
 * request; setDuoBaoResult splits the returned prize ids, and xuanZhuan and xuanZhuanFinish spin
 * the wheel to each prize in turn. laterShowResult then shows the prizes and redraws the pool.
 * chouJiangType (1 or 2) chooses which config dictionary, request command and UI group are used
 * everywhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.Network;
using DG.Tweening;
namespace Demo.Common.View
{
    public class chouJiang : MonoBehaviour
    {
        /// <summary>
        /// The window object. Show creates it only while this is null, OnCancel nulls it, and
        /// getOne reads the component from it, so static handlers touch no UI while it is null.
        /// </summary>
        public static GameObject instance = null;
        public GameObject back;//返回
        public GameObject colliderZhezhao;//遮罩
        public GameObject submit1;//抽一次
        public GameObject submit10;//抽十次
        public GameObject ButtonBag;//背包按钮
        public GameObject ButtonMall;//商店按钮
        public GameObject avatar;
        public GameObject level;
        public GameObject nick;
        public GameObject gold;
        public GameObject shengyu;
        public GameObject refreshPool;
        public GameObject zhuan;
        /// <summary>
        /// Wheel slots in order. xuanZhuan turns the wheel 36 degrees per slot index, so ten slots
        /// cover one full 360-degree turn.
        /// </summary>
        public GameObject[] poolItems;
        public GameObject rankItem;
        public GameObject myRank;
        public GameObject rewardItem;
        public GameObject result;
        public GameObject resultRewardItem;
        public GameObject resultSubmit;
        public GameObject resultSubmit10Again;
        public GameObject skipBtn;
        public GameObject title1;
        public GameObject title2;
        /// <summary>
        /// Objects shown only when chouJiangType is 1; bjxbUI is shown only when it is 2.
        /// </summary>
        public GameObject[] shxbUI;
        public GameObject[] bjxbUI;

        /// <summary>
        /// Detail configs keyed by prizeId. They are static, so they outlive the window, and
        /// setDuoBaoDetailConfigs merges into them without clearing.
        /// </summary>
        static Dictionary<int, DuoBaoDetailConfig> DuoBaoDetailConfigs = new Dictionary<int, DuoBaoDetailConfig>();
        /// <summary>
        /// The type 1 pool: the detail configs whose ids the server listed, rebuilt on each
        /// successful reset reply.
        /// </summary>
        static Dictionary<int, DuoBaoDetailConfig> DuoBaoResetPoolConfigs = new Dictionary<int, DuoBaoDetailConfig>();
        /// <summary>
        /// The type 2 pool. It is also the lookup used to show type 2 draw results.
        /// </summary>
        static Dictionary<int, DuoBaoBaijinDetailConfig> DuoBaiJinBaoResetPoolConfigs = new Dictionary<int, DuoBaoBaijinDetailConfig>();
        /// <summary>
        /// Maps prizeId to wheel slot index. setPoolToUI rebuilds it, and xuanZhuan indexes it with
        /// each drawn id, so every drawn id must be present here.
        /// </summary>
        Dictionary<int, int> prizeIdNum = new Dictionary<int, int>();
        /// <summary>
        /// Null until the first rank reply. setRankToUI reads its Count, so it runs only after
        /// setDuoBaoJifenRanks has assigned it.
        /// </summary>
        static List<DuoBaoJifenRank> DuoBaoJifenRanks = null;
        /// <summary>
        /// Rank row copies, destroyed and rebuilt on each setRankToUI.
        /// </summary>
        List<GameObject> clones = new List<GameObject>();
        /// <summary>
        /// Copies in the reward strip above the wheel, made one per prize in multi-prize draws and
        /// destroyed by resultClose.
        /// </summary>
        List<GameObject> clone2s = new List<GameObject>();
        /// <summary>
        /// Copies in the result grid. They are passed to RewardMove1.ShowList and then destroyed by
        /// resultClose.
        /// </summary>
        List<GameObject> cloneResultRewardItems = new List<GameObject>();
        /// <summary>
        /// Number of full turns before the wheel lands: 5 for a single prize and 2 for several, as
        /// set in setDuoBaoResult.
        /// </summary>
        int xuanZhuanRound = 5;
        int chouJiangType = 1;
        /// <summary>
        /// Cleared while a draw spins, so pool replies only update the dictionaries and do not
        /// reassign slots mid-spin. laterShowResult sets it again and redraws.
        /// </summary>
        bool canSetToPool = true;
        /// <summary>
        /// While true, xuanZhuanFinish recurses through the remaining prizes without spinning.
        /// </summary>
        bool Skipping = false;
        /// <summary>
        /// Music setting saved on open and restored by OnCancel.
        /// </summary>
        bool lastMusicSwitch = false;
        /// <summary>
        /// Upper bound of the last 36-degree band that played a tick (0 stands for the 324–360
        /// band), so each band sounds once per entry.
        /// </summary>
        int jiaoduLast;
        int jiaoduNow;
        /// <summary>
        /// Prize ids from the server as strings, in draw order; xuanZuanNowNum indexes them.
        /// </summary>
        List<string> jiangpin = new List<string>();
        void Start()
        {
            // Saves the current music setting and then turns music off for the window's lifetime.
            lastMusicSwitch = Window_Setting.GetMusicSwith();
            Window_Setting.SetMusicSwith(false);
            UIEventListener.Get(this.back).onClick = this.OnCancel;
            UIEventListener.Get(this.submit1).onClick = this.OnSubmit;
            UIEventListener.Get(this.submit10).onClick = this.OnSubmit10;
            UIEventListener.Get(this.refreshPool).onClick = this.OnRefreshPool;
            UIEventListener.Get(this.ButtonBag).onClick = this.OnButtonBag;
            UIEventListener.Get(this.ButtonMall).onClick = this.OnButtonMall;
            UIEventListener.Get(this.resultSubmit).onClick = this.OnresultSubmit;
            UIEventListener.Get(this.resultSubmit10Again).onClick = this.OnresultSubmit10Again;
            UIEventListener.Get(this.skipBtn).onClick = this.onSkip;
            UIEventListener.Get(this.title1).onClick = this.onBJXB;
            UIEventListener.Get(this.title2).onClick = this.onSHXB;
            this.avatar.GetComponent<UISprite>().spriteName = UserInfo.Role.Avatar.ToString();

            this.level.GetComponent<UILabel>().text = "等级:" + UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl.ToString();
            this.nick.GetComponent<UILabel>().text = UserInfo.Role.NickName;
            // The template items stay hidden; only their copies are shown.
            this.rewardItem.SetActive(false);
            rewardItem.transform.parent.gameObject.SetActive(false);
            resultRewardItem.SetActive(false);
            this.result.SetActive(false);
        }
        bool TeXiaoSwitch;
        bool TeXiaoLastSwitch;
        void Update()
        {
            // The refresh button is hidden while a Window_OpenGift is open. The value is only
            // applied when it changes, so SetActive is not called every frame.
            if (Window_OpenGift.instance != null)
            {
                TeXiaoSwitch = false;
            }
            else
            {
                TeXiaoSwitch = true;
            }
            if (TeXiaoSwitch != TeXiaoLastSwitch)
            {
                TeXiaoLastSwitch = TeXiaoSwitch;

                refreshPool.SetActive(TeXiaoLastSwitch);
            }
            // Counters refresh every frame so gold and card counts follow purchases and draws.
            // Type 1 shows the count of item id 15 and type 2 the count of item id 19.
            gold.GetComponent<UILabel>().text = UserInfo.Role.Gold.ToString();
            if (chouJiangType == 1)
            {
                shengyu.GetComponent<UILabel>().text = "寻宝卡数量：" + UserItems.GetCountById(15).ToString();
            }
            else
            {
                shengyu.GetComponent<UILabel>().text = "白金寻宝卡数量：" + UserItems.GetCountById(19).ToString();
            }

            // Unity reports the z angle in the range 0 to under 360, and the cast truncates it.
            // For example, 251.9 becomes 251.
            jiaoduNow = (int)zhuan.transform.localEulerAngles.z;

            // Each branch covers one 36-degree band and plays the tick only when the wheel enters
            // a new band. For example, going from 40 to 30 degrees enters (0,36], sets jiaoduLast
            // to 36 and ticks once. Further frames inside that band stay silent. An angle of
            // exactly 0 falls in no band.
            if (jiaoduNow <= 36 && jiaoduNow > 0 && jiaoduLast != 36)
            {
                jiaoduLast = 36;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 72 && jiaoduNow > 36 && jiaoduLast != 72)
            {
                jiaoduLast = 72;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 108 && jiaoduNow > 72 && jiaoduLast != 108)
            {
                jiaoduLast = 108;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 144 && jiaoduNow > 108 && jiaoduLast != 144)
            {
                jiaoduLast = 144;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 180 && jiaoduNow > 144 && jiaoduLast != 180)
            {
                jiaoduLast = 180;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 216 && jiaoduNow > 180 && jiaoduLast != 216)
            {
                jiaoduLast = 216;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 252 && jiaoduNow > 216 && jiaoduLast != 252)
            {
                jiaoduLast = 252;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 288 && jiaoduNow > 252 && jiaoduLast != 288)
            {
                jiaoduLast = 288;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 324 && jiaoduNow > 288 && jiaoduLast != 324)
            {
                jiaoduLast = 324;
                SoundCommon.PlayChoujiang2();
            }
            else if (jiaoduNow <= 360 && jiaoduNow > 324 && jiaoduLast != 0)
            {
                jiaoduLast = 0;
                SoundCommon.PlayChoujiang2();
            }
        }

        /// <summary>
        /// Returns the live component, or null when no window is open. Every static handler checks
        /// this before touching the UI.
        /// </summary>
        public static chouJiang getOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<chouJiang>();
            }
            return null;
        }
        void OnCancel(GameObject button)
        {
            // Restores music and the main panel. instance is cleared before Destroy so that
            // replies arriving later see no window.
            Window_Setting.SetMusicSwith(lastMusicSwitch);
            HallController.HideMainPanel(false);
            instance = null;
			Destroy(base.gameObject);
        }
        void OnSubmit(GameObject button)
        {
            // The mask blocks input until the draw ends. closeZheZhao or the failure branch of
            // setDuoBaoResult lowers it again.
            colliderZhezhao.SetActive(true);
            if (chouJiangType == 1)
            {
                // The argument is the number of draws. The reply arrives in setDuoBaoResult for
                // both types.
                PackSender.Send_CMD_DUOBAO_START_REQ(1);
            }
            else
            {
                PackSender.Send_CMD_DUOBAO_BAIJIN_START_REQ(1);
            }
        }
        void OnSubmit10(GameObject button)
        {
            colliderZhezhao.SetActive(true);
            if (chouJiangType == 1)
            {
                PackSender.Send_CMD_DUOBAO_START_REQ(10);
            }
            else
            {
                PackSender.Send_CMD_DUOBAO_BAIJIN_START_REQ(10);
            }
        }
        void OnRefreshPool(GameObject button)
        {
            // Sends 1 here, while Show sends 0. The reply is handled by setDuoBaoResetPoolConfigs.
            PackSender.Send_CMD_DUOBAO_RESETPOOL_REQ(1);
        }
        
        void OnButtonBag(GameObject button)
        {
            // Closes this window first so that the bag opens over the main panel.
            OnCancel(null);
            Window_Bag.show();
        }
        void OnButtonMall(GameObject button)
        {
            OnCancel(null);
            Window_Mall.AutoShow(12, false);
        }
        void OnresultSubmit(GameObject button)
        {
            // Fly-out time grows with item count: 1 + 0.3 × 10 = 4 seconds for ten items. The mask
            // is lowered when the fly-out finishes.
            RewardMove1.ShowList(cloneResultRewardItems,FunctionMenu.BagIconPosition, 1+0.3f*cloneResultRewardItems.Count, 0.3f, closeZheZhao);
            resultClose();
        }
        void OnresultSubmit10Again(GameObject button)
        {
            // Same fly-out as above, but on completion it starts another ten-draw instead of only
            // lowering the mask.
            RewardMove1.ShowList(cloneResultRewardItems,FunctionMenu.BagIconPosition, 1+0.3f*cloneResultRewardItems.Count, 0.3f, Continue10);
            resultClose();
        }
        void Continue10()
        {
            // Lowers the mask, then OnSubmit10 raises it again at once. A repeat is always ten
            // draws, whatever the previous count.
            closeZheZhao();
            OnSubmit10(null);
        }
        void onSkip(GameObject button)
        {
            // The collider is disabled so the button acts once; resultShow enables it again.
            // Calling xuanZhuanFinish with Skipping set fills in every remaining prize
            // immediately.
            Skipping = true;
            skipBtn.GetComponent<BoxCollider>().enabled = false;
            xuanZhuanFinish();
        }
        void onBJXB(GameObject button)
        {
            chouJiangType = 2;

            // Slides the wheel away. setZhuanPan2Site runs at the end of the slide, redraws the
            // pool for the new type and slides the wheel back.
            zhuan.transform.parent.GetComponent<TweenPosition>().PlayForward();
            EventDelegate.Add(zhuan.transform.parent.GetComponent<TweenPosition>().onFinished, setZhuanPan2Site);
        }
        void onSHXB(GameObject button)
        {
            chouJiangType = 1;

            zhuan.transform.parent.GetComponent<TweenPosition>().PlayForward();
            EventDelegate.Add(zhuan.transform.parent.GetComponent<TweenPosition>().onFinished, setZhuanPan2Site);
        }
        void setZhuanPan2Site()
        {
            setPoolToUI();
            zhuan.transform.parent.GetComponent<TweenPosition>().PlayReverse();
            // Unhooks itself so the reverse slide does not trigger another redraw.
            EventDelegate.Remove(zhuan.transform.parent.GetComponent<TweenPosition>().onFinished, setZhuanPan2Site);
        }

        void setCurrentBtn(GameObject go)
        {
            // Hides the "current" marker on both tabs, then shows it only on the given tab.
            title1.transform.Find("current").gameObject.SetActive(false);
            title2.transform.Find("current").gameObject.SetActive(false);
            go.transform.Find("current").gameObject.SetActive(true);
        }
        public static void Show(int type = 1)
        {
            // Builds the window only once. Later calls just switch the type and refetch data.
            if (instance == null)
            {
                HallController.HideMainPanel(true);
                GameObject pic = ResManager.getOne().Load(ResKey.Common_Window_chouJiang, String.Empty) as GameObject;
                instance = GameObject.Instantiate(pic) as GameObject;
                instance.transform.parent = GOManager.getOne().Get(@"UI Root/Resolution", String.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;

                // The window and its rank and result panels each take a fresh depth from
                // PanelDepth, in that order, all with sorting order 400.
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
                getOne().rankItem.transform.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                getOne().rankItem.transform.parent.GetComponent<UIPanel>().sortingOrder = 400;
                getOne().result.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                getOne().result.GetComponent<UIPanel>().sortingOrder = 400;
            }
            // Runs on every call. The three replies fill the pools, the type 2 configs and the
            // rank list through the static setters.
            getOne().chouJiangType = type;
            PackSender.Send_CMD_DUOBAO_RESETPOOL_REQ(0);
            PackSender.Send_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ();
            PackSender.Send_CMD_DUOBAO_RANK_REQ();
        }
        void setPoolToUI()
        {
            // Skipped while a draw is spinning, so slot positions stay fixed until laterShowResult
            // redraws them.
            if (canSetToPool)
            {
                PackSender.GetUserInfo(true);
                int count = 0;
                // Slots are reassigned in the order the dictionary enumerates. For example, ids 7,
                // 3, 9 give prizeIdNum {7:0, 3:1, 9:2}. Entries beyond poolItems.Length get no
                // slot and no mapping.
                prizeIdNum.Clear();
                if (chouJiangType == 1)
                {
                    for (int i = 0; i < shxbUI.Length; i++)
                    {
                        shxbUI[i].SetActive(true);
                    }
                    for (int i = 0; i < bjxbUI.Length; i++)
                    {
                        bjxbUI[i].SetActive(false);
                    }
                    setCurrentBtn(title2);
                    foreach (DuoBaoDetailConfig dbdf in DuoBaoResetPoolConfigs.Values)
                    {
                        if (poolItems.Length > count)
                        {
                            ItemInfo item = Items.getItemById(dbdf.itemId);
                            poolItems[count].GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                            poolItems[count].transform.Find("num").GetComponent<UILabel>().text = dbdf.itemNum.ToString();
                            poolItems[count].transform.Find("name").GetComponent<UILabel>().text = item.Name;
                            prizeIdNum[dbdf.prizeId] = count;
                            count++;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < shxbUI.Length; i++)
                    {
                        shxbUI[i].SetActive(false);
                    }
                    for (int i = 0; i < bjxbUI.Length; i++)
                    {
                        bjxbUI[i].SetActive(true);
                    }
                    // Type 2 marks title1 as current, matching onBJXB, which sets type 2.
                    setCurrentBtn(title1);
                    foreach (DuoBaoBaijinDetailConfig dbdf in DuoBaiJinBaoResetPoolConfigs.Values)
                    {
                        if (poolItems.Length > count)
                        {
                            ItemInfo item = Items.getItemById(dbdf.itemId);
                            poolItems[count].GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                            poolItems[count].transform.Find("num").GetComponent<UILabel>().text = dbdf.itemNum.ToString();
                            poolItems[count].transform.Find("name").GetComponent<UILabel>().text = item.Name;
                            prizeIdNum[dbdf.prizeId] = count;
                            count++;
                        }
                    }
                }
            }
        }
        void setRankToUI()
        {
            foreach (GameObject clone in clones)
            {
                Destroy(clone);
            }
            clones.Clear();
            // The player's own row defaults to rank 0, shown as unranked, with score 0.
            DuoBaoJifenRank myrank;
            myrank = new DuoBaoJifenRank();
            myrank.nick = UserInfo.Role.NickName;
            myrank.rank = 0;
            myrank.userid = UserInfo.Role.Id;
            myrank.duobaoJifen = 0;
            // When the list has exactly 11 entries, the player's score is taken from the eleventh
            // entry.
            if (DuoBaoJifenRanks.Count == 11)
            {
                myrank.duobaoJifen = DuoBaoJifenRanks[10].duobaoJifen;
            }
            for (int i = 0; i < DuoBaoJifenRanks.Count; i++)
            {
                // Only the first ten entries become rows. Row i sits 44 units lower per index, so
                // row 3 is 132 units below the template.
                if (i < 10)
                {
                    GameObject go = GameObject.Instantiate(rankItem);
                    go.transform.parent = rankItem.transform.parent;
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localPosition = new Vector3(rankItem.transform.localPosition.x, rankItem.transform.localPosition.y - i * 44, rankItem.transform.localPosition.z);
                    go.SetActive(true);
                    clones.Add(go);
                    setRankItem(go, DuoBaoJifenRanks[i]);
                    // The rank is copied only when the player appears in the top ten; otherwise
                    // the row stays at 0.
                    if (DuoBaoJifenRanks[i].userid == UserInfo.Role.Id)
                    {
                        myrank.rank = DuoBaoJifenRanks[i].rank;
                    }
                }
            }
            rankItem.SetActive(false);
            setRankItem(myRank, myrank);
        }
        void setRankItem(GameObject go, DuoBaoJifenRank dbjr)
        {
            go.GetComponent<UILabel>().text = dbjr.nick;
            go.transform.Find("score").GetComponent<UILabel>().text = dbjr.duobaoJifen.ToString();
            go.transform.Find("rank").GetComponent<UILabel>().text = dbjr.rank.ToString();
            // Rank 0 replaces the number with the unranked text. Ranks 1 to 3 get a medal sprite,
            // and every other rank hides the sprite.
            switch (dbjr.rank)
            {
                case 0:
                    go.transform.Find("rank").GetComponent<UILabel>().text = "未上榜";
                    go.transform.Find("rank/Sprite").gameObject.SetActive(false);
                    break;
                case 1:
                    go.transform.Find("rank/Sprite").GetComponent<UISprite>().spriteName = "jingjichang-jinpai";
                    go.transform.Find("rank/Sprite").gameObject.SetActive(true);
                    break;
                case 2:
                    go.transform.Find("rank/Sprite").GetComponent<UISprite>().spriteName = "jingjichang-yinpai";
                    go.transform.Find("rank/Sprite").gameObject.SetActive(true);
                    break;
                case 3:
                    go.transform.Find("rank/Sprite").GetComponent<UISprite>().spriteName = "jingjichang-tongpai";
                    go.transform.Find("rank/Sprite").gameObject.SetActive(true);
                    break;  
                default:
                    go.transform.Find("rank/Sprite").gameObject.SetActive(false);
                    break;
            }

        }
        int xuanZuanNowNum = 0;
        void xuanZhuan()
        {
            // Spins to the prize at xuanZuanNowNum, and does nothing once all prizes have been
            // shown.
            if (jiangpin.Count > xuanZuanNowNum)
            {
                // Starts from the previous end angle modulo 360 so the wheel does not jump. C#
                // keeps the sign, so -1908.1 % 360 gives -108.1.
                zhuan.GetComponent<TweenRotation>().from = new Vector3(0f, 0f, zhuan.GetComponent<TweenRotation>().to.z % 360);
                // The target is minus (turns × 360 + 36 × slot), minus 0.1. For example, 5 turns
                // to slot 3 gives -1908.1, which Update reads as 251.9. The 0.1 makes slot 0 land
                // at 359.9, inside the last sound band, rather than at 0.
                zhuan.GetComponent<TweenRotation>().to = new Vector3(0f, 0f, -(xuanZhuanRound * 360 + 36 * prizeIdNum[int.Parse(jiangpin[xuanZuanNowNum])])-0.1f);
                zhuan.GetComponent<TweenRotation>().ResetToBeginning();
                zhuan.GetComponent<TweenRotation>().enabled = true;
                zhuan.GetComponent<TweenRotation>().PlayForward();
                // xuanZhuanFinish runs after each spin. It is unhooked only once the last prize is
                // handled.
                EventDelegate.Add(zhuan.GetComponent<TweenRotation>().onFinished, xuanZhuanFinish);
            }
        }
        void xuanZhuanFinish()
        {
            // Single-prize draws add no strip or grid copies, because laterShowResult shows them
            // in a gift popup instead.
            if (jiangpin.Count > 1)
            {
                GameObject go = GameObject.Instantiate(rewardItem);
                go.transform.parent = rewardItem.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                // Strip copies step 170 units right per prize.
                go.transform.localPosition = new Vector3(rewardItem.transform.localPosition.x + xuanZuanNowNum * 170, rewardItem.transform.localPosition.y, rewardItem.transform.localPosition.z);
                go.SetActive(true);
                clone2s.Add(go);
                ItemInfo item;
                // Type 1 looks up the full detail configs; type 2 looks up its pool dictionary.
                if (chouJiangType == 1)
                {
                    item = Items.getItemById(DuoBaoDetailConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemId);
                    go.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                    go.transform.Find("num").GetComponent<UILabel>().text = "x" + DuoBaoDetailConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemNum;
                }
                else
                {
                    item = Items.getItemById(DuoBaiJinBaoResetPoolConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemId);
                    go.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                    go.transform.Find("num").GetComponent<UILabel>().text = "x" + DuoBaiJinBaoResetPoolConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemNum;
                }

                GameObject go2 = GameObject.Instantiate(resultRewardItem);
                go2.transform.parent = resultRewardItem.transform.parent;
                go2.transform.localScale = Vector3.one;
                go2.transform.localEulerAngles = Vector3.zero;
                // The grid has five columns. Index 7 goes to column 2 (400 units right) and row 1
                // (220 units down).
                go2.transform.localPosition = new Vector3(resultRewardItem.transform.localPosition.x + (xuanZuanNowNum % 5) * 200, resultRewardItem.transform.localPosition.y - (xuanZuanNowNum / 5) * 220, resultRewardItem.transform.localPosition.z);
                go2.SetActive(true);
                cloneResultRewardItems.Add(go2);
                go2.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                if (chouJiangType == 1)
                {
                    go2.transform.Find("num").GetComponent<UILabel>().text = "x" + DuoBaoDetailConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemNum;
                }
                else
                {
                    go2.transform.Find("num").GetComponent<UILabel>().text = "x" + DuoBaiJinBaoResetPoolConfigs[int.Parse(jiangpin[xuanZuanNowNum])].itemNum;
                }
            }
            xuanZuanNowNum++;
            if (jiangpin.Count > xuanZuanNowNum)
            {
                // When skipping, recursion places the next prize at once; otherwise the next spin
                // is started.
                if (Skipping)
                {
                    xuanZhuanFinish();
                }
                else
                {
                    xuanZhuan();
                }
            }
            else
            {
                // Last prize done: the handler is unhooked and the index and skip state are reset
                // for the next draw.
                EventDelegate.Remove(zhuan.GetComponent<TweenRotation>().onFinished, xuanZhuanFinish);
                xuanZuanNowNum = 0;
                Skipping = false;
                skipBtn.SetActive(false);
                StartCoroutine(laterShowResult());
            }
        }
        IEnumerator laterShowResult()
        {
            // The half-second pause lets the final landing stay visible before any popup appears.
            yield return new WaitForSeconds(0.5f);
            // One prize opens a gift popup built from "itemId:itemNum", and closing it lowers the
            // mask. Several prizes open the result panel, and the mask stays up until a result
            // button is pressed.
            if (jiangpin.Count == 1)
            {
                if (chouJiangType == 1)
                {
                    Window_OpenGift.show(DuoBaoDetailConfigs[int.Parse(jiangpin[0])].itemId + ":" + DuoBaoDetailConfigs[int.Parse(jiangpin[0])].itemNum, "恭喜", "您抽中了如下奖品",
                        0,closeZheZhao, Window_OpenGift.titleType.congregation,"领 取");
                }
                else
                {
                    Window_OpenGift.show(DuoBaiJinBaoResetPoolConfigs[int.Parse(jiangpin[0])].itemId + ":" + DuoBaiJinBaoResetPoolConfigs[int.Parse(jiangpin[0])].itemNum, "恭喜", "您抽中了如下奖品",
                        0, closeZheZhao, Window_OpenGift.titleType.congregation, "领 取");
                }
            }
            else
            {
                resultShow();
            }
            // Re-enables pool redraws and applies any pool replies that arrived during the spin,
            // then refreshes the bag.
            canSetToPool = true;
            setPoolToUI();
            skipBtn.SetActive(false);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
        void closeZheZhao()
        {
            colliderZhezhao.SetActive(false);
        }

        void resultShow()
        {
            // Re-enables the skip collider that onSkip disabled, ready for the next draw.
            skipBtn.GetComponent<BoxCollider>().enabled = true;
            result.SetActive(true);
        }
        void resultClose()
        {

            // Destroys the strip and grid copies and clears their lists, so the next draw starts
            // empty.
            foreach (GameObject go2 in clone2s)
            {
                Destroy(go2);
            }
            clone2s.Clear();
            rewardItem.transform.parent.gameObject.SetActive(false);

            foreach (GameObject go2 in cloneResultRewardItems)
            {
                Destroy(go2);
            }
            cloneResultRewardItems.Clear();

            result.SetActive(false);
        }

        /// <summary>
        /// Merges configs by prizeId without clearing, so a later entry with the same id replaces
        /// the earlier one.
        /// </summary>
        public static void setDuoBaoDetailConfigs(List<DuoBaoDetailConfig> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                DuoBaoDetailConfigs[data[i].prizeId] = data[i];
            }
        }
        public static void setDuoBaoResetPoolConfigs(ResultResponseLong data)
        {
            if (data.isSuccessed)
            {
                // The reply reason holds prize ids separated by '|'. The string is only parsed
                // when the reply succeeds; on failure the reason is shown as a toast and the pool
                // is left unchanged.
                string[] pool = data.reason.Split('|');
                DuoBaoResetPoolConfigs.Clear();
                for (int i = 0; i < pool.Length; i++)
                {
                    // Ids with no detail config are dropped, so setDuoBaoDetailConfigs must have
                    // run first for those prizes to appear.
                    if (DuoBaoDetailConfigs.ContainsKey(int.Parse(pool[i])))
                    {
                        DuoBaoResetPoolConfigs[int.Parse(pool[i])] = DuoBaoDetailConfigs[int.Parse(pool[i])];
                    }
                }
                if (getOne() != null)
                {
                    getOne().setPoolToUI();
                }
            }
            else
            {
                MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }
        public static void setBaiJinDuoBaoResetPoolConfigs(List<DuoBaoBaijinDetailConfig> data)
        {
            // Replaces the type 2 pool wholesale, unlike the merging done for detail configs.
            DuoBaiJinBaoResetPoolConfigs.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                DuoBaiJinBaoResetPoolConfigs[data[i].prizeId] = data[i];
            }
            if (getOne() != null)
            {
                getOne().setPoolToUI();
            }
        }
        public static void setDuoBaoResult(ResultResponseLong data)
        {
            // Replies that arrive after the window has closed are ignored.
            if (data.isSuccessed)
            {
                if (getOne() != null)
                {
                    // Locks the pool layout before spinning so prizeIdNum cannot change under the
                    // running draw.
                    getOne().canSetToPool = false;
                    getOne().jiangpin = new List<string>(data.reason.Split('|'));
                    // A single prize spins 5 turns over 8 seconds. Several prizes spin 2 turns
                    // over 2.2 seconds each, and show the reward strip and skip button.
                    if (getOne().jiangpin.Count == 1)
                    {
                        getOne().zhuan.GetComponent<TweenRotation>().duration = 8f;

                        getOne().xuanZhuanRound = 5;
                    }
                    else
                    {
                        getOne().zhuan.GetComponent<TweenRotation>().duration = 2.2f;

                        getOne().rewardItem.transform.parent.gameObject.SetActive(true);
                        getOne().xuanZhuanRound = 2;
                        getOne().skipBtn.SetActive(true);
                    }
                    getOne().xuanZhuan();
                }
            }
            else
            {
                // On failure the reason is toasted and the mask and skip button are cleared so the
                // window stays usable.
                MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
                if (getOne() != null)
                {
                    getOne().colliderZhezhao.SetActive(false);
                    getOne().skipBtn.SetActive(false);
                }
            }
        }
        public static void setDuoBaoJifenRanks(List<DuoBaoJifenRank> data)
        {
            // Stores the list itself and redraws the rows when the window is open.
            DuoBaoJifenRanks = data;
            if (getOne() != null)
            {
                getOne().setRankToUI();
            }
        }

    }
}
