/*
 * Copies the role's Gold and ZuanShi values into two labels every frame, without checking for
 * changes.
 */
using UnityEngine;
using Demo.Lib;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class UserInfoView : MonoBehaviour
	{
        public UILabel labelCurrGold;
        public UILabel labelCurrZuan;

		void Update()
		{
            labelCurrGold.text = User.Role.Gold.ToString();
            labelCurrZuan.text = User.Role.ZuanShi.ToString();
		}
	}
}
