/*
 * Shows the player's profile window: avatar, nickname, title, level progress, ID, VIP rank,
 * real-name state, month-card days, gold and shell counts, and a fixed grid of bag cells. Start
 * wires the buttons once. SetInfo then fills the profile through SetUserInfo, which also decides
 * which phone-binding and ZhuXiao buttons show, and rebuilds the bag grid through SetEmptyGird and
 * ShowBag. Each bag cell's Icon object carries its Cfg_Item, which OnClickItem reads back to
 * highlight the cell and open either the nickname dialog or the item detail view. Update re-reads
 * both currency counts every frame, and OnExit tells UserInfoController the panel is gone.
 */
using System;
using System.Collections.Generic;
using Msg;
using GalveDor;

namespace SOLMEREN.UserInfo
{
	public class UserInfoPanel : BasePanel
	{
        public UnityEngine.GameObject zhezhao;
        public UnityEngine.GameObject BtnClose;
        public UnityEngine.GameObject BtnPhone;
        public UnityEngine.GameObject BtnChangeAvatar;
        public UnityEngine.GameObject BtnChangeTitle;
        public UnityEngine.GameObject BtnChangeNick;
        public UnityEngine.GameObject BtnVIP;

        public UnityEngine.GameObject UserAvatar;
        public UnityEngine.GameObject UserTitleImage;
        public UILabel UserTitleText;
        public UILabel UserNick;
        public UILabel UserLevel;
        public UILabel UserID;
        public UnityEngine.GameObject USERID;
        public UnityEngine.GameObject UserVip;
        public SOLMEREN.Common.View.ProgressBar Progress;
        public UnityEngine.GameObject RealName;
        public UILabel MonthCardMsg;

        public UnityEngine.GameObject mKS_BtnPhone;
        public UnityEngine.GameObject mKS_BtnZhuXiao;
        public UnityEngine.GameObject mKS_BtnZhuXiao_Da;

        public UnityEngine.GameObject glod;
        public UnityEngine.GameObject shell;

        public UnityEngine.GameObject BagItem;
        /// <summary>
        /// Holds the BagItem clones made by SetEmptyGird; it is cleared and refilled on every
        /// rebuild, and ShowBag writes into it by index.
        /// </summary>
        List<UnityEngine.GameObject> gameObjectItems = new List<UnityEngine.GameObject>();

		/// <summary>
		/// Number of bag cells created on each rebuild, which also caps how many items ShowBag can
		/// place.
		/// </summary>
		int cellNum = 36;

        public UserInfoPanel()
		{	
		}


        /// <summary>
        /// Only the label text of the two phone buttons is set here; their visibility is decided by
        /// ChangePhoneBtn on each SetUserInfo. Both phone buttons share OnPhone, and both ZhuXiao
        /// buttons share OnZhuXiao.
        /// </summary>
        public void Start()
		{
            if(BindingPhone.BindingPhoneController.Instance.isYouXiang)
            {
                BtnPhone.GetComponentInChildren<UILabel>().text = "绑定邮箱";
                this.mKS_BtnPhone.GetComponentInChildren<UILabel>().text = "绑定邮箱";
            }
            else
            {
                BtnPhone.GetComponentInChildren<UILabel>().text = "绑定手机";
                this.mKS_BtnPhone.GetComponentInChildren<UILabel>().text = "绑定手机";
            }

			UIEventListener.Get(BtnClose).onClick = OnClose;
			UIEventListener.Get(BtnPhone).onClick = OnPhone;
            UIEventListener.Get(this.mKS_BtnPhone).onClick = OnPhone;
            UIEventListener.Get(this.mKS_BtnZhuXiao).onClick = OnZhuXiao;
            UIEventListener.Get(this.mKS_BtnZhuXiao_Da).onClick = OnZhuXiao;
			
			UIEventListener.Get(BtnChangeAvatar).onClick = OnChangeAvatar;
			UIEventListener.Get(BtnChangeTitle).onClick = OnChangetitle;
			UIEventListener.Get(BtnChangeNick).onClick = OnChangeNick;
			UIEventListener.Get(BtnVIP).onClick = OnVIP;

            // The add buttons are found by child name, so glod and shell must keep children named
            // AddGlod and AddShell, and also Num, which Update reads.
            UIEventListener.Get(this.glod.transform.Find("AddGlod").gameObject).onClick = OnGlod;
            UIEventListener.Get(this.shell.transform.Find("AddShell").gameObject).onClick = OnShell;
		}

