/*
 * Shows the end-of-round result panel. show fills the bet and win labels from the
 * GameWinLostResult stored by setData, activates the panel and starts an iTween countdown on the
 * exit button's label. One of four result marks is shown with a matching sound. The panel closes
 * either on click or when the countdown ends.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.Lib;

namespace Demo.NiuNiu.View
{
    /// <summary>
    /// 结算面板
    /// </summary>
    public class resultPanel : MonoBehaviour
    {
        public GameObject buttonExit;
        public UILabel myBet;
        public UILabel allBet;
        public UILabel myWin;
        public UILabel allWin;
        public UILabel nick1;
        public UILabel nick2;
        public UILabel nick3;
        public UILabel nick4;
        public UILabel reward1;
        public UILabel reward2;
        public UILabel reward3;
        public UILabel reward4;

        public GameObject yingla;
        public GameObject shula;
        public GameObject zjtc;
        public GameObject zjtp;


        void Start()
        {
            UIEventListener.Get(this.buttonExit).onClick = this.onClose;
        }

        //弹出结算界面
        public void show(int time)
        {
            // setData must have run first; while data is still null, the first access throws
            // NullReferenceException.
            this.myBet.text = this.data.myBet.ToString();
            this.allBet.text = this.data.markersTotalBet.ToString();
            this.myWin.text = this.data.myWinLost.ToString();
            this.allWin.text = this.data.markersWinLost.ToString();
            this.nick1.text = this.data.nickPlayer1.ToString();
            this.nick2.text = this.data.nickPlayer2.ToString();
            this.nick3.text = this.data.nickPlayer3.ToString();
            this.nick4.text = this.data.nickPlayer4.ToString();
            this.reward1.text = this.data.WinLostPlayer1.ToString();
            this.reward2.text = this.data.WinLostPlayer2.ToString();
            this.reward3.text = this.data.WinLostPlayer3.ToString();
            this.reward4.text = this.data.WinLostPlayer4.ToString();
            base.gameObject.SetActive(true);
            this.beginColck(time, "setTimerLabel", "timeEnd");
            NiuNiuController.instance.otherUIPanelGO.setTips("休息一下...");
            // All four marks are reset before one is chosen, so a mark from an earlier round does
            // not stay visible; a gameResultStatus outside 1 to 4 shows no mark and plays no
            // sound.
            this.yingla.SetActive(false);
            this.shula.SetActive(false);
            this.zjtc.SetActive(false);
            this.zjtp.SetActive(false);
            // Statuses 1 and 4 play the win sound; 2 and 3 play the lose sound.
            if (this.data.gameResultStatus == 1)
            {
                SoundNiuNiu.PlayWINSound();
                this.yingla.SetActive(true);
            }
            if (this.data.gameResultStatus == 2)
            {
                SoundNiuNiu.PlayLOSTSound();
                this.shula.SetActive(true);
            }
            if (this.data.gameResultStatus == 3)
            {
                SoundNiuNiu.PlayLOSTSound();
                this.zjtc.SetActive(true);
            }
            if (this.data.gameResultStatus == 4)
            {
                SoundNiuNiu.PlayWINSound();
                this.zjtp.SetActive(true);
            }
        }

        private void beginColck(int second, string onupdate, string oncomplete)
        {
            // Unlike OtherUIPanel's beginColck, this does not remove an earlier iTween; onClose
            // does that when the panel is hidden.
            iTween.ValueTo(gameObject, iTween.Hash("from", second, "to", 0, "time", second, "onupdate", onupdate, "onupdatetarget", gameObject, "oncomplete", oncomplete, "oncompletetarget", gameObject));
        }

        private void setTimerLabel(float val)
        {
            // The exit label shows 确定 followed by the remaining whole seconds, e.g. 确定8.
            this.buttonExit.transform.Find("Label").GetComponent<UILabel>().text = "确定" + ((int)val).ToString();
        }

        private void timeEnd()
        {
            this.onClose(null);
        }

        public void onClose(GameObject go)
        {
            // The countdown tween is destroyed so the next show starts with one fresh countdown.
            if (this.gameObject.GetComponent<iTween>() != null)
            {
                GameObject.Destroy(this.gameObject.GetComponent<iTween>());
            }
            this.gameObject.SetActive(false);
        }


        private GameWinLostResult data;

        public void setData(GameWinLostResult dataTmp)
        {
            this.data = dataTmp;
        }

    }
}
