/*
 * Animates coins for the settlement phase of a round. createSomeGold turns an amount into one to
 * eight coins. Each coin is flown by iTween from one of three start points to a random spot in one
 * of four bet areas, and is recorded in siteGoldList under that area index. OtherUIPanel's
 * settlement countdown calls GoldDonghua2 to GoldDonghua5 in turn; these read SelfResultData to
 * spawn coins for lost or won bets, then sweep each area's coins to an exit point where they are
 * destroyed. Each sweep appends a betUserId to jieSuanWan, which the countdown counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.Lib;

namespace Demo.NiuNiu.View
{
    public class GoldPanel : MonoBehaviour
    {

        public GameObject goldPrefab;
        /// <summary>
        /// Per-bet outcomes read by the GoldDonghua steps; betUserId minus 2 is the bet area index,
        /// so values 2 to 5 map to areas 0 to 3, and isWinLost 0 or 1 picks which steps handle the
        /// entry.
        /// </summary>
        public List<SelfBetResult> SelfResultData = new List<SelfBetResult>();
        /// <summary>
        /// Coins created per bet area index; entries stay listed after their sweep destroys the
        /// object, until Clear empties the dictionary.
        /// </summary>
        private Dictionary<int,List<GameObject>> siteGoldList = new Dictionary<int,List<GameObject>>();

        private struct posInfo
        {

            public int minx;
            public int miny;
            public int maxx;
            public int maxy;

            public posInfo(int a,int b,int c,int d)
            {
                this.minx = a;
                this.miny = b;
                this.maxx = c;
                this.maxy = d;
            }

        }

        /// <summary>
        /// Landing rectangles for areas 0 to 3, left to right over the same vertical range; an
        /// endPos outside 0 to 3 makes the indexer in createCM throw ArgumentOutOfRangeException.
        /// </summary>
        private List<posInfo> BetPosList = new List<posInfo>(){
            new posInfo(-718,45,-470,190),
            new posInfo(-328,45,-76,190),
            new posInfo(62,45,314,190),
            new posInfo(456,45,704,190)
        };

        /// <summary>
        /// betUserIds swept by GoldDonghua3 or GoldDonghua5; OtherUIPanel opens the result panel
        /// when the count is 4, then appends one more entry so the check does not fire again.
        /// </summary>
        public List<int> jieSuanWan = new List<int>();

        public void createSomeCM(int startPos, int endPos, long num)
        {
            this.createSomeGold(startPos, endPos, num);
        }

        /// <summary>
        /// Coin count grows in steps with the amount: below 10000 gives one coin, each higher
        /// threshold adds one, and 10000000 or more gives eight. For example 75000 is under 100000
        /// and spawns three coins; zero or a negative amount still spawns one.
        /// </summary>
        public void createSomeGold(int startPos, int endPos, long num)
        {
            if (num < 10000)
            {
                this.createGold(startPos, endPos);
            }
            else if (num < 50000)
            {
                for (int i = 0; i < 2; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else if (num < 100000)
            {
                for (int i = 0; i < 3; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else if (num < 500000)
            {
                for (int i = 0; i < 4; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else if (num < 1000000)
            {
                for (int i = 0; i < 5; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else if (num < 5000000)
            {
                for (int i = 0; i < 6; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else if (num < 10000000)
            {
                for (int i = 0; i < 7; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    this.createGold(startPos, endPos);
                }
            }
        }

        private void createCM(int sPos,int endPos, string spriteName)
        {
            Vector3 sTmpPos;
            float delayTime = 0.0f;
            float moveTime = 0.3f;
            // sPos 1 starts at (-750,-445) with no delay and a 0.3 second flight; 2 starts at
            // (-530,460) with up to 0.3 seconds delay and a 1 second flight; any other value
            // starts at (840,-445) with up to 1 second delay.
            if (sPos==1)
            {
                sTmpPos = new Vector3(-750, -445);
            }
            else
            {
                if (sPos == 2)
                {
                    sTmpPos = new Vector3(-530, 460);
                    delayTime = UnityEngine.Random.Range(0.0f, 0.3f);
                    moveTime = 1.0f;
                }
                else
                {
                    sTmpPos = new Vector3(840, -445);
                    delayTime = UnityEngine.Random.Range(0.0f, 1.0f);
                }
            }
            // Integer Random.Range excludes the max, so X lands in [minx, maxx) and Y in [miny,
            // maxy); for area 0, X runs from -718 to -471.
            int X = UnityEngine.Random.Range(this.BetPosList[endPos].minx, this.BetPosList[endPos].maxx);
            int Y = UnityEngine.Random.Range(this.BetPosList[endPos].miny, this.BetPosList[endPos].maxy);
            GameObject go =  UnityEngine.Object.Instantiate(this.goldPrefab) as GameObject;
            go.transform.parent = this.transform;
            go.transform.localPosition = sTmpPos;
            go.transform.localScale = Vector3.one * 1.1f;
            go.GetComponent<UISprite>().spriteName = spriteName;
            if (!this.siteGoldList.ContainsKey(endPos)) 
            { 
                this.siteGoldList.Add(endPos, new List<GameObject>());
            }
            this.siteGoldList[endPos].Add(go);
            Hashtable paramsTable = new Hashtable();
            paramsTable.Add("x", X);
            paramsTable.Add("y", Y);
            paramsTable.Add("time", moveTime);
            paramsTable.Add("isLocal", true);
            paramsTable.Add("delay", delayTime);
            paramsTable.Add("movetopath", false);
            paramsTable.Add("easeType", iTween.EaseType.linear);
            // iTween calls GoldDonghua1 by name on this panel's GameObject with the coin as
            // argument, so that method must keep its name.
            paramsTable.Add("oncomplete", "GoldDonghua1");
            paramsTable.Add("oncompletetarget", this.gameObject);
            paramsTable.Add("oncompleteparams", go);
            iTween.MoveTo(go, paramsTable);
        }

        private void createGold(int sPos, int endPos)
        {
            this.createCM(sPos, endPos, "jinbi");
        }


        private void GoldDonghua1(GameObject go)
        {
            // Reuses a TweenScale left on the coin or adds one; ResetToBeginning before
            // PlayForward restarts the shrink from 1.1 to 1. The drop sound plays once per landed
            // coin, so an eight-coin amount plays it eight times.
            TweenScale comp = go.GetComponent<TweenScale>();
            if (comp == null)
            {
                comp = go.AddComponent<TweenScale>();
            }
            comp.from = Vector3.one * 1.1f;
            comp.to = Vector3.one;
            comp.duration = 0.2f;
            comp.delay = 0.0f;
            comp.method = UITweener.Method.Linear;
            comp.ResetToBeginning();
            comp.enabled = true;
            comp.PlayForward();
            SoundNiuNiu.PlayDGSound();
        }

        public void GoldDonghua2()
        {
            // Only lost bets (isWinLost 0) with multiple above 1 get coins from start point 1,
            // sized by the absolute winGold; e.g. betUserId 3 with winGold -60000 spawns three
            // coins into area 1.
            for (int i = 0; i < this.SelfResultData.Count; i++)
            {
                if (this.SelfResultData[i].isWinLost == 0)
                {
                    if (this.SelfResultData[i].multiple > 1)
                    {
                        this.createSomeCM(1, this.SelfResultData[i].betUserId - 2, System.Math.Abs(this.SelfResultData[i].winGold));
                    }
                }

            }
        }

        public void GoldDonghua3()
        {
            bool isCMSound = false;
            for (int i = 0; i < this.SelfResultData.Count; i++)
            {
                if (this.SelfResultData[i].isWinLost == 0)
                {
                    // Every coin in a lost bet's area flies to (-530,460), where sPos 2 coins
                    // start. The betUserId is added to jieSuanWan even when the area has no coins,
                    // and the collect sound plays at most once per call.
                    if (this.siteGoldList.ContainsKey(this.SelfResultData[i].betUserId - 2))
                    {
                        DebugLog.Info("庄家吃" + (this.SelfResultData[i].betUserId - 2));
                        List<GameObject> lianggo = this.siteGoldList[this.SelfResultData[i].betUserId - 2];
                        for (int j = 0; j < lianggo.Count; j++)
                        {
                            this.GoldDonghuaEnd(lianggo[j], new Vector3(-530, 460));
                        }
                        isCMSound = true;
                    }
                    this.jieSuanWan.Add(this.SelfResultData[i].betUserId);
                }

            }
            if (isCMSound)
            {
                SoundNiuNiu.PlayCMSound();
            }
        }

        public void GoldDonghua4()
        {
            for (int i = 0; i < this.SelfResultData.Count; i++)
            {
                if (this.SelfResultData[i].isWinLost == 1)
                {
                    DebugLog.Info("庄家吐" + (this.SelfResultData[i].betUserId - 2));
                    // The seat lookup uses betUserId minus 1 into sites, while the coin area uses
                    // betUserId minus 2. Coins from start point 2 are spawned only when that
                    // seat's allBetGold is positive, sized by that amount.
                    if (NiuNiuController.instance.sitePanelGO.sites[this.SelfResultData[i].betUserId - 1].GetComponent<siteItem>().allBetGold > 0)
                    {
                        this.createSomeCM(2, this.SelfResultData[i].betUserId - 2, NiuNiuController.instance.sitePanelGO.sites[this.SelfResultData[i].betUserId - 1].GetComponent<siteItem>().allBetGold);
                    }
                }

            }
        }

        public void GoldDonghua5()
        {
            bool isCMSound = false;
            for (int i = 0; i < this.SelfResultData.Count; i++)
            {
                if (this.SelfResultData[i].isWinLost == 1)
                {
                    if (this.siteGoldList.ContainsKey(this.SelfResultData[i].betUserId - 2))
                    {
                        DebugLog.Info("玩家吃" + (this.SelfResultData[i].betUserId - 2));
                        List<GameObject> lianggo = this.siteGoldList[this.SelfResultData[i].betUserId - 2];
                        for (int j = 0; j < lianggo.Count; j++)
                        {
                            // For a positive winGold the first five coins (j from 0 to 4) fly to
                            // (-795,-454) and the rest to (840,-454); otherwise all go to
                            // (840,-454). With seven coins and winGold 100, five go left and two
                            // go right.
                            if (this.SelfResultData[i].winGold > 0 && j < 5)
                            {
                                this.GoldDonghuaEnd(lianggo[j], new Vector3(-795, -454));
                            }
                            else
                            {
                                this.GoldDonghuaEnd(lianggo[j], new Vector3(840, -454));
                            }
                        }
                        isCMSound = true;
                    }

                    this.jieSuanWan.Add(this.SelfResultData[i].betUserId);
                }
            }
            if (isCMSound)
            {
                SoundNiuNiu.PlayCMSound();
            }
        }

        private void GoldDonghuaEnd(GameObject go, Vector3 endPos)
        {
            // Each coin waits up to 0.3 seconds, then takes 1.5 seconds with easeInBack to reach
            // its exit point, where GoldDestroy removes it.
            float delayTime = UnityEngine.Random.Range(0.0f, 0.3f);
            Hashtable paramsTable = new Hashtable();
            paramsTable.Add("x", endPos.x);
            paramsTable.Add("y", endPos.y);
            paramsTable.Add("time", 1.5f);
            paramsTable.Add("isLocal", true);
            paramsTable.Add("delay", delayTime);
            paramsTable.Add("movetopath", false);
            paramsTable.Add("easeType", iTween.EaseType.easeInBack);
            paramsTable.Add("oncomplete", "GoldDestroy");
            paramsTable.Add("oncompletetarget", this.gameObject);
            paramsTable.Add("oncompleteparams", go);
            iTween.MoveTo(go, paramsTable);

        }

        private void GoldDestroy(GameObject gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        /// <summary>
        /// The controller raises the depth for betting and settlement and lowers it while cards are
        /// dealt.
        /// </summary>
        public void setDepth(bool isTop)
        {
            if (isTop)
            {
                base.gameObject.GetComponent<UIPanel>().depth = 6;
            }
            else
            {
                base.gameObject.GetComponent<UIPanel>().depth = 4;
            }
        }

        public void Clear()
        {
            // Destroys every tracked coin, including ones still in flight, then empties the
            // dictionary; jieSuanWan is cleared separately by the controller.
            foreach (List<GameObject> itemList in this.siteGoldList.Values)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    UnityEngine.Object.Destroy(itemList[i]);
                }
            }
            this.siteGoldList.Clear();
        }

    }
}
