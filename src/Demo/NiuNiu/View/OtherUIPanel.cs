/*
 * Owns the shared round timer label and the player's info, tips and online count labels.
 * beginColck runs an iTween value countdown from a number of seconds to 0 on this object and calls
 * the named update method each frame. The three setclock methods start the betting, dealing and
 * settlement clocks. Each update method acts only when the whole second changes, and the
 * settlement one triggers GoldPanel's coin steps and the result panel at fixed seconds.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    public class OtherUIPanel : MonoBehaviour
    {
        void Start()
        {
            this.setUserInfo();
            this.beginColck(15, "setTimerLabel", "timeEnd");
        }

        public UILabel timer;
        public UISprite myHeadImg;
        public UILabel myNick;
        public UILabel myGold;
        public UILabel allUserNum;
        public UILabel tips;

        private void beginColck(int second, string onupdate, string oncomplete)
        {
            // Keeps one countdown at a time: an iTween already on this object is destroyed before
            // the new one starts.
            if (this.gameObject.GetComponent<iTween>() != null)
            {
                GameObject.Destroy(this.gameObject.GetComponent<iTween>());
            }
            // The update and complete methods are looked up by name, so they must keep those
            // names; the value runs from second down to 0 over second seconds.
            iTween.ValueTo(gameObject, iTween.Hash("from", second, "to", 0, "time", second, "onupdate", onupdate, "onupdatetarget", gameObject, "oncomplete", oncomplete, "oncompletetarget", gameObject));
        }

        private void setTimerLabel(float val)
        {
            timer.text = ((int)val).ToString();
        }

        private void timeEnd()
        {

        }

        private int time1 = 15;

        public void setclock1()
        {
            // 16 is above any value the countdown yields, so the first update always counts as a
            // new second and shows 15.
            this.time1 = 16;
            this.beginColck(15,"setTimerLabel1","timeEnd1");
        }

        private void setTimerLabel1(float val)
        {
            int iVal = ((int)val);
            // Once per whole second during betting, this refreshes the label and requests the bet
            // totals; the tick sound plays from 5 down to 0.
            if (iVal != this.time1)
            {
                timer.text = iVal.ToString();
                RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST();
                if (iVal < 6)
                {
                    SoundNiuNiu.PlayDJSSound();
                }
            }
            this.time1 = iVal;
        }

        private void timeEnd1()
        {

        }

        private int time2 = 15;

        public void setclock2()
        {
            this.time2 = 16;
            this.beginColck(15, "setTimerLabel2", "timeEnd2");
        }

        private void setTimerLabel2(float val)
        {
            int iVal = ((int)val);
            if (iVal != this.time2)
            {
                timer.text = iVal.ToString();
            }
            this.time2 = iVal;
        }

        private void timeEnd2()
        {

        }

        private int time3 = 15;

        public void setclock3()
        {
            this.time3 = 16;
            this.beginColck(15, "setTimerLabel3", "timeEnd3");
        }

        private void setTimerLabel3(float val)
        {
            int iVal = ((int)val);
            if (iVal != this.time3)
            {
                timer.text = iVal.ToString();
                // Schedule: 14 spawns lost-bet coins, 13 sweeps them, 11 spawns won-bet coins and
                // 9 sweeps those. At 10 the result panel opens if jieSuanWan already has 4
                // entries, e.g. four entries that all lost; otherwise the check at 7 catches it
                // after GoldDonghua5. Adding 1 makes the count 5, so the panel opens once.
                if (iVal == 14)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua2();
                }
                if (iVal == 13)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua3();
                }
                if (iVal == 10)
                {
                    if (NiuNiuController.instance.goldPanelGO.jieSuanWan.Count == 4)
                    {
                        NiuNiuController.instance.goldPanelGO.jieSuanWan.Add(1);
                        NiuNiuController.instance.showResultPanel();
                    }
                }
                if (iVal == 11)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua4();
                }
                if (iVal == 9)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua5();
                }
                if (iVal == 7)
                {
                    if (NiuNiuController.instance.goldPanelGO.jieSuanWan.Count == 4)
                    {
                        NiuNiuController.instance.goldPanelGO.jieSuanWan.Add(1);
                        NiuNiuController.instance.showResultPanel();
                    }
                }
                if (iVal < 6)
                {
                    SoundNiuNiu.PlayDJSSound();
                }
            }
            // time3 is updated after the checks, so when showResultPanel reads getTime3 at second
            // 10 it normally gets 11, and at second 7 it gets 8.
            this.time3 = iVal;
        }

        private void timeEnd3()
        {

        }

        public int getTime3()
        {
            return this.time3;
        }

        public void setUserInfo()
        {
            this.myHeadImg.spriteName = User.Role.AvatarId.ToString();
            this.myNick.text = User.Role.Nick;
            this.myGold.text = User.Role.Gold.ToString();
        }

        public void setUserNum(int num)
        {
            this.allUserNum.text = "在线玩家：" + num + "人";
        }

        public void setTips(string str)
        {
            this.tips.text = str;
        }
   
    }
}
