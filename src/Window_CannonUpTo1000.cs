/*
 * A button that opens the mall on goods 97, or shows a "goods missing" box when its goodsId is not
 * positive.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

public class Window_CannonUpTo1000 : MonoBehaviour 
{
	public GameObject button;
	void Start () {
		UIEventListener.Get(button).onClick = this.OnGetGift;
	}
	
	void OnGetGift(GameObject go)
	{
		MallConfig temp = MallGoods.getMallGoodsById(97);

		if (temp.goodsId > 0)
		{
			Window_Mall.openMall (temp, 1);
		}
		else
		{
			MessageBox.Show("提示" , "商品不存在" , 1 ,"返 回", null ,null , "确 认", null ,null);
		}
	}
	
}
