/*
 * Drives a seven-slot daily lottery display. Awake collects the children of the "Iocn" object into
 * mIcon and wires each one's "ClickBtu" to OnButtonIcon. SetInfo then reads the
 * SuperLotto7DayModel entry for ID. It uses the current day to decide which slot shows its click
 * button, and it uses the stored result string to set the number sprites. The click handlers only
 * record a mode in isGold. UpdateInfo lowers the model's remaining-times counter by one.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class SuperLotto7DayPanel : ActivityBasePanel
    {
        public static GameObject instance = null;

        private GameObject mButton_GetGold;

        private GameObject mButton_GetDiamond;
        private UILabel mLabel_ActivityTitle;

        /// <summary>
        /// One entry per child of "Iocn", in hierarchy order. SetInfo indexes up to mIcon[6] and
        /// one entry per result segment, so the hierarchy needs at least that many children or the
        /// indexing throws.
        /// </summary>
        private List<GameObject> mIcon = new List<GameObject>();

        /// <summary>
        /// Key passed to SuperLotto7DayModel.GetOne in both SetInfo and UpdateInfo.
        /// </summary>
        private int ID;

        private int ine;

        private int isGold;  // 表示开启的模式（2 ：砖石  3：元宝）

        void Awake()
        {
            // mButton_GetDiamond is never assigned in this class, so this listener is attached only
            // when the field holds an object by the time Awake runs.
            if (mButton_GetDiamond != null)
                UIEventListener.Get(mButton_GetDiamond).onClick = OnButtonGetDiamond;
           
            mLabel_ActivityTitle = Global.FindChild<UILabel>(this.transform, "Label_ActivityTitle");

            Transform traIocn = Global.FindChild<Transform>(transform, "Iocn");
            if (traIocn != null)
            {
                // Each child is added before its listener is looked up, so mIcon[i] is always the
                // child just added. Every slot shares OnButtonIcon, which receives the clicked
                // ClickBtu object.
                for (int i = 0; i < traIocn.childCount; i++)
                {
                    mIcon.Add(traIocn.GetChild(i).gameObject);
                    UIEventListener.Get(Global.FindChild(mIcon[i].transform, "ClickBtu")).onClick = OnButtonIcon;
                 
             }
            }
        }

        /// <summary>
        /// Updates the slots from the model, calling GetOne(ID) once for the day and once for the
        /// result.
        /// </summary>
        public void SetInfo()
        {
           
            // Only days 1 to 7 are handled; any other value leaves every slot untouched. For day
            // 3, slot 1 is switched back to StartBtu and slot 2 shows ClickBtu. Slot 0 keeps
            // whatever an earlier call left, so the slots only come out right when days are
            // applied in sequence.
            switch (SuperLotto7DayModel.GetOne(ID).curDayIndex)
            {
                // Day 1 has no earlier slot to reset, so only slot 0 changes.
                case 1:
                    Global.FindChild(mIcon[0].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[0].transform, "ClickBtu").SetActive(true);
                    break;
                case 2:
                    Global.FindChild(mIcon[0].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[0].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[1].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[1].transform, "ClickBtu").SetActive(true);
                    break;
                case 3:
                    Global.FindChild(mIcon[1].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[1].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[2].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[2].transform, "ClickBtu").SetActive(true);
                    break;
                case 4:
                    Global.FindChild(mIcon[2].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[2].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[3].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[3].transform, "ClickBtu").SetActive(true);
                    break;
                case 5:
                    Global.FindChild(mIcon[3].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[3].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[4].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[4].transform, "ClickBtu").SetActive(true);
                    break;
                case 6:
                    Global.FindChild(mIcon[4].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[4].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[5].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[5].transform, "ClickBtu").SetActive(true);
                    break;
                case 7:
                    Global.FindChild(mIcon[5].transform, "StartBtu").SetActive(true);
                    Global.FindChild(mIcon[5].transform, "ClickBtu").SetActive(false);
                    Global.FindChild(mIcon[6].transform, "StartBtu").SetActive(false);
                    Global.FindChild(mIcon[6].transform, "ClickBtu").SetActive(true); 
                    break;
            
            }

            // The result is pipe-separated, one segment per slot. For example, "3|7|1" sets the
            // sprites of slots 0, 1 and 2 to "no.3", "no.7" and "no.1", on both the StartBtu and
            // ClickBtu children. A null result skips the sprite update.
            string Lotto = SuperLotto7DayModel.GetOne(ID).resultNumber;
            if (Lotto != null)
            {
                string[] temp = Lotto.Split('|');
                for (int i = 0; i < temp.Length; i++)
                {
                    UISprite sp = Global.FindChild<UISprite>(Global.FindChild(mIcon[i].transform, "StartBtu").transform, "Sprite (1)");
                    sp.spriteName = "no." + temp[i];
                    UISprite sp1 = Global.FindChild<UISprite>(Global.FindChild(mIcon[i].transform, "ClickBtu").transform, "Sprite_roll");
                    sp1.spriteName = "no." + temp[i];  
                }
            }
          
        }
        
        /// <summary>
        /// Selects mode 2, per the field comment on isGold.
        /// </summary>
        public void OnButtonGetDiamond(GameObject btu)
        {
            isGold = 2;
        }


         /// <summary>
         /// Selects mode 3 and turns off the clicked button's collider, so that slot takes no
         /// further clicks until something re-enables it.
         /// </summary>
         private void OnButtonIcon(GameObject btu)
        {
            isGold = 3;
            btu.GetComponent<BoxCollider>().enabled=false;
        }

        //开启一次大乐透
         public void UpdateInfo()
        {
            //开启后减少剩余次数
            SuperLotto7DayModel.GetOne(ID).remainTimes-=1; 
        }
    }
}
