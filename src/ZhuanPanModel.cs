/*
 * Holds the wheel state from the server: free flag, VIP count and cost, slot prize ids and the
 * last prize. Prize configs are indexed by PrizeId once, at construction.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Common;

public class ZhuanPanModel : Singleton<ZhuanPanModel> {

	public Dictionary<int,Cfg_Turntable> _cfgList;

	/// <summary>
	/// 0：收费，1：免费
	/// </summary>
	public int isFree;

	public int vipRemainCount;

	public int vipNeedGold = 10000;

	public List<int> lstData;

	public int prizeId;

	public string prizeRewardList;

	public ZhuanPanModel(){

		_cfgList = new Dictionary<int, Cfg_Turntable>();
		foreach (Cfg_Turntable d in Singleton<CfgData>.Instance.Cfg_Turntables) {
			_cfgList.Add(d.PrizeId, d);
		}
	}

	public Cfg_Turntable getCfgById(int id)
	{
		if (_cfgList.ContainsKey (id)) {
			return _cfgList[id];
		}
		// An unknown id yields an empty config instead of an error.
		return new Cfg_Turntable();
	}

	public void setData(Msg.GetTurntableInfoRep data)
	{
		this.isFree = data.IsFree;
		this.vipRemainCount = data.VipCount;
		this.vipNeedGold = data.NeedCoin;
		// "3|8|12" becomes [3, 8, 12]. An empty PrizeInfo keeps the previous list, and int.Parse
		// throws on a non-numeric piece.
		if (data.PrizeInfo.Length > 0) {
			string[] numbers = data.PrizeInfo.Split('|');
			lstData = new List<int>();
			foreach(string str in numbers)
			{
				lstData.Add(int.Parse(str));
			}
		}
	}

	public void setPrize(int pid, string rewardList)
	{
		this.prizeId = pid;
		this.prizeRewardList = rewardList;
	}

	/// <summary>
	/// Position of prizeId in lstData. For example, [5, 7, 9] with prize 9 gives 2. A missing prize
	/// gives lstData.Count.
	/// </summary>
	public int getPrizeIndex()
	{
		int i = 0;
		foreach (int pid in lstData) {
			if (pid == prizeId) {
				break;
			}
			i++;
		}
		Cfg_Turntable a = getCfgById (prizeId);
		SOLMEREN.Lib.YLog.Log("抽到奖励索引：" + i + "，物品名字：" + a.PrizeName);
		return i;
	}

}
