/*
 * Drives one skill button. It counts down the cooldown and shows it as a sprite fill, mirrors the
 * item count held in UserItems, and decides in OnUse whether a use may go ahead. When the item is
 * out of stock, OnUse opens a fast buy whose callback, useOnBuy, raises the count and asks
 * SkillPanel to press the button again.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class SkillWidget : MonoBehaviour
    {
        public int SkillItemId;
        public int GoodsId;
        public float CDTime = 10;
        public UISprite spriteCD;
        public UILabel labelNum;


        public UILabel labelPrice;
        public GameObject priceIcon;
        public long price;

        /// <summary>
        /// Seconds left on the cooldown. linshiCDTime is the span the fill is measured against
        /// after SetResidueTime got more than CDTime, and 0 otherwise.
        /// </summary>
        private float residueTime;
        private float linshiCDTime;

        private int num;
        /// <summary>
        /// -1 never equals a real count, so the first Update always writes the label.
        /// </summary>
        private int lastNum = -1;


        void Start()
        {
            price = MallGoods.getMallGoodsById(GoodsId).costNum;
            
            Transform hotKey = this.transform.Find("HotKey");
            if (hotKey != null)
            {
                hotKey.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            // Once the countdown passes zero, both values are reset, which also ends any widened
            // span.
            if (residueTime > 0)
            {
                residueTime -= Time.deltaTime;
            }
            else
            {
                linshiCDTime = 0;
                residueTime = 0;
            }

            // The fill is the fraction of the cooldown left. With CDTime 10 and 4 seconds
            // remaining, it is 0.4.
            if (linshiCDTime != 0)
            {
                spriteCD.fillAmount = residueTime / linshiCDTime;
            }
            else
            {
                spriteCD.fillAmount = residueTime / CDTime;
            }
            // The count is re-read from UserItems every frame, so values set through SetNum or
            // AddNum last only until the next Update.
            num = UserItems.GetCountById(this.SkillItemId);
            if (num != lastNum)
            {
                labelNum.text = num.ToString();
                lastNum = num;
                if (labelPrice != null && priceIcon != null) {
                    // At zero the price replaces the count, matching OnUse, which offers a
                    // purchase when the count is below one.
                    if (num == 0)
                    {
                        priceIcon.SetActive(true);
                        labelPrice.gameObject.SetActive(true);
                        labelNum.gameObject.SetActive(false);
                        labelPrice.text = price.ToString();
                    }
                    else {
                        priceIcon.SetActive(false);
                        labelPrice.gameObject.SetActive(false);
                        labelNum.gameObject.SetActive(true);
                    }
                }
            }

        }

        public void SetResidueTime(float time)
        {
            if (time > CDTime)
            {
                linshiCDTime = time;
            }
            residueTime = time;
        }

        public void SetNum(int num)
        {
            this.num = num;
        }
        public void AddNum(int num)
        {
            this.num += num;
        }
        public int GetNum()
        {
            return this.num;
        }


        public bool OnUse()
        {
            // Both pop-up panels are hidden on every press, even when the use is refused.
            DanTouPanel.Hide();
            KuangBaoPanel.Hide();
            if (residueTime > 0)
            {
                return false;
            }

            // When out of stock with a GoodsId, the player either sees the BuyLimitVip toast or
            // gets the fast-buy window; with GoodsId 0 there is only a toast. In every case
            // nothing is used.
            if (num < 1)
            {
                if (this.GoodsId != 0)
                {
                    ItemInfo item = Items.getItemById(this.SkillItemId);
                    if (item.BuyLimitVip > UserInfo.Role.viplv)
                    {
                        MessageToast.Show("需要贵族" + item.BuyLimitVip + "才能购买", MessageToast.speed.normal, "[73BDEE]");
                    }
                    else {
                        Window_Mall.showFastBuy(GoodsId, useOnBuy);
                    }
                }
                else
                {
                    MessageToast.Show("你还没有这个道具哦~", MessageToast.speed.normal, "[73BDEE]");
                }
                return false;
            }
            UserItems.SetItemNum(this.SkillItemId, num);
            this.residueTime = CDTime;
            return true;
        }

        public void useOnBuy(int goodsId)
        {
            // Raising the count first lets the AutoClick re-entry pass OnUse's stock check in this
            // same frame.
            AddNum(1);
            if (SkillPanel.GetOne() != null)
            {
                SkillPanel.GetOne().AutoClick(this.gameObject);
            }
   
        }

    }
}
