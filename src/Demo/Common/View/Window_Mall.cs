/*
 * Runs the shop window: one window object is built from a loaded prefab and held in the static
 * instance field. The static entry points show, showFastBuy and openMall place that window, pick
 * which body is visible (item list, fast-buy or currency exchange) and fill the list with one
 * clone per MallConfig of the chosen type, three per page. Picking an item stores it in static
 * nowBuyGoods/nowBuyGoodsNumber, and a confirm dialog (or a stored skip-confirm setting) then
 * sends a buy request; costType 6 goes to SdkPay instead. Callbacks registered in FinishBuy by
 * goods id run once, when receivedBuyFinish reports that id.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using SdkConnect;
using UnityEngine;
using FinishBuyDelegate = SOLMEREN.ShoppingMall.ShoppingMallController.FinishBuyDelegate;

namespace Demo.Common.View
{
	public class Window_Mall : Window_Abs
	{
		public GameObject zhezhao;

		public GameObject titles;

		public GameObject bodyFastBuy;

		public GameObject exchageYBBody;

		public GameObject bodyFastBuyIsConfirmButton;

		/// <summary>
		/// Each button carries a MallTag whose mallType is passed to show; Start shows this set
		/// only when the other set (typeChangeBtns) is hidden.
		/// </summary>
		public GameObject[] typeBuyBtns;

		public GameObject[] typeChangeBtns;

		public GameObject mallBody;

		public GameObject mallItemList;

		public GameObject moneyInfo;

		public GameObject mallItemPrefab;

		public GameObject mallBodyClose;

		public GameObject vipDescButton;

		public GameObject vipLevelInfo;

		public UILabel yuanbaoLabel;

		public UILabel goldLabel;

		public UILabel shellLabel;

		public GameObject btnMallExchangeYB;

		public GameObject LeftButton;

		public GameObject RightButton;

		public GameObject btnGoldReduce;

		public GameObject btnGoldPlus;

		public GameObject btnGoldMax;

		public GameObject exGoldNum;

		public GameObject btnShellReduce;

		public GameObject btnShellPlus;

		public GameObject btnShellMax;

		public GameObject exShellNum;

		public GameObject btnExchangeGold;

		public GameObject btnExchangeShell;

		/// <summary>
		/// The one open window; null while closed. OnClose destroys it and clears this, and show or
		/// showFastBuy build a new one on demand.
		/// </summary>
		public static GameObject instance;

		/// <summary>
		/// Item clones made by showMallList, destroyed and rebuilt on its next call so tabs don't
		/// stack items.
		/// </summary>
		private List<GameObject> cloneGameObject = new List<GameObject>();

		/// <summary>
		/// Read by Start to decide whether any tab buttons appear; show sets it true and
		/// showFastBuy sets it false.
		/// </summary>
		private bool needShowTitle = true;

		/// <summary>
		/// One-based page index, kept within 1..totalPage by TrunLeft/TrunRight.
		/// </summary>
		private int current = 1;

		private int totalPage = 1;

		private float pageWidth = 1170f;

		private List<MallConfig> goods = new List<MallConfig>();

		/// <summary>
		/// Last nonzero type passed to show; static, so it outlives the window and is reused when
		/// show is called with 0.
		/// </summary>
		private static int openType;

		/// <summary>
		/// What OnBuy(GameObject) buys. A confirm dialog does not capture the item, so a later
		/// openMall call changes what an earlier dialog's confirm sends.
		/// </summary>
		private static MallConfig nowBuyGoods;

		private static int nowBuyGoodsNumber = 1;

		/// <summary>
		/// One-shot callbacks by goods id; a new entry replaces any earlier one for that id.
		/// </summary>
		private static Dictionary<int, FinishBuyDelegate> FinishBuy = new Dictionary<int, FinishBuyDelegate>();

		/// <summary>
		/// Exchange counts; the reduce handlers keep them at 1 or more.
		/// </summary>
		private int useGoldNum = 1;

		private int useShellNum = 1;

		/// <summary>
		/// Read from the yuanbao balance once, when the component is created; upper bound for the
		/// plus buttons and the value the max buttons set.
		/// </summary>
		private long maxNum = UserInfo.PCyuanbao;

		private int mallType = 45;

		/// <summary>
		/// Unity runs this once, and show calls it again after each refresh. onClick is assigned
		/// rather than added, so calling it again does not stack handlers, and tab visibility is
		/// re-read.
		/// </summary>
		private void Start()
		{
			UIEventListener.Get(mallBodyClose).onClick = OnClose;
			UIEventListener.Get(LeftButton).onClick = TrunLeft;
			UIEventListener.Get(RightButton).onClick = TrunRight;
			UIEventListener.Get(btnMallExchangeYB).onClick = showExchangeYB;
			UIEventListener.Get(exchageYBBody.transform.Find("ButtonClose").gameObject).onClick = OnClose;
			UIEventListener.Get(btnGoldReduce).onClick = OnGoldReduceNum;
			UIEventListener.Get(btnShellReduce).onClick = OnShellReduceNum;
			UIEventListener.Get(btnGoldMax).onClick = OnBtnMax;
			UIEventListener.Get(btnShellMax).onClick = OnBtnMax;
			UIEventListener.Get(btnGoldPlus).onClick = OnGoldPlusNum;
			UIEventListener.Get(btnShellPlus).onClick = OnShellPlusNum;
			setMoneyInfoPosition();
			GameObject[] array = typeChangeBtns;
			foreach (GameObject gameObject in array)
			{
				UIEventListener.Get(gameObject).onClick = onTypeButtons;
				// Change buttons show only with titles on, charge type 1 or 2 and cps id not 15;
				// the buy loop below uses the exact complement, so at most one set is visible, and
				// none when needShowTitle is false.
				if (needShowTitle && isWithYuanBao(SdkOthers.ChargeType()) && SdkOthers.getCpsID() != 15)
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			GameObject[] array2 = typeBuyBtns;
			foreach (GameObject gameObject2 in array2)
			{
				UIEventListener.Get(gameObject2).onClick = onTypeButtons;
				if (needShowTitle)
				{
					if (!isWithYuanBao(SdkOthers.ChargeType()) || SdkOthers.getCpsID() == 15)
					{
						gameObject2.SetActive(true);
						continue;
					}
				}
				gameObject2.SetActive(false);
			}
			SoundCommon.PlayShangcheng();
		}

		/// <summary>
		/// Runs every frame so balances follow server updates; gold is clamped at 0 before the
		/// cast, so negative gold shows as 0.
		/// </summary>
		private void Update()
		{
			yuanbaoLabel.text = UserInfo.PCyuanbao.ToString();
			goldLabel.text = ((long)Mathf.Max(0f, UserInfo.Role.Gold)).ToString();
			shellLabel.text = UserInfo.Role.shell.ToString();
			exchageYBBody.transform.Find("ybIcon/ybNum").GetComponent<UILabel>().text = UserInfo.PCyuanbao.ToString();
		}

		public static Window_Mall GetOne()
		{
			if (instance != null)
			{
				return instance.GetComponent<Window_Mall>();
			}
			return null;
		}

		/// <summary>
		/// Forwards only type to show.
		/// </summary>
		public static void AutoShow(int type = 12, bool IsFaPao = false)
		{
			show(type);
		}

		/// <summary>
		/// Type 10 is remapped first: with charge type 3 it becomes 12. With cps id 15, goods 26
		/// goes straight to openMall and no window is shown.
		/// </summary>
		public static void show(int openTypeTmp = 0)
		{
			if (openTypeTmp == 10)
			{
				if (isWithYuanBao(SdkOthers.ChargeType()))
				{
					openTypeTmp = 10;
				}
				else
				{
					openTypeTmp = 12;
				}
				if (SdkOthers.getCpsID() == 15)
				{
					MallConfig mallConfig = MallGoods.getMallGoodsById(26);
					openMall(mallConfig);
					return;
				}
			}
			// Hides the hall's main panel; OnClose brings it back.
			HallController.HideMainPanel(true);
			if (instance == null)
			{
				GameObject original = ResManager.getOne().Load(ResKey.Common_Window_MallPanel_Window) as GameObject;
				instance = UnityEngine.Object.Instantiate(original);
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
				// The forest ball game moves the window to z -500.
				if (Game.GetOne().isPlayingForestBall())
				{
					instance.transform.localPosition = new Vector3(0f, 0f, -500f);
				}
				else
				{
					instance.transform.localPosition = Vector3.zero;
				}
				instance.transform.localEulerAngles = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				GetOne().zhezhao.SetActive(true);
			}
			// A fresh depth on every call keeps the window and its scrolling list above panels
			// opened in the meantime.
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().mallItemList.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			GetOne().mallItemList.GetComponent<UIPanel>().sortingOrder = 400;
			// Tracing: show(13) stores 13; a later show(0) reuses 13; a first-ever show(0) falls
			// back to 12.
			if (openTypeTmp > 0)
			{
				openType = openTypeTmp;
			}
			openTypeTmp = openType;
			if (openTypeTmp == 0)
			{
				openTypeTmp = 12;
			}
			GetOne().currentTypeButtons(openTypeTmp);
			GetOne().needShowTitle = true;
			GetOne().currentBody(GetOne().mallBody);
			GetOne().showMallList(GetOne().mallItemPrefab, openTypeTmp);
			// Rebinds handlers and re-applies tab visibility now that needShowTitle is true again.
			GetOne().Start();
		}

		private void onTypeButtons(GameObject button)
		{
			show(button.GetComponent<MallTag>().mallType);
		}

		/// <summary>
		/// Uses the same condition as Start to pick the visible set, then turns on the "current"
		/// child only on the button whose tag equals mallType.
		/// </summary>
		private void currentTypeButtons(int mallType)
		{
			if (!isWithYuanBao(SdkOthers.ChargeType()) || SdkOthers.getCpsID() == 15)
			{
				GameObject[] array = typeBuyBtns;
				foreach (GameObject gameObject in array)
				{
					if (gameObject.GetComponent<MallTag>().mallType == mallType)
					{
						gameObject.transform.Find("current").gameObject.SetActive(true);
					}
					else
					{
						gameObject.transform.Find("current").gameObject.SetActive(false);
					}
				}
				return;
			}
			GameObject[] array2 = typeChangeBtns;
			foreach (GameObject gameObject2 in array2)
			{
				if (gameObject2.GetComponent<MallTag>().mallType == mallType)
				{
					gameObject2.transform.Find("current").gameObject.SetActive(true);
				}
				else
				{
					gameObject2.transform.Find("current").gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Hides all three bodies, then shows go. Titles are hidden only for the exchange body,
		/// which is matched by object name.
		/// </summary>
		private void currentBody(GameObject go)
		{
			titles.SetActive(true);
			mallBody.SetActive(false);
			bodyFastBuy.SetActive(false);
			exchageYBBody.SetActive(false);
			if (go.name == exchageYBBody.name)
			{
				titles.SetActive(false);
			}
			go.SetActive(true);
		}

		/// <summary>
		/// Rebuilds the list for a type. Clones start far off-screen at (4000, 2000) until the
		/// UIGrid repositions them, and each stores its MallConfig through GameObjectData so
		/// openMall(GameObject) can read it back on click.
		/// </summary>
		public void showMallList(GameObject ItemPrefab, int type)
		{
			string text = getRealGoodsName(type);
			for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
			{
				UnityEngine.Object.Destroy(GetOne().cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			goods.Clear();
			goods.AddRange(Demo.Common.Model.MallGoods.getMallGoodsList(type));
			using (List<MallConfig>.Enumerator enumerator = goods.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MallConfig current = enumerator.Current;
					GameObject gameObject = UnityEngine.Object.Instantiate(ItemPrefab);
					gameObject.transform.parent = ItemPrefab.transform.parent;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localEulerAngles = Vector3.zero;
					gameObject.transform.localPosition = new Vector3(4000f, 2000f, 0f);
					gameObject.SetActive(true);
					cloneGameObject.Add(gameObject);
					GameObjectData.Get(gameObject).SetValue(current);
					UIEventListener.Get(gameObject).onClick = openMall;
					gameObject.transform.Find("name/Label").GetComponent<UILabel>().text = current.itemTitle;
					gameObject.transform.Find("num/Label").GetComponent<UILabel>().text = "×" + current.itemNum;
					gameObject.transform.Find("img/Sprite").GetComponent<UISprite>().spriteName = current.iconId.ToString();
					// Type 2 shows a timer sprite in place of the count.
					if (type == 2)
					{
						gameObject.transform.Find("Timer").GetComponent<UISprite>().spriteName = choosePiFuTimerSprite(current.itemNum);
						gameObject.transform.Find("Timer").gameObject.SetActive(true);
						gameObject.transform.Find("num").gameObject.SetActive(false);
					}
					// Cost type 5 shows the price sprite and 6 shows the label; any other cost
					// type keeps the prefab's default.
					gameObject.transform.Find("price").GetComponent<UILabel>().text = FormatOutput.ShowGold(current.costNum, true);
					if (current.costType == 5)
					{
						gameObject.transform.Find("price/Sprite").gameObject.SetActive(true);
						gameObject.transform.Find("price/Label").gameObject.SetActive(false);
					}
					if (current.costType == 6)
					{
						gameObject.transform.Find("price/Sprite").gameObject.SetActive(false);
						gameObject.transform.Find("price/Label").gameObject.SetActive(true);
					}
					// The badge group starts hidden. The hot badge may show, and for mallType 12
					// the double or activity badge then replaces it.
					gameObject.transform.Find("Addtion").gameObject.SetActive(false);
					if (current.hotType == 1)
					{
						gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion/remai").gameObject.SetActive(true);
						gameObject.transform.Find("Addtion").gameObject.SetActive(true);
					}
					// Bonus rate. For mallType 12 with no double gold recorded, it is a flat 1
					// (double badge). Otherwise, with a positive activity rate, extraRate 0.1 and
					// activityRate 0.2 give 0.3, and the badge reads "20%".
					float num = 0f;
					if (!MallGoods.hasMallDoubleGold(current.goodsId) && current.mallType == 12)
					{
						num = 1f;
						gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(true);
						gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion/remai").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion").gameObject.SetActive(true);
					}
					else if (current.activityRate > 0f && current.mallType == 12)
					{
						num = current.extraRate + current.activityRate;
						gameObject.transform.Find("Addtion/shuangbei").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion/huodong").gameObject.SetActive(true);
						gameObject.transform.Find("Addtion/huodong/Label").GetComponent<UILabel>().text = current.activityRate * 100f + "%";
						gameObject.transform.Find("Addtion/remai").gameObject.SetActive(false);
						gameObject.transform.Find("Addtion").gameObject.SetActive(true);
					}
					else
					{
						num = current.extraRate;
					}
					if (UserInfo.Role.viplv > 0 && current.mallType == 12)
					{
						// VIP charge rate, rounded to a whole percent and added only if positive;
						// chargeRate 0.054 gives 5, adding 0.05.
						num += ((!(Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) > 0)) ? 0f : ((float)Convert.ToInt32(UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].chargeRate * 100.0) * 0.01f));
					}
					// Extra amount is itemNum times the rate, rounded: itemNum 1000 at 1.3 shows
					// 1300. The label suffix comes from getRealGoodsName, which is empty for
					// unlisted types.
					if (num > 0f)
					{
						gameObject.transform.Find("Tips1").gameObject.SetActive(true);
						gameObject.transform.Find("Tips1").GetComponent<UILabel>().text = "多送\u3000\u3000  \u3000\u3000" + text;
						gameObject.transform.Find("Tips1/Label").GetComponent<UILabel>().text = Convert.ToInt32((float)current.itemNum * num).ToString();
					}
					else
					{
						gameObject.transform.Find("Tips1").gameObject.SetActive(false);
					}
					// mallType 10 replaces the bonus tip with the gift item's name, icon and
					// count.
					if (current.mallType == 10)
					{
						gameObject.transform.Find("Tips2/des").GetComponent<UILabel>().text = "送" + Demo.Common.Model.Items.getItemById(current.sendItemId).Name + "×" + current.sendItemNum;
						gameObject.transform.Find("Tips2/des/icon").GetComponent<UISprite>().spriteName = current.sendItemId.ToString();
						gameObject.transform.Find("Tips1").gameObject.SetActive(false);
						gameObject.transform.Find("Tips2").gameObject.SetActive(true);
					}
				}
			}
			// Hides the template so only clones are laid out, then asks the grid to reposition.
			ItemPrefab.SetActive(false);
			ItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			setMallVipInfo(vipLevelInfo, vipDescButton);
			current = 1;
			// Three items per page: 7 goods give 6/3+1 = 3 pages. 0 goods give -1/3+1 = 1, since
			// integer division truncates toward zero.
			totalPage = (goods.Count - 1) / 3 + 1;
			setcurrent();
		}

		public void openMall(GameObject button)
		{
			MallConfig Data = (MallConfig)GameObjectData.Get(button).Data;
			openMall(Data);
		}

		/// <summary>
		/// The next level is viplv+1, unless viplv equals the level count minus one, in which case
		/// it stays viplv. Nothing is filled unless the config has that key.
		/// </summary>
		private void setMallVipInfo(GameObject VipLevelInfoPrefab, GameObject VipDescButtonPrefab)
		{
			UIEventListener.Get(VipDescButtonPrefab).onClick = GotoVipInfo;
			if (UserInfo.Role != null)
			{
				int num = ((UserInfo.Role.viplv != UserInfo.GetVipLevelConfig().Count - 1) ? (UserInfo.Role.viplv + 1) : UserInfo.Role.viplv);
				if (UserInfo.GetVipLevelConfig().ContainsKey(num))
				{
					setVipLv(VipLevelInfoPrefab.transform.Find("VipNow").gameObject, UserInfo.Role.viplv);
					setVipLv(VipLevelInfoPrefab.transform.Find("VipNext").gameObject, num);
					VipLevelInfoPrefab.transform.Find("JinDuTiao/shuzhi").GetComponent<UILabel>().text = Convert.ToInt32(UserInfo.Role.DepTolMoney) + "/" + UserInfo.GetVipLevelConfig()[num].needMoney;
					if (UserInfo.GetVipLevelConfig()[num].needMoney > UserInfo.Role.DepTolMoney)
					{
						// The bar is 646 wide when full: DepTolMoney 50 toward needMoney 200 gives
						// (int)161.5 = 161.
						VipLevelInfoPrefab.transform.Find("JinDuTiao/JinDuTiao").GetComponent<UISprite>().width = (int)((float)UserInfo.Role.DepTolMoney * 646f / (float)UserInfo.GetVipLevelConfig()[num].needMoney);
						VipLevelInfoPrefab.transform.Find("levelupTips").GetComponent<UILabel>().text = "[2D60AFFF]您只需要再充值[-] [EB6C41FF]" + (UserInfo.GetVipLevelConfig()[num].needMoney - UserInfo.Role.DepTolMoney) + "[-] [2D60AFFF]元，即可升级到[-] 贵族[EB6C41FF]" + num + "[-]";
					}
					else
					{
						// Once the target is reached, the bar is full and the hint is blank.
						VipLevelInfoPrefab.transform.Find("JinDuTiao/JinDuTiao").GetComponent<UISprite>().width = 646;
						VipLevelInfoPrefab.transform.Find("levelupTips").GetComponent<UILabel>().text = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Dispatches by cost type. Type 6 goes to the external SDK pay. Types 5 and 27 check the
		/// yuanbao balance and offer buyYuanBao when it is short. Otherwise a confirm dialog is
		/// shown, and its confirm runs OnBuy(GameObject) with the stored item and count.
		/// </summary>
		public static void openMall(MallConfig Data, int buyNum = 1)
		{
			nowBuyGoods = Data;
			nowBuyGoodsNumber = buyNum;
			if (Data.costType == 6)
			{
				SdkPay.SignPay(new paySign
				{
					channel_type = 1,
					UserID = UserInfo.Role.Id,
					BuyThingsID = Data.goodsId,
					BuyNum = buyNum
				});
			}
			else if (Data.costType == 5)
			{
				if (UserInfo.PCyuanbao < Data.costNum)
				{
					MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", MessageBox.type.YES_NO, "返回", null, null, "确认", buyYuanBao, null, string.Empty, 10);
				}
				else if (Data.mallType == 27)
				{
					MessageBox.Show("再次签到", "是否花费" + Data.costNum + "元宝再次获得签到奖励？", MessageBox.type.YES, string.Empty, null, null, "立即获得", OnBuy);
				}
				else
				{
					MessageBox.Show("提示", "你确定购买" + Data.itemTitle, MessageBox.type.YES_NO, "返回", null, null, "确认", OnBuy);
				}
			}
			else if (Data.costType == 27)
			{
				if (UserInfo.PCyuanbao < Data.costNum)
				{
					MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", MessageBox.type.YES_NO, "返回", null, null, "确认", buyYuanBao, null, string.Empty, 10);
				}
				else
				{
					MessageBox.Show("提示", "你确定购买" + Data.itemTitle, MessageBox.type.YES_NO, "返回", null, null, "确认", OnBuy);
				}
			}
			else
			{
				// With the skip-confirm setting stored as 1, mallType 8 priced in cost type 3 is
				// bought at once and the window is closed.
				if (Data.mallType == 8 && Data.costType == 3 && LocalStorage.GetInt("shopIsConfirm" + UserInfo.Role.Id) == 1)
				{
					OnBuy(null);
					OnClose(null);
					return;
				}
				if (Data.mallType == 4)
				{
					// mallType 4 is the one dialog that includes the count.
					MessageBox.Show("提示", "你确定兑换" + nowBuyGoodsNumber + "个" + Data.itemTitle, MessageBox.type.YES_NO, "返回", null, null, "确认", OnBuy);
				}
				else
				{
					MessageBox.Show("提示", "你确定购买" + Data.itemTitle, MessageBox.type.YES_NO, "返回", null, null, "确认", OnBuy);
				}
			}
		}

		/// <summary>
		/// The submit button carries Data, so it goes back through openMall(GameObject) and its
		/// cost-type dispatch.
		/// </summary>
		private void setFastBuyInfo(MallConfig Data)
		{
			UIEventListener.Get(bodyFastBuy.transform.Find("ButtonClose").gameObject).onClick = OnClose;
			bodyFastBuy.transform.Find("img").GetComponent<UISprite>().spriteName = string.Concat(Data.iconId, string.Empty);
			bodyFastBuy.transform.Find("name/Label").GetComponent<UILabel>().text = Data.itemTitle;
			bodyFastBuy.transform.Find("price/Label").GetComponent<UILabel>().text = Data.costNum + " 钻石";
			GameObjectData.Get(bodyFastBuy.transform.Find("submit").gameObject).SetValue(Data);
			UIEventListener.Get(bodyFastBuy.transform.Find("submit").gameObject).onClick = openMall;
		}

		/// <summary>
		/// Acts only if a callback was registered. It closes the window except for goods 45 and 46,
		/// so the exchange body stays open, then runs the callback and removes it so it fires once.
		/// </summary>
		public static void receivedBuyFinish(int goodsId)
		{
			if (FinishBuy.ContainsKey(goodsId))
			{
				if (goodsId != 45 && goodsId != 46)
				{
					OnClose(null);
				}
				FinishBuy[goodsId](goodsId);
				FinishBuy.Remove(goodsId);
			}
		}

		/// <summary>
		/// Checks that the lookup returns the same id. A null func keeps any earlier registration.
		/// </summary>
		public static void showFastBuy(int goodsId, FinishBuyDelegate func = null)
		{
			if (MallGoods.getMallGoodsById(goodsId).goodsId == goodsId)
			{
				if (func != null)
				{
					FinishBuy[goodsId] = func;
				}
				// With skip-confirm off, a window is built if needed (no mask, main panel left as
				// is) and the fast-buy body is shown. With it on, one unit is bought at once.
				if (!GetIsConfirm())
				{
					if (GetOne() == null)
					{
						GameObject original = ResManager.getOne().Load(ResKey.Common_Window_MallPanel_Window) as GameObject;
						instance = UnityEngine.Object.Instantiate(original);
						instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
						instance.transform.localPosition = Vector3.zero;
						instance.transform.localScale = Vector3.one;
						instance.transform.localEulerAngles = Vector3.zero;
						instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
						instance.GetComponent<UIPanel>().sortingOrder = 400;
					}
					GetOne().currentBody(GetOne().bodyFastBuy);
					GetOne().zhezhao.SetActive(false);
					GetOne().setFastBuyInfo(MallGoods.getMallGoodsById(goodsId));
					GetOne().ShowIsConfirm();
					GetOne().needShowTitle = false;
					UIEventListener.Get(GetOne().bodyFastBuyIsConfirmButton).onClick = GetOne().toggleIsConfirm;
				}
				else
				{
					OnBuy(goodsId, 1);
				}
			}
			else
			{
				MessageToast.Show("无此商品", MessageToast.speed.normal, "[73BDEE]");
			}
		}

		private void toggleIsConfirm(GameObject button)
		{
			SetIsConfirm(!GetIsConfirm());
			ShowIsConfirm();
		}

		/// <summary>
		/// Stored per role id as 1 or 0, so each role keeps its own setting.
		/// </summary>
		public static void SetIsConfirm(bool isOn)
		{
			int nValue = (isOn ? 1 : 0);
			LocalStorage.SetInt("shopIsConfirm" + UserInfo.Role.Id, nValue);
		}

		/// <summary>
		/// Writes 0 when the key is missing, so the first read returns false.
		/// </summary>
		public static bool GetIsConfirm()
		{
			if (!LocalStorage.HasKey("shopIsConfirm" + UserInfo.Role.Id))
			{
				SetIsConfirm(false);
			}
			int @int = LocalStorage.GetInt("shopIsConfirm" + UserInfo.Role.Id);
			return @int == 1;
		}

		private void ShowIsConfirm()
		{
			bodyFastBuyIsConfirmButton.transform.Find("duiHao").gameObject.SetActive(GetIsConfirm());
		}

		/// <summary>
		/// The button is ignored; it buys whatever openMall stored last.
		/// </summary>
		public static void OnBuy(GameObject button)
		{
			OnBuy(nowBuyGoods.goodsId, nowBuyGoodsNumber);
		}

		public static void OnBuy(int goodsId, int num)
		{
			PackSender.Send_CMD_MALL_BUY_REQ(new MallBuyReq
			{
				goodsId = goodsId,
				count = num
			});
		}

		/// <summary>
		/// Restores the main panel only if the hall exists and neither its small-game nor jingDian
		/// panel is active. Static fields such as FinishBuy and openType survive the close.
		/// </summary>
		public static void OnClose(GameObject button)
		{
			if (HallController.GetOne() != null && !HallController.GetOne().SmallGamePanel.activeSelf && !HallController.GetOne().jingDianPanel.activeSelf)
			{
				HallController.HideMainPanel(false);
			}
			if (instance != null)
			{
				UnityEngine.Object.Destroy(GetOne().gameObject);
				instance = null;
			}
			if (Main.IsSmallGaming())
			{
				UniWebDemo.enappear();
			}
		}

		public void setVipLv(GameObject go, int Lv)
		{
			go.GetComponent<UISprite>().spriteName = "vip" + Lv;
		}

		/// <summary>
		/// Opens the VIP description, then closes the mall.
		/// </summary>
		private void GotoVipInfo(GameObject button)
		{
			Window_VipDescription.show();
			OnClose(button);
		}

		/// <summary>
		/// Reopens the mall with type 10, so show's type-10 remap applies.
		/// </summary>
		public static void buyYuanBao(GameObject button)
		{
			show(10);
		}

		/// <summary>
		/// True only for charge types 1 and 2.
		/// </summary>
		public static bool isWithYuanBao(int clientType)
		{
			bool result = false;
			if (clientType == 1 || clientType == 2)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Label for the list's bonus tip; types other than 13, 12, 10 and 2 give an empty string.
		/// </summary>
		public static string getRealGoodsName(int type)
		{
			string result = string.Empty;
			switch (type)
			{
			case 13:
				result = "钻石";
				break;
			case 12:
				result = "金币";
				break;
			case 10:
				result = "元宝";
				break;
			case 2:
				result = "皮肤";
				break;
			}
			return result;
		}

		private void TrunLeft(GameObject button)
		{
			if (current > 1)
			{
				current--;
				setcurrent();
			}
		}

		private void TrunRight(GameObject button)
		{
			if (current < totalPage)
			{
				current++;
				setcurrent();
			}
		}

		/// <summary>
		/// Scrolls by whole pages: page 3 targets x = -1170 × 2 = -2340, keeping y. Arrows turn off
		/// at either end, so both are off when there is one page.
		/// </summary>
		private void setcurrent()
		{
			mallItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().target = new Vector3(pageWidth * (float)(-(current - 1)), mallItemPrefab.transform.parent.parent.localPosition.y, 0f);
			mallItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;
			if (current == 1)
			{
				LeftButton.GetComponent<BoxCollider>().enabled = false;
				LeftButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			}
			else
			{
				LeftButton.GetComponent<BoxCollider>().enabled = true;
				LeftButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				LeftButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}
			if (current == totalPage)
			{
				RightButton.GetComponent<BoxCollider>().enabled = false;
				RightButton.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
			}
			else
			{
				RightButton.GetComponent<BoxCollider>().enabled = true;
				RightButton.GetComponent<UIButton>().normalSprite = "anniu-huadong";
				RightButton.GetComponent<UISprite>().spriteName = "anniu-huadong";
			}
		}

		/// <summary>
		/// itemNum 720 picks one sprite; any other value picks the other.
		/// </summary>
		private string choosePiFuTimerSprite(long itemNum)
		{
			string result = string.Empty;
			if (itemNum == 720)
			{
				result = "img_30tian";
			}
			else
			{
				result = "img_yongjiu";
			}
			return result;
		}

		/// <summary>
		/// The yuanbao display and exchange button start hidden. Charge type 1 or 2 shows the
		/// yuanbao display and shifts gold and shell. Otherwise the exchange button appears only
		/// when the balance is above 0.
		/// </summary>
		public void setMoneyInfoPosition()
		{
			moneyInfo.transform.Find("yuanBao").gameObject.SetActive(false);
			btnMallExchangeYB.gameObject.SetActive(false);
			if (isWithYuanBao(SdkOthers.ChargeType()))
			{
				moneyInfo.transform.Find("gold").localPosition = new Vector3(-360f, 0f, 0f);
				moneyInfo.transform.Find("shell").localPosition = new Vector3(0f, 0f, 0f);
				moneyInfo.transform.Find("yuanBao").gameObject.SetActive(true);
			}
			else
			{
				moneyInfo.transform.Find("gold").localPosition = new Vector3(-214f, 0f, 0f);
				moneyInfo.transform.Find("shell").localPosition = new Vector3(146f, 0f, 0f);
				if (UserInfo.PCyuanbao > 0L)
				{
					btnMallExchangeYB.gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Binds both exchange buttons and shows the current balance; the labels then follow
		/// Update.
		/// </summary>
		private void showExchangeYB(GameObject go)
		{
			GetOne().currentBody(GetOne().exchageYBBody);
			UIEventListener.Get(btnExchangeGold).onClick = OnBtnExchageYB;
			UIEventListener.Get(btnExchangeShell).onClick = OnBtnExchageYB;
			exchageYBBody.transform.Find("ybIcon/ybNum").GetComponent<UILabel>().text = UserInfo.PCyuanbao.ToString();
		}

		/// <summary>
		/// Registered as the FinishBuy callback for goods 45 and 46; after each exchange it resets
		/// both counters and labels to one unit, 500 gold for the gold side.
		/// </summary>
		public void refreshExchangeYB(int goodsId)
		{
			useGoldNum = 1;
			useShellNum = 1;
			exGoldNum.GetComponent<UILabel>().text = "1";
			exShellNum.GetComponent<UILabel>().text = "1";
			exGoldNum.transform.Find("goldNum").GetComponent<UILabel>().text = "500";
			exShellNum.transform.Find("shellNum").GetComponent<UILabel>().text = "1";
		}

		/// <summary>
		/// A tag of 45 exchanges for gold through goods 45, titled count × 500 (3 gives "1500").
		/// Any other tag uses goods 46. Nothing happens when the balance is below the count.
		/// </summary>
		private void OnBtnExchageYB(GameObject button)
		{
			if (button.GetComponent<MallTag>().mallType == 45)
			{
				if (UserInfo.PCyuanbao >= useGoldNum)
				{
					MallConfig mallConfig = MallGoods.getMallGoodsById(45);
					mallConfig.itemTitle = useGoldNum * 500 + "金币";
					FinishBuy[45] = refreshExchangeYB;
					openMall(mallConfig, useGoldNum);
				}
			}
			else if (UserInfo.PCyuanbao >= useShellNum)
			{
				MallConfig mallConfig2 = MallGoods.getMallGoodsById(46);
				mallConfig2.itemTitle = useShellNum + "钻石";
				FinishBuy[46] = refreshExchangeYB;
				openMall(mallConfig2, useShellNum);
			}
		}

		/// <summary>
		/// The reduce and plus handlers step by one, with 1 as the floor and maxNum as the cap, and
		/// record the button's tag before updating.
		/// </summary>
		private void OnGoldReduceNum(GameObject button)
		{
			if (useGoldNum > 1)
			{
				mallType = button.GetComponent<MallTag>().mallType;
				setNum(useGoldNum - 1, mallType);
			}
		}

		private void OnGoldPlusNum(GameObject button)
		{
			if ((long)useGoldNum < maxNum)
			{
				mallType = button.GetComponent<MallTag>().mallType;
				setNum(useGoldNum + 1, mallType);
			}
		}

		private void OnShellReduceNum(GameObject button)
		{
			if (useShellNum > 1)
			{
				mallType = button.GetComponent<MallTag>().mallType;
				setNum(useShellNum - 1, mallType);
			}
		}

		private void OnShellPlusNum(GameObject button)
		{
			if ((long)useShellNum < maxNum)
			{
				mallType = button.GetComponent<MallTag>().mallType;
				setNum(useShellNum + 1, mallType);
			}
		}

		/// <summary>
		/// Sets the side named by the tag straight to maxNum.
		/// </summary>
		private void OnBtnMax(GameObject button)
		{
			setNum((int)maxNum, button.GetComponent<MallTag>().mallType);
		}

		/// <summary>
		/// A tag of 45 updates gold and any other updates shell. Gold shows count × 500 (4 gives
		/// 2000); shell shows the count itself.
		/// </summary>
		private void setNum(int data = 1, int mallTP = 45)
		{
			if (mallTP == 45)
			{
				useGoldNum = data;
				exGoldNum.GetComponent<UILabel>().text = useGoldNum.ToString();
				exGoldNum.transform.Find("goldNum").GetComponent<UILabel>().text = (useGoldNum * 500).ToString();
			}
			else
			{
				useShellNum = data;
				exShellNum.GetComponent<UILabel>().text = useShellNum.ToString();
				exShellNum.transform.Find("shellNum").GetComponent<UILabel>().text = useShellNum.ToString();
			}
		}
	}
}
