/*
 * Runs the dice-guess betting panel. Start binds the big, small and tie buttons to handlers. Each
 * handler acts only while DiceGame.Instance.canBetState is true. It clears that flag and
 * canBetTicks, hides the prompt sprites, sends the bet request and moves the ingot to the chosen
 * side. BeginBetFlash and EndBetFlash show and hide the three prompt sprites and the arrow.
 * WinAnimate plays a frame animation on the winning side's sprite, hides the ingot, and after 2
 * seconds lets EndWinAnimate restore the ingot and hide all three sprites.
 */
using UnityEngine;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
    public class BetPanel : MonoBehaviour
    {
        public UISprite spriteDa, spriteXiao, spriteHe;
        public GameObject yuanBao;
        public GameObject jiantou;
        public GameObject buttonBetDa, buttonBetXiao, buttonBetHe;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonBetDa).onClick = BetDa;
            UIEventListener.Get(buttonBetXiao).onClick = BetXiao;
            UIEventListener.Get(buttonBetHe).onClick = BetHe;
        }

        void BetDa(GameObject button)
        {
            // canBetState is cleared before sending, so a second tap in the same betting window
            // sends nothing.
            if(DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                Network.RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_BIG);
                ShowYuanBao(SzTypeEnum.BUY_BIG);
            }
        }

        void BetXiao(GameObject button)
        {
            if (DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                Network.RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_SMALL);
                ShowYuanBao(SzTypeEnum.BUY_SMALL);
            }
        }

        void BetHe(GameObject button)
        {
            if(DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                Network.RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_TIE);
                ShowYuanBao(SzTypeEnum.BUY_TIE);
            }
        }

        public void BeginBetFlash()
        {
            spriteDa.gameObject.SetActive(true);
            spriteHe.gameObject.SetActive(true);
            spriteXiao.gameObject.SetActive(true);
            jiantou.SetActive(true);
            spriteDa.spriteName = "yada";
            spriteHe.spriteName = "yahe";
            spriteXiao.spriteName = "yaxiao";
        }

        public void EndBetFlash()
        {
            spriteDa.gameObject.SetActive(false);
            spriteHe.gameObject.SetActive(false);
            spriteXiao.gameObject.SetActive(false);
            jiantou.SetActive(false);
        }

        /// <summary>
        /// 赢的动画
        /// </summary>
        /// <param name="type"></param>
        /// <param name="beishu"></param>
        public void WinAnimate(int type = 0, int beishu = 1)
        {
            //0赢小，1赢合，2赢大
            string animateName = string.Empty;
            // num is passed to PlayAnimate with the name. For example, type 2 with beishu 4 gives
            // "r_gold_4_" and 7. beishu 1 or 2 keeps 3. Any beishu other than 1, 2, 4 or 6 adds no
            // suffix, leaving for instance "r_gold_" with 3.
            int num = 3;
            GameObject showObj = null;
            if (type == 2)//da
            {
                animateName = "r_gold_";
                showObj = spriteDa.gameObject;

            }
            else if (type == 0)//xiao
            {
                animateName = "l_gold_";
                showObj = spriteXiao.gameObject;
            }
            else
            {
                // Any type other than 0 or 2 falls through to the tie sprite and the "m_gold_"
                // prefix.
                animateName = "m_gold_";
                showObj = spriteHe.gameObject;
            }

            if (beishu == 1)
            {
                animateName += "1_";
                num = 3;
            }
            else if (beishu == 2)
            {
                animateName += "2_";
            }
            else if (beishu == 4)
            {
                animateName += "4_";
                num = 7;
            }
            else if (beishu == 6)
            {
                animateName += "6_";
                num = 7;
            }
            showObj.SetActive(true);
            Common.View.PlaySequenceFrameOld.PlayAnimate(showObj, animateName,
                                                        num, 8, Common.View.PlayType.Once);
            // The cleanup is queued for 2.0 seconds later. The ingot stays hidden until then.
            Lib.GlobalTaskQueue.AddTask(EndWinAnimate, 2.0f);
            yuanBao.SetActive(false);
        }

        void EndWinAnimate()
        {
            yuanBao.SetActive(true);
            // The animation component is removed from all three sprites, because WinAnimate may
            // have played on any one of them.
            Common.View.PlaySequenceFrameOld.RemoveAnimateCom(spriteDa.gameObject);
            Common.View.PlaySequenceFrameOld.RemoveAnimateCom(spriteXiao.gameObject);
            Common.View.PlaySequenceFrameOld.RemoveAnimateCom(spriteHe.gameObject);
            spriteDa.gameObject.SetActive(false);
            spriteHe.gameObject.SetActive(false);
            spriteXiao.gameObject.SetActive(false);

        }

        public void ShowYuanBao(SzTypeEnum type)
        {
            Model.SoundSHZ.PlaySound("bibei_yazhu");//普通下注音效
            int number = 0;
            // The ingot's x offset is 320 for big, -320 for small and 0 for tie, always at y -160.
            if (type == SzTypeEnum.BUY_BIG)
            {
                number = 320;
            }
            else if (type == SzTypeEnum.BUY_SMALL)
            {
                number = -320;
            }
            yuanBao.transform.localPosition = new Vector3(number, -160f);

            yuanBao.SetActive(true);
        }

        public void HideYuanBao()
        {
            yuanBao.SetActive(false);
        }


    }
}
