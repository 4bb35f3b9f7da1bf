/*
 * Shows the hand-type labels for the red and blue sides after a result. When one side wins, its
 * label uses the normal sprite, the loser's uses the grey list, and that side's effect starts at
 * once. Its background is queued to appear 0.5 s later. A tie shows both sides normally. Each
 * label is then sized by its type.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class PokerTypePanel : MonoBehaviour
    {
        public GameObject redUserType;
        public GameObject blueUserType;

        public GameObject redBg;
        public GameObject blueBg;

        public GameObject redFx;
        public GameObject blueFx;

        /// <summary>
        /// Indexed directly by the hand-type value 1–10; index 0 is a blank filler. A value above
        /// 10 or below 0 throws.
        /// </summary>
        List<string> userPokerSkin= new List<string> {
            string.Empty,
            "zi-gaopai",
            "zi-duizi",
            "zi-liangdui",
            "zi-santiao",
            "zi-shunzi",
            "zi-tonghua",
            "zi-hulu",
            "zi-jingang",
            "zi-tonghuashun",
            "zi-huangjiatonghuashun"
        };

        /// <summary>
        /// Grey variants, indexed the same way as userPokerSkin.
        /// </summary>
        List<string> userPokerSkinGrey= new List<string> {
            string.Empty,
            "zi-gaopai1",
            "zi-duizi1",
            "zi-liangdui1",
            "zi-santiao1",
            "zi-shunzi1",
            "zi-tonghua1",
            "zi-hulu1",
            "zi-jingang1",
            "zi-tonghuashun1",
            "zi-huangjiatonghuashun"
        };
        public void Clear()
        {
            this.gameObject.SetActive(false);
        }

        public void showUserPokerTypeAnimate(int redUserTypeValue, int blueUserTypeValue, int winner )
        {
            SoundNiuZai.PlayWINSound();
            this.gameObject.SetActive(true);
            redUserType.SetActive(true);
            blueUserType.SetActive(true);
            // The panel is reused each round, so effects and backgrounds are reset before one side
            // is chosen.
            redFx.SetActive(false);
            blueFx.SetActive(false);
            redBg.SetActive(false);
            blueBg.SetActive(false);
            // 1赢-1输,3赢1输，2平
            if(winner== 1) {
                redFx.SetActive(true);     
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showRedBg), 0.5f);                
                redUserType.GetComponent<UISprite>().spriteName = userPokerSkin[redUserTypeValue];
                blueUserType.GetComponent<UISprite>().spriteName = userPokerSkinGrey[blueUserTypeValue];
            }
            else if(winner== 3) {
                blueFx.SetActive(true); 
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showBlueBg), 0.5f);             
                redUserType.GetComponent<UISprite>().spriteName = userPokerSkinGrey[redUserTypeValue];
                blueUserType.GetComponent<UISprite>().spriteName = userPokerSkin[blueUserTypeValue];
            }
            else {
                // Any winner other than 1 or 3 is handled as a tie: both effects, both delayed
                // backgrounds, both normal sprites.
                redFx.SetActive(true);     
                           
                blueFx.SetActive(true);  
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showRedBg), 0.5f);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showBlueBg), 0.5f);

                redUserType.GetComponent<UISprite>().spriteName = userPokerSkin[redUserTypeValue];
                blueUserType.GetComponent<UISprite>().spriteName = userPokerSkin[blueUserTypeValue];
            }

            //优化同花顺外框
            SetTypeWH(redUserType.GetComponent<UISprite>(),(PokerType)redUserTypeValue);
            // The int value is cast to PokerType without a range check.
            SetTypeWH(blueUserType.GetComponent<UISprite>(),(PokerType)blueUserTypeValue);
        }
        /// <summary>
        /// HuangJiaTongHuaShun gets 376x80; every other type, TongHuaShun included, gets 158x80.
        /// </summary>
        void SetTypeWH(UISprite sprite, PokerType type)
        {
            if(type== PokerType.TongHuaShun) {
                sprite.width= 158;
                sprite.height= 80;
            }
            else if(type== PokerType.HuangJiaTongHuaShun) {
                sprite.width= 376;
                sprite.height= 80;
            }
            else {
                sprite.width= 158;
                sprite.height= 80;
            }
        }

        void showRedBg()
        {
            redBg.SetActive(true);
        }

        void showBlueBg()
        {
            blueBg.SetActive(true);
        }
  
    }
}
