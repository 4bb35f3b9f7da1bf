/*
 * Animates chips on the table. createSomeCM turns a bet amount into one to eight chip sprites.
 * Each chip flies from one of two start points to a random spot inside the rectangle of one of
 * eight bet sites, then shrinks slightly on landing. Chips are kept per site in siteGoldList.
 * GoldDonghua5 sends the chips of the winning sites to a start point and destroys each one on
 * arrival; Clear destroys the rest and empties the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.View
{
	//筹码面板类
	public class GoldPanel : MonoBehaviour
	{
		public GameObject goldPrefab;

        /// <summary>
        /// Rectangle in this panel's local coordinates; x and y are picked with integer
        /// Random.Range, so the max edges themselves are never chosen.
        /// </summary>
        struct posInfo
        {
            public int minx;
            public int miny;
            public int maxx;
            public int maxy;

            public posInfo(int a,int b,int c,int d)
            {
                minx = a;
                miny = b;
                maxx = c;
                maxy = d;
            }
        }

        /// <summary>
        /// Maps a 0-based site index to the chips spawned there, in creation order; GoldDonghua5
        /// relies on that order to pick the first three.
        /// </summary>
        private Dictionary<int, List<GameObject>> siteGoldList = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// One rectangle per site, indexed by the 0-based endPos that BetPanel passes as userId -
        /// 1.
        /// </summary>
        private List<posInfo> BetPosList = new List<posInfo>() { new posInfo(-514, 57, -250, 236), 
        new posInfo(-123, 57, 108, 240), new posInfo(241, 59, 540, 240), new posInfo(-527, -120, -288,-77), 
        new posInfo(-170, -120, 182,-77), new posInfo(305, -120, 675,-77), new posInfo(-520, -302, -50,-235),
        new posInfo(70, -296, 550,-235) };


        void Start()
		{
		}

		public void createSomeCM(int startPos, int endPos, long num)
		{
            createSomeGold(startPos, endPos, num);
		}

        public void createSomeGold(int startPos, int endPos, long num)
        {
            // The chip count grows with the amount: e.g. 75000 is below 100000, so 3 chips are
            // made, and 10,000,000 or more gives 8.
            if (num < 10000)
            {
                createGold(startPos, endPos);
            }
            else if (num < 50000)
            {
                for (int i = 0; i < 2; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 100000)
            {
                for (int i = 0; i < 3; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 500000)
            {
                for (int i = 0; i < 4; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 1000000)
            {
                for (int i = 0; i < 5; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 5000000)
            {
                for (int i = 0; i < 6; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else if (num < 10000000)
            {
                for (int i = 0; i < 7; i++)
                {
                    createGold(startPos, endPos);
                }
            }
            else {
                for (int i = 0; i < 8; i++)
                {
                    createGold(startPos, endPos);
                }
            }
          
            

        }

		private void createCM(int sPos, int endPos, string spriteName)
		{
			Vector3 vRand;
			float delayTime = 0f;
            // Start point 1 launches at once from the left; any other start launches from the
            // right after a random delay of 0 to 1, which staggers chips spawned together.
            if (sPos == 1)//蓝方起始点
            {
				vRand = new Vector3(-750f, -445f);
            }
            else//红方起始点
            {
            	vRand = new Vector3(840f, -445f);
				delayTime = UnityEngine.Random.Range(0f,1f);
            }
            //筹码随机生成位置
            int toX = UnityEngine.Random.Range(BetPosList[endPos].minx,BetPosList[endPos].maxx);
            int toY = UnityEngine.Random.Range(BetPosList[endPos].miny, BetPosList[endPos].maxy);


            GameObject go = GameObject.Instantiate(goldPrefab) as GameObject;
            // Parenting first makes the position and the iTween move, flagged isLocal, relative to
            // this panel.
            go.transform.parent = this.transform;
            go.transform.localPosition = vRand;
            go.transform.localScale = Vector3.one * 1.1f;
            go.GetComponent<UISprite>().spriteName = spriteName;
            if (!siteGoldList.ContainsKey(endPos))
            {
                siteGoldList.Add(endPos, new List<GameObject>());
            }
            siteGoldList[endPos].Add(go);

			Hashtable ht = new Hashtable();	
			ht.Add("x",toX);
			ht.Add("y",toY);
			ht.Add("time",.3f);

			ht.Add("isLocal",true);
			ht.Add("delay",delayTime);

			ht.Add("movetopath",false);
			ht.Add("easeType",iTween.EaseType.linear);
			// iTween calls the callback by name on this panel's GameObject, with the chip as its
			// argument, so renaming GoldDonghua1 or GoldDonghuaEnd breaks the callback.
			ht.Add("oncomplete","GoldDonghua1");
			ht.Add("oncompletetarget",gameObject);
			ht.Add("oncompleteparams",go);
			
			iTween.MoveTo(go, ht);

		}

		private void createGold(int sPos, int endPos)
		{
			createCM(sPos,endPos,"jinbi");
		}

		private void GoldDonghua1(GameObject go)
		{
			// Undoes the 1.1 spawn scale to give a landing bounce, and plays the chip sound once
			// per chip.
			TweenUtil.TweenScale(go,Vector3.one*1.1f,Vector3.one,0.2f,0,UITweener.Style.Once,UITweener.Method.EaseInOut);

            SoundNiuZai.PlayChip();
        }

		public void GoldDonghua5()
		{
            bool hasBet = false;
            int win1 = NiuZaiController.GetOne().winSite1;
            int win2 = NiuZaiController.GetOne().winSite2;
            // A negative winSite value skips that site. hasBet is set for any non-negative site
            // even when it has no chips, so the sound still plays.
            if (win1 >= 0)
            {
                int index = 0;
                int flyToX;
                if (siteGoldList.ContainsKey(win1) && siteGoldList[win1].Count > 0)
                {
                    foreach (GameObject item in siteGoldList[win1])
                    {
                        index++;
                        // When the player bet on this site, the first three chips (index 1 to 3)
                        // fly to the left point at -750 and the rest to the right point at 840;
                        // otherwise all of them go right.
                        if (NiuZaiController.GetOne().panelBet.GetMyBetValue(win1) > 0 && index < 4)
                        {
                            flyToX = -750;
                        }
                        else
                        {
                            flyToX = 840;
                        }
                        float delay = UnityEngine.Random.Range(0,0.3f);
                        Hashtable ht = new Hashtable();
                        ht.Add("x", flyToX);
                        ht.Add("y", -445);
                        ht.Add("time", delay);

                        ht.Add("isLocal", true);
                        ht.Add("delay", delay);

                        ht.Add("movetopath", false);
                        ht.Add("easeType", iTween.EaseType.easeInBack);
                        ht.Add("oncomplete", "GoldDonghuaEnd");
                        ht.Add("oncompletetarget", gameObject);
                        ht.Add("oncompleteparams", item);

                        iTween.MoveTo(item, ht);
                    }
                }
                hasBet = true;
            }
            if (win2 >= 0)
            {
                int index = 0;
                int flyToX;
                if (siteGoldList.ContainsKey(win2) && siteGoldList[win2].Count > 0)
                {
                    foreach (GameObject item in siteGoldList[win2])
                    {
                        index++;
                        if (NiuZaiController.GetOne().panelBet.GetMyBetValue(win2) > 0 && index < 4)
                        {
                            flyToX = -750;
                        }
                        else
                        {
                            flyToX = 840;
                        }
                        float delay = UnityEngine.Random.Range(0,0.3f);
                        Hashtable ht = new Hashtable();
                        ht.Add("x", flyToX);
                        ht.Add("y", -445);
                        ht.Add("time", 1.5f);

                        ht.Add("isLocal", true);
                        ht.Add("delay", delay);

                        ht.Add("movetopath", false);
                        ht.Add("easeType", iTween.EaseType.easeInBack);
                        ht.Add("oncomplete", "GoldDonghuaEnd");
                        ht.Add("oncompletetarget", gameObject);
                        ht.Add("oncompleteparams", item);

                        iTween.MoveTo(item, ht);
                    }
                }
                hasBet = true;
            }
            if(hasBet)
            {
                SoundNiuZai.PlayChouMa();
            }
		}

		private void GoldDonghuaEnd(GameObject gameObject)
		{
			// Only the GameObject is destroyed; its entry stays in siteGoldList until Clear.
			GameObject.Destroy(gameObject);
		}

        /// <summary>
        /// 发牌完毕后,清空上一局的筹码
        /// </summary>
        public void Clear()
        {
            // Destroys every tracked chip, including the chips on losing sites that GoldDonghua5
            // left in place.
            foreach (List<GameObject> itemList  in this.siteGoldList.Values)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    GameObject.Destroy(itemList[i]);
                }
            }
            this.siteGoldList.Clear();
        }
	}
}
