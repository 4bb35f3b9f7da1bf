/*
 * Shows the tomorrow-gift panel. SetInfo fills up to four reward slots from the model's config and
 * picks button and tip texts by TomorrowGiftModel.status, while Update refreshes the countdown
 * label every frame. Claiming goes through a confirmation box whose callback asks TomorrowGiftNet
 * to send the receive request. Closing logs a guide event and asks UIManager to close the window,
 * and OnExit tells the controller the panel is gone. giftsFly and the startCountDown coroutine let
 * callers animate the icons away and refill the slots two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.TomorrowGift;
using GalveDor;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.TomorrowGift
{
    public class TomorrowGiftPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject ContentGoods;
        public GameObject BtnGetGifts;
        public UILabel Times;
        public GameObject Tips;

        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }
		public	void SetInfo()
		{
			Cfg_TomorrowPackage tomorrow = Singleton<TomorrowGiftModel>.Instance.cfg;
			GameObject item;
            int count = 1;
            List<CommonItemNum> gifts = ArrayUtil.GetItemList(tomorrow.Rewards);
            foreach (CommonItemNum rewardInfo in gifts)
			{
				// Slots are found by the names Goods1 to Goods4. Rewards past the fourth are
				// dropped, and slots without a reward keep their previous contents.
				if (count > 4)
					break;
                 item = ContentGoods.transform.Find("Goods"+count).gameObject;
                item.transform.Find("Icon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetItemPic(rewardInfo.itemId, true);
                item.transform.Find("Icon").gameObject.SetActive(true);
                // Resetting before PlayForward restarts the scale tween from its start even if it
                // has already played.
                item.transform.Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
                item.transform.Find("Icon").GetComponent<TweenScale>().PlayForward();
                // The count is concatenated directly with the item name, with no separator. For
                // example, itemNum 500 gives 500 followed at once by the name.
                TextAddFunc.SetText(item.transform.Find("Num").GetComponent<UILabel>(), rewardInfo.itemNum + Singleton<CfgModel>.Instance.GetCfgItem(rewardInfo.itemId).ItemName);
				count++;
			}

			// Status 1 wires the button to the claim flow. Every other status turns it into a
			// close button.
			if (Singleton<TomorrowGiftModel>.Instance.status == 1) {
				BtnGetGifts.transform.Find ("Label").GetComponent<UILabel> ().text = "领取奖励";
				Tips.transform.Find ("Tips1").GetComponent<UILabel> ().text = "恭喜！请领取奖励吧";
				Tips.transform.Find ("Tips2").GetComponent<UILabel> ().text = "恭喜！请领取奖励吧";
                UIEventListener.Get(BtnGetGifts).onClick = OnGetGifts;
            } else {
				Tips.transform.Find ("Tips1").GetComponent<UILabel> ().text = "明日登录即可领取以下奖励哦！";
				Tips.transform.Find ("Tips2").GetComponent<UILabel> ().text = "明天还有礼包呦！";
				BtnGetGifts.transform.Find ("Label").GetComponent<UILabel> ().text = "我知道了";
                UIEventListener.Get(BtnGetGifts).onClick = OnClose;
            }
		}

        void Update()
        {
            SetTimes();
        }

        public void SetTimes()
        {
            // Runs every frame from Update. Status 1 pins the label to zero; otherwise the model's
            // times is formatted by TimeUtil.
            if(Singleton<TomorrowGiftModel>.Instance.status == 1)
            {
                TextAddFunc.SetText(Times, "00:00:00");
            }
            else
            {
                TextAddFunc.SetText(Times, TimeUtil.seconds2FormatStr2(Singleton<TomorrowGiftModel>.Instance.times));
            }
        }

        public void OnClose(GameObject go)
        {
            BuryingPointManager.instance.GuildAddBuryingPointMsg(BuryingPointType.Guide_NewPlayer10, "GuideTomorrowGiftClose", string.Empty);
            UIManager.GetInstance.CloseWin(this, false);
        }

        void OnGetGifts(GameObject go)
        {
            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(OnConfirmGetGifts);
            // The guide event is logged when the box opens, before and regardless of the player
            // confirming.
            BuryingPointManager.instance.GuildAddBuryingPointMsg(BuryingPointType.Guide_NewPlayer9, "GuideOnGetGifts", string.Empty);
        }

        void OnConfirmGetGifts(GameObject go)
        {
            Singleton<TomorrowGiftNet>.Instance.SendReceive();
        }

        public override void OnExit()
        {
            Singleton<TomorrowGiftController>.Instance.CancelPanel();
        }

        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }

        public void giftsFly()
        {
            for (int i = 0; i < 4; i++)
            {
                // Always walks all four slots, including ones SetInfo left unused. Icon i starts
                // after 0.2 * i seconds, so the fourth leaves 0.6 s after the first.
                GameObject gameObject = ContentGoods.transform.Find("Goods" + (i+1)).gameObject;
                GameObject item = gameObject.transform.Find("Icon").gameObject;
				RewardMove.Show(item, OpenGift.EndPosBag, 1f, 0.2f * i,null, Common.Model.SoundCommon.ItemDropSound.None,1,0.5f,false);
                item.SetActive(false);
            }
        }

        public IEnumerator startCountDown()
        {
            // Must be run through StartCoroutine. After the two-second wait, SetInfo refills the
            // slots and replays the icon tweens.
            yield return new WaitForSeconds(2.0f);
            SetInfo();
        }
    }
}
