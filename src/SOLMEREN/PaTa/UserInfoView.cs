/*
 * Mirrors User.Role's Gold and ZuanShi into two labels. It polls each frame and rewrites a label
 * only when its cached value differs; since both caches start at 0, a zero balance is never
 * written at first.
 */
using UnityEngine;

using SOLMEREN.Common.Model;
using SOLMEREN;

namespace SOLMEREN.PaTa
{
    public class UserInfoView : MonoBehaviour
    {
        public UILabel labelCurrGold;
        public UILabel labelCurrZuan;

        long lastGold = 0;
        long lastMoney2 = 0;

        void Update()
        {
            if (this.lastGold != User.Role.Gold)
            {
                this.lastGold = User.Role.Gold;
                this.labelCurrGold.text = User.Role.Gold.ToString();
            }

            if (this.lastMoney2 != User.Role.ZuanShi)
            {
                this.lastMoney2 = User.Role.ZuanShi;
                this.labelCurrZuan.text = User.Role.ZuanShi.ToString();
            }
        }
    }
}