        void OnShell(UnityEngine.GameObject go)
        {
            ShoppingMall.ShoppingMallController.Instance.ShowNormalMallPanel(ShoppingMall.MallType.ZuanShi);
        }
        void OnGlod(UnityEngine.GameObject go)
        {
            ShoppingMall.ShoppingMallController.Instance.ShowNormalMallPanel(ShoppingMall.MallType.Gold);
        }

        /// <summary>
        /// Runs every frame with a Find and a GetComponent per label, so the counts follow Money1
        /// and Money2 without any change event.
        /// </summary>
        void Update()
        {
            glod.transform.Find("Num").GetComponent<UILabel>().text = UserInfoModel.Instance.UserInfo.Money1.ToString();
            shell.transform.Find("Num").GetComponent<UILabel>().text = UserInfoModel.Instance.UserInfo.Money2.ToString();
        }

        void OnVIP(UnityEngine.GameObject go)
        {
            VIP.VIPController.Instance.Show();
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_Activity);
        }

        /// <summary>
        /// Works in two passes. First the mKS_ container is hidden, and BtnPhone shows only when
        /// the phone is not bound and the CPS ID is not 23. Then, when IsKuaiShou holds, BtnPhone
        /// is hidden again and the container is shown. Bound accounts see only mKS_BtnZhuXiao_Da;
        /// unbound ones see mKS_BtnPhone with the small mKS_BtnZhuXiao.
        /// </summary>
        private void ChangePhoneBtn()
        {
            mKS_BtnPhone.transform.parent.gameObject.SetActive(false);
            if (UserInfoModel.Instance.BindingPhoneStates)
            {
                BtnPhone.SetActive(false);
            }
            else
            {
                if (SdkConnect.UNITY2SDK.instance.GetCpsID() == 23)
                {
                    BtnPhone.SetActive(false);
                }
                else
                {
                    BtnPhone.SetActive(true);
                }
            }
            if (Lib.YStorageUserName.IsKuaiShou())
            {
                BtnPhone.SetActive(false);
                mKS_BtnPhone.transform.parent.gameObject.SetActive(true);
                if (UserInfoModel.Instance.BindingPhoneStates)
                {
                    mKS_BtnPhone.SetActive(false);
                    mKS_BtnZhuXiao.SetActive(false);
                    mKS_BtnZhuXiao_Da.SetActive(true);
                }
                else
                {
                    mKS_BtnPhone.SetActive(true);
                    mKS_BtnZhuXiao.SetActive(true);
                    mKS_BtnZhuXiao_Da.SetActive(false);
                }
            }
           
        }

