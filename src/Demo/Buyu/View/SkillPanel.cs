/*
 * Wires this panel's skill buttons to their use requests. Start stores the component in a static
 * field for GetOne, gives the bomb button its item ids and price, and attaches a click handler to
 * each assigned button. Every handler runs the same gate: the newbie guide check, then the
 * button's SkillWidget.OnUse, and only after OnUse accepts does it make a RequestSender call.
 * OnUse enforces cooldown and stock or opens a fast buy. The two KuangBao handlers add a VIP level
 * check and push their cooldown onto related buttons. AutoClick lets SkillWidget re-run a handler
 * right after a purchase.
 */
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.View;
using UnityEngine;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Button fields are assigned in the inspector; any left null gets no click handler and is
    /// skipped when cooldowns are shared.
    /// </summary>
    public class SkillPanel : MonoBehaviour
    {
        public GameObject SkillZhaoHuan;
        public GameObject SkillZhaDan;
        public GameObject SkillSuoDing;
        public GameObject SkillBingDong;
        public GameObject SkillKuangBao;
        public GameObject SkillKuangBao2;

        /// <summary>
        /// The five DanTou buttons each send a numbered DanTou use request; they have no VIP check
        /// and AutoClick has no branch for them.
        /// </summary>
        public GameObject SkillDanTou0;
        public GameObject SkillDanTou1;
        public GameObject SkillDanTou2;
        public GameObject SkillDanTou3;
        public GameObject SkillDanTou4;


        /// <summary>
        /// Set in Start and read through GetOne, so it stays null until a panel has started.
        /// </summary>
        static private SkillPanel instance = null;
        void Start()
        {
            instance = this.gameObject.GetComponent<SkillPanel>();
            // The bomb widget gets its ids here. SkillWidget reads 95 as the item whose count it
            // shows and 98 as the mall goods used for its price and for fast buying.
            int SKILL_BOMB_ID = 95;
            int BOMB_ITEM_ID = 98;
            if (SkillZhaDan != null) {
                SkillZhaDan.GetComponent<SkillWidget>().SkillItemId = SKILL_BOMB_ID;
                SkillZhaDan.GetComponent<SkillWidget>().GoodsId = BOMB_ITEM_ID;
                // The widget shows this price in place of the count when the count is zero.
                SkillZhaDan.GetComponent<SkillWidget>().price = MallGoods.getMallGoodsById(BOMB_ITEM_ID).costNum;
            }
            
            // NGUI passes the clicked GameObject to the handler as its argument.
            if (SkillZhaoHuan != null)
            {
                UIEventListener.Get(SkillZhaoHuan).onClick = this.OnZhaoHuan;
            }
            if (SkillZhaDan != null)
            {
                UIEventListener.Get(SkillZhaDan).onClick = this.OnZhaDan;
            }
            if (SkillSuoDing != null)
            {
                UIEventListener.Get(SkillSuoDing).onClick = this.OnSuoDing;
            }
            if (SkillBingDong != null)
            {
                UIEventListener.Get(SkillBingDong).onClick = this.OnBingDong;
            }
            if (SkillKuangBao != null)
            {
                UIEventListener.Get(SkillKuangBao).onClick = this.OnKuangBao;
            }
            if (SkillKuangBao2 != null)
            {
                UIEventListener.Get(SkillKuangBao2).onClick = this.OnKuangBao2;
            }
            if (SkillDanTou0 != null)
            {
                UIEventListener.Get(SkillDanTou0).onClick = this.OnDanTou0;
            }
            if (SkillDanTou1 != null)
            {
                UIEventListener.Get(SkillDanTou1).onClick = this.OnDanTou1;
            }
            if (SkillDanTou2 != null)
            {
                UIEventListener.Get(SkillDanTou2).onClick = this.OnDanTou2;
            }
            if (SkillDanTou3 != null)
            {
                UIEventListener.Get(SkillDanTou3).onClick = this.OnDanTou3;
            }
            if (SkillDanTou4 != null)
            {
                UIEventListener.Get(SkillDanTou4).onClick = this.OnDanTou4;
            }
        }

        /// <summary>
        /// Used by SkillWidget.useOnBuy; returns null before any panel has run Start.
        /// </summary>
        public static SkillPanel GetOne()
        {
            return instance;
        }


        /// <summary>
        /// Re-runs the handler for the given button so a skill bought through the fast-buy window
        /// is used at once. Buttons are matched by reference against the six main fields; a DanTou
        /// button passed here does nothing.
        /// </summary>
        public void AutoClick(GameObject button) {
            if (button == SkillZhaoHuan) {
                OnZhaoHuan(SkillZhaoHuan);
            }
            if (button == SkillZhaDan) {
                OnZhaDan(SkillZhaDan);
            }
            if (button == SkillSuoDing) {
                OnSuoDing(SkillSuoDing);
            }
            if (button == SkillBingDong) {
                OnBingDong(SkillBingDong);
            }
            if (button == SkillKuangBao) {
                OnKuangBao(SkillKuangBao);
            }
            if (button == SkillKuangBao2) {
                OnKuangBao2(SkillKuangBao2);
            }

        }

        /// <summary>
        /// Shared handler shape: return while the newbie guide claims the click, and fall back to
        /// the field when called with null. The request is sent only if OnUse accepted the use, and
        /// by then OnUse has already started the cooldown.
        /// </summary>
        public void OnZhaoHuan(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillZhaoHuan;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_CALLFISH_ITEM_REQUEST();
        }

        public void OnZhaDan(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillZhaDan;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_BOMB_ITEM_REQUEST();
        }

        public void OnSuoDing(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillSuoDing;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            // Lock request with item id 96; the KuangBao handlers send the same request kind with
            // 103 and 104.
            RequestSender.Send_USE_LOCK_ITEM_REQUEST(96);
        }

        public void OnBingDong(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillBingDong;
            }
            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_FREEZE_ITEM_REQUEST();
        }

        /// <summary>
        /// The VIP check runs before OnUse, so a player below item 103's UseLimitVip gets the toast
        /// without starting the cooldown or opening a fast buy.
        /// </summary>
        public void OnKuangBao(GameObject button)
        {

            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillKuangBao;
            }
            if (UserInfo.Role.viplv < Items.getItemById(103).UseLimitVip)
            {
                MessageToast.Show("需要贵族" + Items.getItemById(103).UseLimitVip +"才能使用", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            // After a successful use, SuoDing is put on KuangBao's cooldown, read from the
            // SkillKuangBao field rather than the argument. If that length exceeds SuoDing's own
            // CDTime, SetResidueTime widens its fill span. For example, 30 against 10 drains the
            // fill from full over 30 seconds.
            if (SkillSuoDing != null) {
                SkillSuoDing.GetComponent<SkillWidget>().SetResidueTime(SkillKuangBao.GetComponent<SkillWidget>().CDTime);
            }

            RequestSender.Send_USE_LOCK_ITEM_REQUEST(103);
        }

        public void OnKuangBao2(GameObject button)
        {

            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillKuangBao2;
            }
            if (UserInfo.Role.viplv < Items.getItemById(104).UseLimitVip)
            {
                MessageToast.Show("需要贵族" + Items.getItemById(104).UseLimitVip + "才能使用", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            // KuangBao2 blocks both SuoDing and KuangBao for its own CDTime.
            if (SkillSuoDing != null)
            {
                SkillSuoDing.GetComponent<SkillWidget>().SetResidueTime(SkillKuangBao2.GetComponent<SkillWidget>().CDTime);
            }

            if (SkillKuangBao != null)
            {
                SkillKuangBao.GetComponent<SkillWidget>().SetResidueTime(SkillKuangBao2.GetComponent<SkillWidget>().CDTime);
            }

            RequestSender.Send_USE_LOCK_ITEM_REQUEST(104);
        }


        /// <summary>
        /// Each DanTou handler passes a fixed number to the request.
        /// </summary>
        public void OnDanTou0(GameObject button)
        {

            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillDanTou0;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }
            
            RequestSender.Send_USE_DANTOU_ITEM_REQUEST(1);
        }

        public void OnDanTou1(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillDanTou1;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_DANTOU_ITEM_REQUEST(1);
        }

        public void OnDanTou2(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillDanTou2;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_DANTOU_ITEM_REQUEST(2);
        }

        public void OnDanTou3(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillDanTou3;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_DANTOU_ITEM_REQUEST(3);
        }

        public void OnDanTou4(GameObject button)
        {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            if (button == null)
            {
                button = SkillDanTou4;
            }

            if (!button.GetComponent<SkillWidget>().OnUse())
            {
                return;
            }

            RequestSender.Send_USE_DANTOU_ITEM_REQUEST(4);
        }

    }
}
