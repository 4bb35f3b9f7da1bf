/*
 * Button states 0 to 2, internal to the assembly, and public plan types numbered 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using SOLMEREN.UserInfo;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Common;

namespace SOLMEREN.TouZiPlan
{
	enum TouZiBtnType
	{
		Normal=0,//非高亮，需要花费金额
		Highlight=1,//可获得且花费为0
		Geted=2//已获得
	}
	public enum TouZiType
	{
        GoldTouZi= 1,
        DiamondTouZi,
        CannonMultiplyingTouZi
    }
}