        void OnClose(UnityEngine.GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_Bag);
        }

		void OnPhone(UnityEngine.GameObject go)
		{
			// For CPS IDs 211 and 212 with the CpsShiMingRenZheng switch on, the button opens an
			// external page and returns early, so neither the burying-point record nor the binding
			// dialog happens.
			if(SdkConnect.UNITY2SDK.instance.GetCpsID() == 211 ||SdkConnect.UNITY2SDK.instance.GetCpsID() == 212)
			{
				if(SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.CpsShiMingRenZheng)) 
				{
					string url = "https://www.gamesafe.example/safe/mobile"; 
					UnityEngine.Application.OpenURL(url);
					return;
				}
			}
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Bag_BingPhoneBtn_Click, string.Empty);
            BindingPhone.BindingPhoneController.Instance.Show(1);
		}


        void OnChangeAvatar(UnityEngine.GameObject go)
		{
			UserInfoController.Instance.ShowChangeAvatar();
			Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.userInfo_headIcon);
        }

        void OnChangetitle(UnityEngine.GameObject go)
        {
            UserTitle.UserTitleController.Instance.Show();
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.userInfo_title);
        }

        void OnChangeNick(UnityEngine.GameObject go)
        {
            // The nickname dialog opens only if the player holds at least one item with ID 40;
            // otherwise a toast shows config message 13000006. The click is recorded in both
            // cases.
            if (Bag.UserItemsModel.Instance.GetCountById(40) > 0)
            {
                ChangeNick.ChangeNickController.Instance.Show();
            }
            else
            {
                Common.View.MessageToast.Show(Common.CfgModel.Instance.GetErrMsg(13000006), Common.View.MessageToast.speed.normal, "FFFFFF");
            }
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_Guild);
        }


        /// <summary>
        /// Redraws only the avatar sprite, named by the numeric AvatarId, without rebuilding the
        /// rest of the panel.
        /// </summary>
        public void changeUserAvatar()
		{
			UserAvatar.GetComponent<UISprite>().spriteName = UserInfoModel.Instance.UserInfo.AvatarId.ToString();
        }


        /// <summary>
        /// The argument is ignored; the profile is filled first, then the bag grid is rebuilt.
        /// </summary>
        public void SetInfo(object a = null)
		{
			SetUserInfo();
			SetEmptyGird();
        }

        public void SetUserInfo()
		{
            if (Lib.YStorageUserName.IsKuaiShou())
            {
                USERID.SetActive(true);
            }
            else
            {
                USERID.SetActive(false);
            }
            // A TitleId of 0 shows the text label with config message 13000008 instead of a
            // sprite; any other ID selects the sprite "userTitle_" followed by the ID, so 5 gives
            // "userTitle_5".
            if (UserInfoModel.Instance.UserInfo.TitleId == 0)
			{
                UserTitleText.gameObject.SetActive(true);
				UserTitleImage.SetActive(false);
                UserTitleText.text = Common.CfgModel.Instance.GetErrMsg(13000008);
            }
			else
			{
                UserTitleText.gameObject.SetActive(false);
				UserTitleImage.SetActive(true);
				UserTitleImage.GetComponent<UISprite>().spriteName = "userTitle_" + UserInfoModel.Instance.UserInfo.TitleId;
			}

            int lv = UserInfoModel.Instance.GetCfgExpLevelByExp(UserInfoModel.Instance.UserInfo.Exp);
		
			// With no experience the progress bar is left as it is, and only the label is set to 0
			// over the level-1 threshold.
			if(UserInfoModel.Instance.UserInfo.Exp <= 0)
			{
				UserLevel.text = lv.ToString();
				Progress.transform.Find("Label").GetComponent<UILabel>().SetText(0 + "/" + UserInfoModel.Instance.GetCfgExpLevel(1).Exp);
			}
			else
			{
				UserLevel.text = lv.ToString();
				// Multiplying by 1.0f first makes the division float rather than integer, which
				// would truncate to 0. For example, Exp 150 against a next-level threshold of 300
				// gives 0.5. The threshold is read for lv + 1, the level after the one
				// GetCfgExpLevelByExp returned.
				Progress.SetProgress((UserInfoModel.Instance.UserInfo.Exp * 1.0f) / UserInfoModel.Instance.GetCfgExpLevel(lv + 1).Exp);
				Progress.transform.Find("Label").GetComponent<UILabel>().SetText(UserInfoModel.Instance.UserInfo.Exp + "/" + UserInfoModel.Instance.GetCfgExpLevel(lv + 1).Exp);
			}

            if (UserInfoModel.Instance.UserInfo.ShiMingRenZheng == 0)
            {
                RealName.transform.Find("StateNot").gameObject.SetActive(true);
                // onClick is assigned rather than added, so repeated SetUserInfo calls keep a
                // single handler.
                UIEventListener.Get(RealName.transform.Find("StateNot").gameObject).onClick = OnRealName;
                RealName.transform.Find("StateFinish").gameObject.SetActive(false);
            }
            else
            {
                RealName.transform.Find("StateNot").gameObject.SetActive(false);
                RealName.transform.Find("StateFinish").gameObject.SetActive(true);
            }

			UserID.SetText(UserInfoModel.Instance.Id.ToString());
			// RealNameStates shows or hides the whole real-name block, whichever of its two states
			// was chosen above.
			if (!UserInfoModel.Instance.RealNameStates)
			{
				RealName.SetActive(false);
			}
			else
			{
				RealName.SetActive(true);
			}

            UserVip.GetComponent<UILabel>().text = Lib.YLanguage.Translate("贵族") + UserInfoModel.Instance.UserInfo.Vip.ToString();
            UserNick.text = UserInfoModel.Instance.UserInfo.Nick;
            UserAvatar.GetComponent<UISprite>().spriteName = UserInfoModel.Instance.UserInfo.AvatarId.ToString();
			// Runs on every profile refresh, so a change in binding state shows up whenever
			// SetUserInfo is called again.
			ChangePhoneBtn();

            int leftDays = MonthCard.MonthCardModel.Instance.MonthCardDays;
            // A positive day count gives text such as "剩余7天月卡贵族特权"; zero or less clears the label.
            MonthCardMsg.text = leftDays > 0 ? "剩余" + leftDays + "天月卡贵族特权" : string.Empty;
		}

		/// <summary>
		/// Rebuilds the bag from scratch. Old clones are destroyed, and 36 new ones are made from
		/// the BagItem template under its parent, each with every child hidden except Bg, so
		/// unfilled cells show only a background. The template itself is hidden afterwards.
		/// </summary>
		public void SetEmptyGird()
		{
			for (int i = 0; i < gameObjectItems.Count; i++) 
			{
				Destroy(gameObjectItems[i]);
			}
			gameObjectItems.Clear();

			for (int i = 0; i < cellNum; i++) 
			{
				UnityEngine.GameObject go = (UnityEngine.GameObject)Instantiate(BagItem);
				go.transform.parent = BagItem.transform.parent;
				// Clones start far off to the side; the UIGrid reposition at the end moves them
				// into place.
				go.transform.localPosition = new UnityEngine.Vector3(-4000,-2000,0);
				go.transform.localScale = UnityEngine.Vector3.one;
				go.transform.localEulerAngles = UnityEngine.Vector3.zero;
				gameObjectItems.Add(go);
				go.SetActive(true);

				foreach (UnityEngine.Transform tf in go.transform)
				{
					tf.gameObject.SetActive(false);
				}
				go.transform.Find("Bg").gameObject.SetActive(true);
			}
			BagItem.SetActive(false);

			// ShowBag is skipped when userItems is empty, so the cells then stay blank and even
			// items marked AllowBuyInBag are not listed.
			if (Bag.UserItemsModel.Instance.userItems.Count > 0)
			{
				ShowBag();
			}
			BagItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}

		/// <summary>
		/// Walks the item config in dictionary enumeration order, skips entries whose BagShow is
		/// not 1, and fills cells in order from index 0. Owned items show their count. Unowned
		/// items appear only when AllowBuyInBag is 1, with a count of 0 and the TipsBuy marker.
		/// Once count reaches the number of cells, the remaining items are dropped.
		/// </summary>
		public void ShowBag()
		{
			int count = 0;
			foreach (Common.Cfg_Item itemInfo in Common.CfgModel.Instance.GetCfgItem().Values)
			{
				if(count >= gameObjectItems.Count)
					break;
				if(itemInfo.BagShow != 1)
					continue;
				int num = Bag.UserItemsModel.Instance.GetCountById(itemInfo.ID);
				if (num > 0)
				{
					gameObjectItems[count].transform.Find("Icon").GetComponent<UISprite>().spriteName = itemInfo.PicID.ToString();
					gameObjectItems[count].transform.Find("Bg").GetComponent<UISprite>().spriteName = Lib.ViewUtil.GetImageByFrameType(itemInfo.FrameLevel);
					gameObjectItems[count].transform.Find("Icon").gameObject.SetActive(true);
					gameObjectItems[count].transform.Find("Num").GetComponent<UILabel>().text = num.ToString();
					gameObjectItems[count].transform.Find("Num").gameObject.SetActive(true);
					// The click handler and the config entry are attached to the Icon child, so
					// OnClickItem receives the icon and reaches the cell through its parent.
					UIEventListener.Get(gameObjectItems[count].transform.Find("Icon").gameObject).onClick = OnClickItem;
					Lib.GameObjectData.Get(gameObjectItems[count].transform.Find("Icon").gameObject).SetValue(itemInfo);
                    // TipsNew marks items of type 350 whose UseLimitVip the player's VIP level
                    // meets or exceeds.
                    if (itemInfo.ItemType == 350 && UserInfoModel.Instance.UserInfo.Vip >= itemInfo.UseLimitVip)
					{
						gameObjectItems[count].transform.Find("TipsNew").gameObject.SetActive(true);
					}
					count += 1;
				}
				else
				{
					if(itemInfo.AllowBuyInBag == 1)
					{
						gameObjectItems[count].transform.Find("Icon").GetComponent<UISprite>().spriteName = itemInfo.PicID.ToString();
						gameObjectItems[count].transform.Find("Bg").GetComponent<UISprite>().spriteName = Lib.ViewUtil.GetImageByFrameType(itemInfo.FrameLevel);
						gameObjectItems[count].transform.Find("Icon").gameObject.SetActive(true);
						gameObjectItems[count].transform.Find("Num").GetComponent<UILabel>().text = "" + 0;
						gameObjectItems[count].transform.Find("TipsBuy").gameObject.SetActive(true);
						UIEventListener.Get(gameObjectItems[count].transform.Find("Icon").gameObject).onClick = OnClickItem;
						Lib.GameObjectData.Get(gameObjectItems[count].transform.Find("Icon").gameObject).SetValue(itemInfo);
						count += 1;
					}
				}
			}
		}

        /// <summary>
        /// Clears the Choose marker on every cell before setting it on the clicked one, so at most
        /// one cell is highlighted.
        /// </summary>
        void OnClickItem(UnityEngine.GameObject Go)
		{
			foreach (UnityEngine.GameObject go in gameObjectItems)
			{
				go.transform.Find("Choose").gameObject.SetActive(false);
			}
			Go.transform.parent.Find("Choose").gameObject.SetActive(true);

			Common.Cfg_Item itemInfo = (Common.Cfg_Item)Lib.GameObjectData.Get(Go).GetValue();
            this.showItem(itemInfo);
		}

        public void showItem(Common.Cfg_Item itemInfo)
        {
            if (itemInfo.ItemType == 40)  // 修改昵称道具类型为40
            {
                ChangeNick.ChangeNickController.Instance.Show();
                return;
            }
            UserInfoController.Instance.ShowItemInfo(itemInfo);
        }
        void OnRealName(UnityEngine.GameObject go)
        {
            UserInfoController.Instance.ShowRealName(false);
			Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.userInfo_realName);
        }

		/// <summary>
		/// Lets UserInfoController drop its reference to this panel when it closes.
		/// </summary>
		public override void OnExit()
		{
			UserInfoController.Instance.CancelPanel();
		}

        /// <summary>
        /// ManagerRoot.isZhuXiao is set before the confirm box opens, whatever the player then
        /// picks; ManagerRoot.zhuXiao runs only from the confirm callback.
        /// </summary>
        void OnZhuXiao(UnityEngine.GameObject button)
        {
            ManagerRoot.isZhuXiao = true;
            Common.View.MessageBox.Show("提示", "您确定要注销吗？", Common.View.MessageBox.ButtonType.Back_Confirm_Close, Common.View.MessageBox.Skin.Normal, null, null, null, null, null, null, null, delegate (UnityEngine.GameObject m)
            {
                ManagerRoot.zhuXiao();
            }, null);
        }
        /// <summary>
        /// Asks SceneManager to release unused UI assets once the panel is destroyed.
        /// </summary>
        void OnDestroy()
        {
            Lib.SceneManager.UIUnusedAssets();
        }
    }
}
