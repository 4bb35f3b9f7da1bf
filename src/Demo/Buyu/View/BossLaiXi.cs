/*
 * Runs the boss-arrival effect and the background and music changes around it. Show checks the
 * game state, sets bossCome, picks a prefab by fish type, creates or reactivates the shared
 * instance and calls Start1. The coroutine started by Start1 waits 5.8 seconds, then calls Come to
 * dim the background and start boss music, and Clear to destroy the effect. Go undoes the dimming
 * and music for a fixed set of type ids and resets bossCome, and the sound and BGM calls are
 * skipped while WordBossMessage.mIsHasBoss is set.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;

namespace Demo.Buyu.View
{

    public class BossLaiXi : MonoBehaviour
    {

        private static GameObject instance = null;
        /// <summary>
        /// Set by Show and cleared by Go; Come acts only while it is true, so a Go arriving before
        /// the 5.8-second wait ends prevents the dimming.
        /// </summary>
        public static bool bossCome = false;

        /// <summary>
        /// Called from Show rather than by Unity, so it runs on every Show, including when an
        /// existing instance is reactivated.
        /// </summary>
        void Start1()
        {
            if (!WordBossMessage.mIsHasBoss)
            {
                SoundCommon.PlayBossLaixi();
            }
            StartCoroutine(lateDead());
        }

        
        IEnumerator lateDead()
        {
                       
            if(!WordBossMessage.mIsHasBoss)
            {
                 BGMAudio.turnDownBGMVolume();
            }
            // Come and Clear run only after this wait; destroying the object earlier stops the
            // coroutine, and then neither runs.
            yield return new WaitForSeconds(5.8f);
            Come();
            Clear();
        }

        public static void Clear()
        {
            GameObject.Destroy(instance);
            instance = null;
        }

        public static void Show(FishType fishType, bool force = false)
        {
            // Show does nothing outside the game, during the first 2 seconds of the scene unless
            // force is set, or while WaterWave.isYuChaoing is true.
            if(Main.IsBuyuGaming()==false)
            {
                return;
            }
            if (Scene.getPastTime() < 2 && force == false)
            {
                return;
            }
            if (WaterWave.isYuChaoing() == true)
            {
                return;
            }
            if (force == false && !FishBase.ContainsFishType(fishType))
            {
                
            }
            bossCome = true;
           


            // Fish types not matched below fall back to the BingLong effect.
            ResKey resKey = ResKey.Buyu_FX_BossLaiXi_BingLong;

            if(fishType == FishType.Fish_AnYeZhuZai)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_AnYeMoLong;
            }else if(fishType == FishType.Fish_BingLong)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_BingLong;
            }else if(fishType == FishType.Fish_CaiShen)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_CaiShen;
            }else if(fishType == FishType.Fish_JixieBoss)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_JiXieYu;
            }else if(fishType == FishType.Fish_ShiRenYu)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_ShiRenYu;
            }else if(fishType == FishType.Fish_ZhangYu)
            {
                resKey = ResKey.Buyu_FX_BossLaiXi_ZhangYu;
            }

            // Clear nulls instance after destroying it, so after a full run the next Show
            // instantiates a new prefab; otherwise the existing instance is reactivated and
            // reused.
            if (instance == null)
            {
                GameObject resource = ResManager.getOne().Load(resKey, string.Empty) as GameObject;
                instance = GameObject.Instantiate(resource) as GameObject;

                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
                instance.transform.localPosition = new Vector3(960, 540, 0);
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                instance.SetActive(true);
            }
            instance.GetComponent<BossLaiXi>().Start1();
        }

        public static bool isShowing()
        {
            // Counts only an existing instance that is itself active.
            return instance != null && instance.activeSelf;
        }

        public static void Come()
        {
            if(bossCome)
            {
                GameObject goBackGround = GOManager.getOne().Get("background", string.Empty, false);
                if (goBackGround != null)
                {
                    // Halves each color channel of the background sprite; Go restores it to white.
                    goBackGround.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    
                    if(!WordBossMessage.mIsHasBoss)
                    {
                        Demo.Common.View.BGMAudio.startBossLaixi();
                    }
                }
            }
            
        }

        public static void Go(int fishType)
        {
            // Only these type ids end the boss state; any other id leaves the background, music
            // and bossCome unchanged.
            if (fishType == 402 ||
                        fishType == 401 ||
                        fishType == 450 ||
                        fishType == 403 ||
                        fishType == 404 ||
                        fishType == 405 ||
                        fishType == 406)
            {
                GameObject goBackGround = GOManager.getOne().Get("background", string.Empty, false);
                if (goBackGround != null)
                {
                    goBackGround.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);

                    if (!WordBossMessage.mIsHasBoss)
                    {
                        Demo.Common.View.BGMAudio.stopBossLaixi();
                    }
                }
                bossCome = false;
             
            }
        }
    }
}
