/*
 * Runs a character-collecting lottery panel. setContent builds one clone of ziItem for each
 * character id, showing how many the player holds. It also fills the wheel slots in bonusItems and
 * sets up the item-draw buttons. A draw click blocks input and sends an operation to the server.
 * StartRotation takes result ids and runs one iTween spin for each id it recognizes, pausing 0.6 s
 * on each landing slot and adding a reward icon. When the last spin ends, or the blocking label is
 * clicked, ShowResult shows every reward and re-enables the buttons.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;
namespace SOLMEREN.Activity
{
    public class JiZiPanel : ActivityBasePanel
    {
        List<GameObject> ziClones = new List<GameObject>();
        /// <summary>
        /// Wheel slot sort ids for the current draw, one per recognized result id. It runs parallel
        /// to lstRewardItems, and rTimes indexes both lists.
        /// </summary>
        List<int> lstSortIDs = new List<int>();
        List<CommonItemNum> lstRewardItems = new List<CommonItemNum>();
		/// <summary>
		/// True until the first spin of a draw begins. That first spin runs to a fixed base of 20
		/// steps instead of the current slot plus 9.
		/// </summary>
		bool isStart = true;
        /// <summary>
        /// Index into bonusItems of the slot lit now. updateCurrent keeps it in 0..9, and each
        /// later spin starts from it.
        /// </summary>
        int curIndex = 1;
        /// <summary>
        /// False while a draw animation runs. SetChouJiangShow uses it to show either the buttons
        /// or the reward strip.
        /// </summary>
        bool isStopAnimal = true;

        public UIPanel ActivityWindowPanel;
        public UIPanel disableColliderPanel;
        JiZiModel model;

        public UILabel LblTime;
        public UILabel LblDescribe;
        public UILabel LblTatalNum;
        public GameObject ziItem;
        public BonusItem[] bonusItems;
        public GameObject btnChouJiang;
        public GameObject[] btnsDanTou;
        /// <summary>
        /// Target sort id of the spin in progress. ItemLight overwrites it with the rankId of every
        /// slot it lights, so after a spin it holds the landing slot's rankId.
        /// </summary>
        int curGoal;
        /// <summary>
        /// Number of spins finished in the current draw.
        /// </summary>
        int rTimes;
        /// <summary>
        /// Seconds the current spin lasts. PlaySound waits this long before playing the result
        /// sound.
        /// </summary>
        float timer;
        /// <summary>
        /// Handle to the running WaitAnimationPlay coroutine, kept so a skip can stop it.
        /// </summary>
        IEnumerator ienu;
        public GameObject btnsParent;
        public GameObject showRewardsParent;
        public GameObject RewardsItem;
        List<GameObject> lstCJResults = new List<GameObject>();

        public UIPanel duiHuanPanel;
        public GameObject btnDHClose;
        public UISprite dhIcon;
        public UILabel dhName;
        public UISprite costIcon;
        public UILabel costNum;
        public GameObject btnDuiHuan;
        public UIToggle toggle;

        void Start()
        {
            UIEventListener.Get(btnChouJiang).onClick = UserOperation_JiZiChouJiang;
            foreach (GameObject obj in btnsDanTou)
            {
                UIEventListener.Get(obj).onClick = UserOperation_ItemChouJiang;
            }
             UIEventListener.Get(btnDHClose).onClick = CloseDuiHuan;
             UIEventListener.Get(btnDuiHuan).onClick = UserOperation_ItemExchangeZi;
            // Clicking the blocking panel's label skips the animation.
            UIEventListener.Get(disableColliderPanel.transform.Find("Label").gameObject).onClick = BreakAnimalShowResult;
        }

        public override void setContent()
        {
            model = JiZiModel.GetOne(activityId);
            LblTime.SetText(YLanguage.Translate("活动时间") + ":" + model.GetTimeString());
            LblDescribe.SetText(model.GetDescription());
            SetJiangChiTotalNum();

            // Clones from an earlier call are destroyed first, so repeated setContent calls don't
            // stack rows.
            foreach (GameObject obj in ziClones)
            {
                Destroy(obj);
            }
            ziClones.Clear();
            int[] ziIDs = model.ziIDList;
            foreach (int id in ziIDs)
            {
                GameObject go = Instantiate(ziItem);
                go.transform.SetParent(ziItem.transform.parent);               
                // Far-off start position; the UIGrid reposition below lays the clones out.
                go.transform.localPosition = new Vector3(4000, 2000);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                Cfg_Item cfg = CfgModel.Instance.GetCfgItem(id);

                CommonItemNum temp = new CommonItemNum();
                temp.itemId = id;
                temp.itemNum = UserItemsModel.Instance.GetCountById(id);
                // The character id and count are stored on the clone, so OnClickDuiHuan and
                // SetLstZiNum can tell which character it is.
                GameObjectData.Get(go).SetValue(temp);
                UIEventListener.Get(go).onClick = OnClickDuiHuan;
                go.transform.Find("Icon").GetComponent<UISprite>().spriteName = cfg.PicID.ToString();
                go.transform.Find("Num").GetComponent<UILabel>().SetText(temp.itemNum.ToString());
                ziClones.Add(go);
                go.SetActive(true);
            }
            ziItem.SetActive(false);
            ziItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            SetLstZhuanPan();
            List<CommonItemNum> exchangeTimes = model.itemExchangeTimes;
            for (int i = 0; i < exchangeTimes.Count; i++)
            {
                // Entries beyond the number of buttons are ignored.
                if (i >= btnsDanTou.Length)
                {
                    break;
                }
                UISprite iconBtn = btnsDanTou[i].transform.Find("Icon").GetComponent<UISprite>();
                CommonItemNum item = exchangeTimes[i];
                Cfg_Item ItemCfg = CfgModel.Instance.GetCfgItem(item.itemId);
                iconBtn.spriteName = ItemCfg.PicID.ToString();
                btnsDanTou[i].transform.Find("Label").GetComponent<UILabel>().SetText(YLanguage.Format("抽奖{0}次", exchangeTimes[i].itemNum.ToString()));
                // The entry is stored on the button so UserOperation_ItemChouJiang can send its
                // item id.
                GameObjectData.Get(btnsDanTou[i]).SetValue(exchangeTimes[i]);
            }
        }

        void SetLstZhuanPan()
        {
            List<JiZiZhuanPanItem> lstData = model.GetLstConfigZhuanPan();
            for (int i = 0; i < lstData.Count; i++)
            {
                if (i >= bonusItems.Length)
                {
                    break;
                }
                bonusItems[i].GetComponent<BonusItem>().SetData(lstData[i]);
            }
        }

        void SetJiangChiTotalNum()
        {
            // The bracketed codes are NGUI color tags for the pool name and the player count.
            LblTatalNum.SetText("[FFFA78FF]" + model.jiangChiName + ":[F3F2D5FF]" + model.bigPrizePlayerNum + YLanguage.Translate("人") + "[-]");
        }

        public void SetLstZiNum()
        {
            foreach (GameObject item in ziClones)
            {
                // Reads the current count from itemMap, because the value stored on the clone
                // keeps the count from when setContent built it.
                CommonItemNum ziCommon = (CommonItemNum)GameObjectData.Get(item).GetValue();
                // A character the player no longer holds shows a count of zero.
                if (UserItemsModel.Instance.itemMap.ContainsKey(ziCommon.itemId))
                {
                    item.transform.Find("Num").GetComponent<UILabel>().SetText(UserItemsModel.Instance.itemMap[ziCommon.itemId].ItemNum.ToString());                    
                }
                else
                {
                    item.transform.Find("Num").GetComponent<UILabel>().SetText("0");
                }
            }
        }

        public void UserOperation_JiZiChouJiang(GameObject go)
        {
            // Only this button's collider is turned off. The blocking panel stops all other clicks
            // until EnableBtns runs, which in this class happens in ShowResult.
            DisableBtns(go);
          
            ActivityNet.Instance.Send_Activity_UserOperation(activityId, 1, string.Empty);
        }

        public void UserOperation_ItemChouJiang(GameObject go)
        {
            DisableBtns(go);
            CommonItemNum item = (CommonItemNum)GameObjectData.Get(go).GetValue();
            // Operation 2 sends the item id that setContent stored on the button.
            ActivityNet.Instance.Send_Activity_UserOperation(activityId, 2, item.itemId.ToString());
        }

        public void UserOperation_ItemExchangeZi(GameObject go)
        {
            CommonItemNum item = (CommonItemNum)GameObjectData.Get(go).GetValue();
            // Operation 3 sends the character id stored on go, which is either a character clone
            // or btnDuiHuan.
            ActivityNet.Instance.Send_Activity_UserOperation(activityId, 3, item.itemId.ToString());
          
        }

        public void DisableBtns(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            disableColliderPanel.gameObject.SetActive(true);
        }

        public void EnableBtns()
        {
            disableColliderPanel.gameObject.SetActive(false);
            btnChouJiang.GetComponent<BoxCollider>().enabled = true;
            foreach (GameObject obj in btnsDanTou)
            {
                obj.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Resets the per-draw state, then builds the parallel sort-id and reward lists from rIDs.
        /// Ids missing from dicJZZhuanPan are skipped in both lists, which keeps them aligned.
        /// isStopAnimal is cleared before SetChouJiangShow so the view switches to the reward
        /// strip.
        /// </summary>
        public void StartRotation(int[] rIDs)
        {
            lstSortIDs = new List<int>();
            lstRewardItems = new List<CommonItemNum>();
            isStart = true;
            curIndex = 1;
            rTimes = 0;
            isStopAnimal = false;
            SetChouJiangShow();
            foreach (int id in rIDs)
            {
                if (model.dicJZZhuanPan.ContainsKey(id))
                {
                    lstSortIDs.Add(model.dicJZZhuanPan[id].sortID);

                    CommonItemNum temp = new CommonItemNum();
                    temp.itemId = model.dicJZZhuanPan[id].itemID;
                    temp.itemNum = model.dicJZZhuanPan[id].itemNum;
                    lstRewardItems.Add(temp);
                }
            }
            ZhuanPanOneRotate(curIndex, CalCurGoal());
        }

        /// <summary>
        /// The tween value runs from cur up to a step count, and updateCurrent lights slot value %
        /// 10. A later spin starts from cur + 9, while the first starts from 20; CalRotateTimePer
        /// then adds the distance to goal, so the spin lands on index goal - 1. Example: first
        /// spin, cur 1, goal 5: 20 + 4 = 24 steps, landing on index 4 after 24 * 0.06 = 1.44 s.
        /// </summary>
        void ZhuanPanOneRotate(int cur, int goal)
        {
            timer = 0;
            int tGoal = cur + 9;
            if (isStart)
            {
                tGoal = 20;
                isStart = false;
            }
            tGoal += CalRotateTimePer(cur, goal);

            timer = tGoal * 0.06f;
            StartCoroutine(PlaySound());
            // iTween calls updateCurrent and oncomplete by name on this GameObject, so those
            // method names must stay as they are.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", cur, "to", tGoal, "time", timer, "easetype", iTween.EaseType.easeOutSine, "onupdate", "updateCurrent", "oncomplete", "oncomplete"));
        }

        IEnumerator PlaySound()
        {
            SoundCommon.PlayJiZiZhuanPan(btnChouJiang);
            yield return new WaitForSeconds(timer);
            SoundCommon.PlayJiZiZhuanPanResult(btnChouJiang);
        }

        /// <summary>
        /// Counts the steps forward from cur to stop on a ten-slot ring, giving a full 10 when they
        /// are equal. Examples: cur 3, stop 7 gives 4; cur 7, stop 3 gives 10 - 7 + 3 = 6; cur 3,
        /// stop 3 gives 10.
        /// </summary>
        int CalRotateTimePer(int cur, int stop)
        {
            int result = 0;
            if (cur >= stop)
            {
                result = 10 - cur + stop;
            }
            else
            {
                result = stop - cur;
            }
            return result;
        }

        int CalCurGoal()
        {
            // Also stores the target in curGoal. rTimes must be below lstSortIDs.Count.
            return curGoal = lstSortIDs[rTimes];
        }

        CommonItemNum CalCurRewards()
        {
            return lstRewardItems[rTimes];
        }

        void oncomplete()
        {
            ienu = WaitAnimationPlay();
            StartCoroutine(ienu);
        }

        IEnumerator WaitAnimationPlay()
        {
            GameObject go = null;
            // Finds the slot whose rankId equals curGoal folded into 1..10; for example, 20 maps
            // to 10 and 13 maps to 3.
            foreach (BonusItem bonus in bonusItems)
            {
                if (bonus.transform.GetComponent<BonusItem>().rankId ==
                    (curGoal % 10 == 0 ? 10 : curGoal % 10))
                {
                    bonus.transform.Find("Guang").GetComponent<TweenAlpha>().enabled = true;
                    go = bonus.gameObject;
                    break;
                }
            }
            go.transform.Find("Guang").gameObject.SetActive(true);

            SetRewarsItem();
            yield return new WaitForSeconds(0.6f);
            go.transform.Find("Guang").GetComponent<TweenAlpha>().enabled = false;
            go.transform.Find("Guang").gameObject.SetActive(false);

            // Moves on to the next result. The next spin starts from curIndex, where this spin
            // stopped.
            rTimes++;
            if (rTimes < lstSortIDs.Count)
            {
                ZhuanPanOneRotate(curIndex, CalCurGoal());
            }
            else
            {
                ShowResult();
            }
        }

        void SetRewarsItem()
        {
            // Adds one reward icon for spin rTimes to the reward strip. Each clone is kept in
            // lstCJResults so SetChouJiangShow can destroy it later.
            GameObject go = Instantiate(RewardsItem);
            go.transform.SetParent(RewardsItem.transform.parent);
            go.transform.localPosition = new Vector3(4000, 2000);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            CommonItemNum rewardCommon = CalCurRewards();
            string itemBG;
            go.transform.GetComponent<UISprite>().spriteName = ViewUtil.GetItemImage(rewardCommon.itemId);
            Cfg_Item item=CfgModel.Instance.GetCfgItem(rewardCommon.itemId);
            itemBG = item.FrameLevel.ToString();
            go.transform.Find("Bg").GetComponent<UISprite>().spriteName = itemBG;
            go.transform.Find("Num").GetComponent<UILabel>().SetText("x" + StrUtil.ItemNumStr(rewardCommon.itemId, rewardCommon.itemNum));
            go.SetActive(true);

            lstCJResults.Add(go);
            showRewardsParent.GetComponent<UIGrid>().repositionNow = true;
        }

        void SetChouJiangShow()
        {
            foreach (GameObject obj in lstCJResults)
            {
                Destroy(obj);
            }
            lstCJResults.Clear();
            // Hides the template reward item so only clones appear.
            showRewardsParent.transform.Find("Item").gameObject.SetActive(false);
            if (isStopAnimal)
            {
                btnsParent.SetActive(true);
                showRewardsParent.SetActive(false);
            }
            else
            {
                btnsParent.SetActive(false);
                showRewardsParent.SetActive(true);
            }
        }

        void ShowResult()
        {
            // Marking the animation as stopped makes SetChouJiangShow clear the strip and bring
            // the buttons back. OpenGift then lists every reward of the draw, including those from
            // skipped spins.
            isStopAnimal = true;
            SetChouJiangShow();
            OpenGift.Show(lstRewardItems);
            EnableBtns();
        }

        void BreakAnimalShowResult(object o)
        {
            // iTween.Stop with no arguments stops every iTween, so oncomplete won't fire. Stopping
            // ienu also prevents a further spin from starting.
            iTween.Stop();
            if (ienu != null)
            {
                StopCoroutine(ienu);
            }
            StopSound();
            // Turns off every slot highlight, because the cut-off tween can leave a slot lit.
            SetGuangState();
            ShowResult();
        }

        void SetGuangState()
        {
            foreach (BonusItem bonus in bonusItems)
            {
                bonus.transform.Find("Guang").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// iTween calls this with the tweened value. It turns off the previous slot and lights slot
        /// (int)value % 10, so bonusItems needs at least ten entries.
        /// </summary>
        void updateCurrent(float nowGoal)
        {
            ItemUnlight(curIndex);
            curIndex = (int)nowGoal % 10;
            ItemLight(curIndex);
        }

        void ItemUnlight(int index)
        {
            bonusItems[index].transform.Find("Guang").gameObject.SetActive(false);
        }

        void ItemLight(int index)
        {
            bonusItems[index].transform.Find("Guang").gameObject.SetActive(true);
            // WaitAnimationPlay later matches against this rankId.
            curGoal = bonusItems[index].gameObject.GetComponent<BonusItem>().rankId;
        }

        void OnClickDuiHuan(GameObject go)
        {
            // With fast exchange set to 1, the exchange is sent at once; otherwise the confirm
            // panel opens for this character.
            if (model.isFastDuiHuan == 1)
            {
                UserOperation_ItemExchangeZi(go);
            }
            else
            {
                duiHuanPanel.gameObject.SetActive(true);
                SetDuiHuanPanelContent(go);
            }
        }

        void SetDuiHuanPanelContent(GameObject go)
        {
            CommonItemNum item = (CommonItemNum)GameObjectData.Get(go).GetValue();
            dhIcon.spriteName = CfgModel.Instance.GetCfgItem(item.itemId).PicID.ToString();
            dhName.SetText(CfgModel.Instance.GetCfgItem(item.itemId).ItemName.ToString());
            costIcon.spriteName = CfgModel.Instance.GetCfgItem(model.costItem.itemId).PicID.ToString();
            costNum.SetText(model.costItem.itemNum.ToString());
            // The chosen character is stored on btnDuiHuan so UserOperation_ItemExchangeZi sends
            // its id.
            GameObjectData.Get(btnDuiHuan).SetValue(item);
        }

        public void CloseDuiHuan(object o)
        {
            // The toggle is saved to model.isFastDuiHuan only here, when the panel closes; later
            // character clicks follow it.
            model.isFastDuiHuan = toggle.value ? 1 : 0;
            duiHuanPanel.gameObject.SetActive(false);
        }

        public override void Hide()
        {
            // Runs once per show, setting all four panels back to order and depth 0.
            if (this.isShow)
            {
                this.isShow = false;
                duiHuanPanel.sortingOrder = 0;
                duiHuanPanel.depth = 0;
                disableColliderPanel.sortingOrder = 0;
                disableColliderPanel.depth = 0;
                LblDescribe.transform.parent.GetComponent<UIPanel>().sortingOrder = 0;
                LblDescribe.transform.parent.GetComponent<UIPanel>().depth = 0;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }
        /// <summary>
        /// Puts the confirm and blocking panels one above ActivitiesPanelDepth and the content
        /// panels below it. With 100, the overlays get 101, the description panel gets order 98 and
        /// depth 99, and the window gets 97 and 98.
        /// </summary>
        public override void DoItemAim()
        {
            duiHuanPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            duiHuanPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            disableColliderPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            disableColliderPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1;
            LblDescribe.transform.parent.GetComponent<UIPanel>().sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            LblDescribe.transform.parent.GetComponent<UIPanel>().depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 1;
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ChouJiangBtnRedDot();
        }

        /// <summary>
        /// Updates the pool count, wheel slots and red dot without rebuilding the character clones.
        /// </summary>
        public override void Refresh()
        {
            SetJiangChiTotalNum();
            SetLstZhuanPan();
            ChouJiangBtnRedDot();
        }

        public void ChouJiangBtnRedDot()
        {
            if (model.IsCanChouJiang())
            {
                btnChouJiang.transform.Find("RedDot").gameObject.SetActive(true);
            }
            else
            {
                btnChouJiang.transform.Find("RedDot").gameObject.SetActive(false);
            }
        }

        void StopSound()
        {
            // Destroys each child of btnChouJiang that has an AudioSource. The child count is read
            // once, and Unity's Destroy takes effect later in the frame, so the indices stay valid
            // throughout the loop.
            for (int i = btnChouJiang.transform.childCount, j = 0; j < i; j++)
            {
                if (btnChouJiang.transform.GetChild(j).GetComponent<AudioSource>())
                {
                    Destroy(btnChouJiang.transform.GetChild(j).gameObject);
                }
            }
        }
    }
}
