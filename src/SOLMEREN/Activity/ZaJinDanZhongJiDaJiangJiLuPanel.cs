/*
 * Shows the record list of final-prize winners for one activity as a secondary panel. The static
 * Show pushes the panel, registers it as CurrentSecondPanel on the owning ZaJinDanPanel, sets
 * activityId and calls SetInfo. SetInfo destroys the clones from the previous call and builds one
 * row per entry in finalRewardInfoList, or a single waiting row when the list is empty. It then
 * resets the scroll position and starts a staggered scale-in of the rows. OnClose clears the
 * parent's reference and the static instance before closing the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{

    public class ZaJinDanZhongJiDaJiangJiLuPanel : ActivitySecondBasePanel
    {

        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos;
        private int activityId;
        public GameObject CloseBtn;
        public GameObject PrefabItem;

        /// <summary>
        /// Tracks every row cloned by SetInfo so the next SetInfo call can destroy them; a new list
        /// is created on each enable.
        /// </summary>
        List<GameObject> cloneList;   //预设clone容器

        /// <summary>
        /// Set by Show and cleared by OnClose.
        /// </summary>
        public static ZaJinDanZhongJiDaJiangJiLuPanel instance = null;

        ZaJinDanModel model;

        void OnEnable()
        {
            cloneList = new List<GameObject>();

            UIEventListener.Get(CloseBtn).onClick = OnClose;
                  
            // The SpringPanel goes on the grandparent of the row template, which is where SetInfo
            // drives the scroll position; it is added if it is missing.
            springPanel = PrefabItem.transform.parent.parent.GetComponent<SpringPanel>();
            if (springPanel == null)
            {
                springPanel = PrefabItem.transform.parent.parent.gameObject.AddComponent<SpringPanel>();
            }
            // The scroll target that SetInfo restores each time the list is rebuilt.
            springPanelDefaultPos = new Vector3(0, 105, 0);
        }



        public override void OnClose(GameObject Btn)
        {
            // Clears the parent panel's CurrentSecondPanel before the window closes, using the
            // activityId stored by Show.
            var panel = Singleton<ActivityController>.Instance.GetChildActivityPanel(activityId) as ZaJinDanPanel;
            panel.CurrentSecondPanel = null;
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }

        public static void Show(int id)
        {
            instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ZaJinDan_ZhongJiDaJiangJiLu, true, false) as ZaJinDanZhongJiDaJiangJiLuPanel;
            var panel = Singleton<ActivityController>.Instance.GetChildActivityPanel(id) as ZaJinDanPanel;
            panel.CurrentSecondPanel = instance;
            // activityId must be set before SetInfo, because SetInfo returns without doing
            // anything when its argument differs from activityId.
            instance.activityId = id;
            instance.SetInfo(id);
        }


        public void SetInfo(int acId)
        {
            // Calls for another activity id are ignored, so only data for the shown activity
            // rebuilds the list.
            if (acId != activityId)
            {
                return;
            }
            // Destroys the old rows first, so a repeated SetInfo replaces the list rather than
            // adding to it.
            foreach (var item in cloneList)
            {
                Destroy(item);
            }

            cloneList.Clear();

            model = ZaJinDanModel.GetOne(activityId);


            var m_list = model.finalRewardInfoList;

            // With no winners, one row is shown with its KaiJiang part hidden and its wait part
            // shown; the loop below then runs zero times.
            if (m_list.Count == 0)
            {
                var go = GameObject.Instantiate(PrefabItem) as GameObject;
                go.transform.SetParent(PrefabItem.transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);

                cloneList.Add(go);


                Transform BG = go.transform.Find("Bg/KaiJiang");

                BG.gameObject.SetActive(false);

               go.transform.Find("Bg/wait").gameObject.SetActive(true);
            }

            for (int i = 0; i < m_list.Count; i++)
            {

                var go = GameObject.Instantiate(PrefabItem) as GameObject;
                go.transform.SetParent(PrefabItem.transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);

                cloneList.Add(go);


                Transform BG = go.transform.Find("Bg/KaiJiang");

                UISprite currentStarNum = BG.Find("avatar/Sprite").GetComponent<UISprite>();
                UILabel name = BG.Find("Nick").GetComponent<UILabel>();
                UILabel lv = BG.Find("userLevel").GetComponent<UILabel>();
                UISprite vip = BG.Find("vipImage").GetComponent<UISprite>();
                UILabel time = BG.Find("Time").GetComponent<UILabel>();
                UISprite itemPicSprite = BG.Find("AwardSprite").GetComponent<UISprite>();
                UILabel itemNum = BG.Find("AwardNum").GetComponent<UILabel>();

                currentStarNum.spriteName = m_list[i].AvatarId.ToString();

                name.SetText(m_list[i].Nick.ToString());
                // The level shown is derived from the winner's Exp through the level table, not
                // stored directly.
                lv.SetText("等级：" + Singleton<UserInfoModel>.Instance.GetCfgExpLevelByExp(m_list[i].Exp));
                // Builds the VIP sprite name from the level, for example Vip 3 gives "vip3".
                vip.spriteName = "vip" + m_list[i].Vip;
                // Parses CreateTime with Convert.ToDateTime and formats it as year, month and day
                // with translated unit labels.
                time.SetText(System.Convert.ToDateTime(m_list[i].CreateTime).ToString("yyyy" + YLanguage.Translate("年") + "MM" + YLanguage.Translate("月") + "dd" + YLanguage.Translate("号")));
                itemPicSprite.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(m_list[i].FinalItemID).PicID.ToString();
                itemNum.SetText("x" + m_list[i].FinalItemNum);
            }

            // Clones are already active, so hiding the template only removes the template itself
            // from the grid.
            PrefabItem.SetActive(false);
            PrefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            
            // Enabling the SpringPanel with the default target scrolls the list back to its
            // starting position after each rebuild.
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            DoItemAim();
        }


        public void DoItemAim()
        {
            StartCoroutine(ItemAim());
        }


        IEnumerator ItemAim()
        {
            TweenScale scale;
            float mAimTime = 0;
            // All tweens are configured in one frame before the single yield, so the coroutine
            // finishes after one frame.
            for (int i = 0; i < cloneList.Count; i++)
            {
                scale = cloneList[i].GetComponent<TweenScale>();
                // The delay grows by 0.1 seconds per row: row 0 starts at 0.1 s and row 2 at 0.3
                // s, and each row scales over 0.5 s.
                mAimTime = (i + 1) * 0.1f;
                scale.ResetToBeginning();
                scale.delay = mAimTime;
                scale.duration = 0.5f;
                scale.enabled = true;
            }
            yield return null;
        }



    }


}
