/*
 * Shows a leave-table confirmation with progress toward the next reward type from ChouJiangModel.
 * Start wires the buttons and runs SetLeavePanel as a coroutine. SetLeavePanel shows either the
 * fish section or the jackpot section and lists the rewards of the matching type as copies of the
 * Item template. It then waits 5 seconds and closes the panel. Leaving sends the leave request
 * through GamePuTongController before closing, while cancelling only closes. LeaveItem is the row
 * component whose icon and count each copy fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.GameBuyu
{
	public class LeaveBuyuScenePanel : BasePanel
	{
		public GameObject Btn_Leave;
		public GameObject Btn_Cancel;
		public GameObject Item;

		public GameObject contentHuangJinYu;
		public UILabel TopTextJiangJinYu;
		public GameObject ProgressHuangJinYu;
		public UILabel ProgressHuangJinYuText;

		public GameObject contentJiangChi;
		public UILabel TopTextJiangChi;
		public UILabel ProgressJiangChiText;
		public GameObject ProgressJiangChi;

		public GameObject[] ChouJiangTypeList;

		void Start()
		{
			UIEventListener.Get(Btn_Leave).onClick = OnclickBtn_Leave;
			UIEventListener.Get(Btn_Cancel).onClick = OnclickBtn_Cancel;

			StartCoroutine(SetLeavePanel());
		}

		private void OnclickBtn_Cancel(GameObject go)
		{
			UIManager.GetInstance.CloseWin(this);
		}

		private void OnclickBtn_Leave(GameObject go)
		{
			Singleton<GamePuTongController>.Instance.SendLeaveTabel();
			UIManager.GetInstance.CloseWin(this);
		}

		public IEnumerator SetLeavePanel()
		{
			int curCaiJin = ChouJiangModel.Instance.caiJin;

			// Type 6 or above is measured against its own type's cost. Lower types show progress
			// toward type + 1.
			if (ChouJiangModel.Instance.caiJinType >= 6)
			{
				contentHuangJinYu.SetActive(false);
				this.contentJiangChi.SetActive(true);
				TextAddFunc.SetText(TopTextJiangChi, "您当前可以进行至尊抽奖！");
				int totalCaiJin = ChouJiangModel.Instance.getCfgTypeNeedGold(ChouJiangModel.Instance.caiJinType);
				// The clamp keeps the bar from passing full; for example, 1200 against a cost of
				// 1000 shows 1000/1000 and progress 1.
				curCaiJin = Math.Min(curCaiJin, totalCaiJin);
				ProgressJiangChi.GetComponent<SOLMEREN.Common.View.ProgressBar>().SetProgress((float)curCaiJin / (float)totalCaiJin);
				TextAddFunc.SetText(ProgressJiangChiText, curCaiJin + "/" + totalCaiJin);

				foreach (var cj in ChouJiangTypeList)
				{
					cj.SetActive(false);
				}
				// ChouJiangTypeList is indexed by type - 1, so type 6 switches on element 5, and
				// the list needs at least caiJinType entries.
				ChouJiangTypeList[ChouJiangModel.Instance.caiJinType-1].SetActive(true);

			}
			else
			{
				int totalCaiJin = ChouJiangModel.Instance.getCfgTypeNeedGold(ChouJiangModel.Instance.caiJinType + 1);

				// With enough fish, the jackpot section shows how much gold is still missing for
				// the next type. Otherwise the fish section shows how many fish remain.
				if (ChouJiangModel.Instance.fish >= ChouJiangModel.Instance.fishNeed)
				{
					contentHuangJinYu.SetActive(false);
					this.contentJiangChi.SetActive(true);

					foreach (var cj in ChouJiangTypeList)
					{
						cj.SetActive(false);
					}
					// Index caiJinType is (type + 1) - 1, the same mapping as above, applied to
					// the next type.
					ChouJiangTypeList[ChouJiangModel.Instance.caiJinType].SetActive(true);

					curCaiJin = Math.Min(curCaiJin, totalCaiJin);
					ProgressJiangChi.GetComponent<SOLMEREN.Common.View.ProgressBar>().SetProgress((float)curCaiJin / (float)totalCaiJin);
					TextAddFunc.SetText(ProgressJiangChiText, curCaiJin + "/" + totalCaiJin);
					// The bar2 width is 500 at full minus 25; for example, half progress gives
					// 225.
					ProgressJiangChi.transform.Find("bar2").GetComponent<UISprite>().width = (int)((float)curCaiJin / (float)totalCaiJin * 500 - 25);

					TextAddFunc.SetText(TopTextJiangChi, SOLMEREN.Lib.YLanguage.Format("还差{0}奖金，即可进行{1}", totalCaiJin - curCaiJin, ChouJiangModel.Instance.getCfgTypeName(ChouJiangModel.Instance.caiJinType + 1)));
				}
				else
				{
					contentHuangJinYu.SetActive(true);
					contentJiangChi.SetActive(false);
					// The clamp keeps the remaining count from going negative; for example,
					// needing 10 with 7 caught shows 3 and 7/10.
					int fishnum = Math.Min(ChouJiangModel.Instance.fishNeed, ChouJiangModel.Instance.fish);
					TextAddFunc.SetText(TopTextJiangJinYu, (ChouJiangModel.Instance.fishNeed - fishnum).ToString());
					TextAddFunc.SetText(TopTextJiangJinYu.transform.Find("LabelStart").GetComponent<UILabel>(), "只要再捕获");
					TextAddFunc.SetText(TopTextJiangJinYu.transform.Find("LabelEnd").GetComponent<UILabel>(), SOLMEREN.Lib.YLanguage.Format("条彩金鱼就可以{0}了", ChouJiangModel.Instance.getCfgTypeName(ChouJiangModel.Instance.caiJinType + 1)));
					ProgressHuangJinYu.GetComponent<SOLMEREN.Common.View.ProgressBar>()
						.SetProgress((float) fishnum / (float) ChouJiangModel.Instance.fishNeed);
					TextAddFunc.SetText(ProgressHuangJinYuText, fishnum + "/" + ChouJiangModel.Instance.fishNeed);
				}
			}

			List<Cfg_Ticket> awards;
			// Rewards follow the same type choice as the progress shown above.
			if (ChouJiangModel.Instance.caiJinType >= 6)
			{
				awards = ChouJiangModel.Instance.getCfgByType(ChouJiangModel.Instance.caiJinType);
			}
			else
			{
				awards = ChouJiangModel.Instance.getCfgByType(ChouJiangModel.Instance.caiJinType + 1);
			}
			foreach (var ticket in awards)
			{
				// Each copy is placed under the template's parent and switched on explicitly, so
				// it shows even when the template is inactive.
				GameObject sonItem = Instantiate(Item);
				sonItem.transform.SetParent(Item.transform.parent);
				sonItem.transform.localScale = Vector3.one;
				sonItem.transform.localPosition = Vector3.zero;
				sonItem.transform.localEulerAngles = Vector3.zero;
				TextAddFunc.SetText(sonItem.GetComponent<LeaveItem>().NumsText, ticket.ItemNum.ToString());
				sonItem.GetComponent<LeaveItem>().ThingsIcon.spriteName = ticket.ItemId.ToString();
				sonItem.SetActive(true);
			}
			// The panel closes on its own 5 seconds after the list is filled.
			yield return new WaitForSeconds(5.0f);
			UIManager.GetInstance.CloseWin(this);
		}
	}
}


public class LeaveItem : MonoBehaviour
{
	public UISprite ThingsIcon;
	public UILabel NumsText;

	/// <summary>
	/// This fills the same two fields that SetLeavePanel sets directly on each copy.
	/// </summary>
	public void SetItemData(string thingsIcon, string nums)
	{
		ThingsIcon.spriteName = thingsIcon;
		TextAddFunc.SetText(NumsText, nums);
	}
}
