/*
 * Lays out and animates nine cards. FapaiAnimate deals them back-up from the centre to fixed slots
 * and flips card 2. ShowResult flips the rest in three waves, and showPokerGrey dims the cards
 * whose indices are not in the winning list. Clear parks every card offscreen. ShowPokerFace flips
 * a card by stepping through five frame sprites, then shows the child "Sprite" named by the card
 * id.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class PokerPanel:MonoBehaviour
    {        
        /// <summary>
        /// Needs at least nine entries; index i uses pokerPos[i].
        /// </summary>
        public GameObject[] pokers;

        /// <summary>
        /// Slots 0–1 and 7–8 are the outer pairs at y 440; slots 2–6 form the centre row at y 460.
        /// </summary>
        List<Vector3> pokerPos= new List<Vector3> {
            new Vector3(-460, 440), 
            new Vector3(-410, 440),
            new Vector3(-220, 460),             
            new Vector3(-110, 460),                         
            new Vector3(0, 460),                         
            new Vector3(110, 460),                                    
            new Vector3(220, 460),                                    
            new Vector3(410, 440), 
            new Vector3(460, 440)
        };

        /// <summary>
        /// Offscreen parking spot used by Clear.
        /// </summary>
        Vector3 faraway= new Vector3(10000, 0, 0);

        public void ShowResult(int[] pokerValueList)
        {
            StartCoroutine(lateShowResult(pokerValueList));
        }

        /// <summary>
        /// Card 2 is skipped because FapaiAnimate already revealed it. Order: left pair, right pair
        /// 0.5 s later, then centre cards 3–6 after another 0.5 s. pokerValueList needs at least
        /// nine values.
        /// </summary>
        IEnumerator lateShowResult(int[] pokerValueList)
        {
            StartCoroutine(ShowPokerFace(pokers[0], pokerValueList[0]));
            StartCoroutine(ShowPokerFace(pokers[1], pokerValueList[1]));
            yield return new WaitForSeconds (0.5f);            
            StartCoroutine(ShowPokerFace(pokers[7], pokerValueList[7]));
            StartCoroutine(ShowPokerFace(pokers[8], pokerValueList[8]));
            yield return new WaitForSeconds (0.5f);            
            StartCoroutine(ShowPokerFace(pokers[3], pokerValueList[3]));
            StartCoroutine(ShowPokerFace(pokers[4], pokerValueList[4]));
            StartCoroutine(ShowPokerFace(pokers[5], pokerValueList[5]));
            StartCoroutine(ShowPokerFace(pokers[6], pokerValueList[6]));
        }
        
        public void showPokerGrey(int[] winPokerList)
        {
            // Entries are card indices, not card values. Example: {0,1,2,3,4} dims cards 5–8 to
            // half brightness.
            List<int> winPokerListElement= new List<int>(winPokerList);
            for (int i = 0; i < pokers.Length; i++)
            {
                if( !winPokerListElement.Contains(i) ) {
                    pokers[i].transform.Find("Sprite").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f) ;
                }
            }
        }

        // 发牌动画
        public void FapaiAnimate (int showPokerId)
        {
            for(int i= 0; i< 9; i++) {
                pokers[i].transform.localPosition= Vector3.zero;
                ShowPokerBack(pokers[i]);
                // Card i starts its 0.1 s move after i*0.2 s, so card 8 leaves at 1.6 s. The deal
                // sound is queued with the same delay.
                TweenUtil.TweenMove(pokers[i], Vector3.zero, pokerPos[i], 0.1f, i*0.2f, UITweener.Style.Once, UITweener.Method.EaseInOut);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(PlayFaPaiSound), i*0.2f);
            }  
            // Flips card 2 after 2 s.
            StartCoroutine(ShowPokerFace(pokers[2], showPokerId, 2f));                        
        }

        void PlayFaPaiSound()
        {
            SoundNiuZai.PlayFaPai();
        }


        public IEnumerator ShowPokerFace(GameObject poker, int pokerId, float delay= 0f)
        {
           
            yield return new WaitForSeconds(delay);
            SoundNiuZai.PlayFanPai();
            UISprite sprite = poker.GetComponent<UISprite>();
            // Five frames of 0.05 s each plus one more wait, so a flip takes 0.3 s after the
            // delay.
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.05f);
                sprite.spriteName = "pai-fanpai" + i;
            }
            yield return new WaitForSeconds(0.05f);
            poker.transform.Find("Sprite").gameObject.SetActive(true);           
            poker.transform.Find("Sprite").GetComponent<UISprite>().spriteName = pokerId.ToString();
            // Resetting to white undoes any grey left by showPokerGrey.
            poker.transform.Find("Sprite").GetComponent<UISprite>().color = new Color(1, 1, 1);            
        }


        // 显示牌背面
        public void ShowPokerBack(GameObject poker)
        {   
            poker.GetComponent<UISprite>().spriteName = "pai-beimian";
            // The face child is hidden, so only the back sprite shows.
            poker.transform.Find("Sprite").gameObject.SetActive(false);
        }

        public void Clear()
        {
            for (int i = 0; i < 9; i++)
            {
                pokers[i].transform.localPosition= faraway;
                ShowPokerBack(pokers[i]);               
            }
        }
    }
}
