/*
 * Shows two values as two pairs of sprites, a shangshai pair and a qianshai pair. SetValue must
 * run first: it sets all four sprite names and keeps the values. ShowShangShai reveals the first
 * pair, ShowQianShai places the second pair by the winning SzTypeEnum and plays a sound for the
 * sum, and Hide hides everything.
 */
using Demo.Common.View;
using Demo.ShuiHuZhuan.Model;
using UnityEngine;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
    public class ShaiZiPanel : MonoBehaviour
    {
        public UISprite shangShaizi1;
        public UISprite shangShaizi2;
        public UISprite qianShaizi1;
        public UISprite qianShaizi2;

        int dianshu1;
        int dianshu2;

        /// <summary>
        /// Each value picks a sprite by name suffix, such as shangshai3 and qianshai3 for a value
        /// of 3.
        /// </summary>
        public void SetValue(int v1, int v2)
        {
            shangShaizi1.spriteName = "shangshai" + v1;
            shangShaizi2.spriteName = "shangshai" + v2;
            qianShaizi1.spriteName = "qianshai" + v1;
            qianShaizi2.spriteName = "qianshai" + v2;
            dianshu1 = v1;
            dianshu2 = v2;
        }

        public void ShowShangShai()
        {
            this.gameObject.SetActive(true);
            shangShaizi1.gameObject.SetActive(true);
            shangShaizi2.gameObject.SetActive(true);
        }

        public void ShowQianShai(SzTypeEnum winType)
        {
            // BUY_BIG puts the pair at x 250 and 350, BUY_TIE at -50 and 50, and any other value
            // at -350 and -250, all at y -80.
            if (winType == SzTypeEnum.BUY_BIG)
            {
                qianShaizi1.transform.localPosition = new Vector3(250f, -80f, 0f);
                qianShaizi2.transform.localPosition = new Vector3(350f, -80f, 0f);
            }
            else if (winType == SzTypeEnum.BUY_TIE)
            {
                qianShaizi1.transform.localPosition = new Vector3(-50f, -80f, 0f);
                qianShaizi2.transform.localPosition = new Vector3(50f, -80f, 0f);
            }
            else
            {
                qianShaizi1.transform.localPosition = new Vector3(-350f, -80f, 0f);
                qianShaizi2.transform.localPosition = new Vector3(-250f, -80f, 0f);
            }
            qianShaizi1.gameObject.SetActive(true);
            qianShaizi2.gameObject.SetActive(true);

            // Uses the values stored by the last SetValue; for 3 and 5 the sound is chosen by 8.
            var dianshu = dianshu1 + dianshu2;
            SoundSHZ.PlayShaiZiDianShu(dianshu);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
            shangShaizi1.gameObject.SetActive(false);
            shangShaizi2.gameObject.SetActive(false);
            qianShaizi1.gameObject.SetActive(false);
            qianShaizi2.gameObject.SetActive(false);
        }
    }

} 
