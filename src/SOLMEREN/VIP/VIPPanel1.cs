/*
 * Drives the VIP privilege window, which has two modes switched by isBig: a single detailed card
 * for one level with left/right stepping, and a paged grid of all levels built from config. Start
 * fills the top bar from VIPModel's level status and opens the card on the user's own level
 * through SetVipItem. Clicking the card or Close runs ShowSecondPlane, which tweens the card away
 * and builds the grid. Clicking a grid entry runs closeSecondPlane, which refills the card and
 * tweens it back. OnTweenFinished completes each switch by toggling SecondPanel, the card and the
 * scroll view, and isMove blocks a new switch until then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using System.Linq;
using Msg;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN.VIP
{
    /// <summary>
    /// 平台VIP特权界面
    /// </summary>

    public class VIPPanel1 : BasePanel
    {
        /// <summary>
        /// The button close.
        /// </summary>
        public GameObject BtnClose;
        public GameObject BtnLeft;
        public GameObject BtnRight;
        public GameObject BtnCharge;

        public GameObject VipNow;
        public GameObject VipNext;

        public SOLMEREN.Common.View.ProgressBar Progress;
        public UILabel ProgressText;
        public UILabel NormalText;
        public UILabel FullText;


        /// <summary>
        /// The vip item.
        /// </summary>
        public GameObject VipItem;

        public GameObject SecondPanel;

        public SpringPanel ScrollViewSpringPanel;

        /// <summary>
        /// Template for grid entries. Its parent carries the UIGrid, clones are placed beside it,
        /// and it is hidden after cloning.
        /// </summary>
        public GameObject vipItem;

        /// <summary>
        /// True from the start of a mode-switch tween until OnTweenFinished; ShowSecondPlane and
        /// closeSecondPlane do nothing while it is set.
        /// </summary>
        private bool isMove = false;
        /// <summary>
        /// Highest level the card mode can step to with the right button; setBtn hides that button
        /// once vip reaches it.
        /// </summary>
        private int max = 10;
        /// <summary>
        /// vip项隐藏显示
        /// </summary>
        private bool isBig = true;


        /// <summary>
        /// Grid entries cloned from vipItem by SetAllVipItem. They are destroyed and recreated each
        /// time the grid opens, and their count sets the page count as ceil(count / 3).
        /// </summary>
        private List<GameObject> VipItems=new List<GameObject>();

        /// <summary>
        /// One-based grid page; each page holds three entries and is VipWidth * 3 = 1140 units
        /// wide.
        /// </summary>
        private int current=1;

        private float VipWidth = 380f;

        private float VipWidthBig = 1400f;

        /// <summary>
        /// Level currently shown on the card. SetVipItem leaves it at 1 or more, and OnLeft,
        /// OnRight and setBtn read it.
        /// </summary>
        private int vip = 1;

        public void Start()
        {
			// On non-PC clients the arrow buttons are hidden here; later setBtn calls set their
			// visibility again by their own checks.
			if (!ViewUtil.IsPCClient ()) 
			{
				BtnLeft.SetActive (false);
				BtnRight.SetActive (false);
			}
            //事件绑定
            UIEventListener.Get(this.BtnClose).onClick = OnClose;
            UIEventListener.Get(this.BtnCharge).onClick = GoToCharge;
            UIEventListener.Get(this.BtnLeft).onClick = OnLeft;
            UIEventListener.Get(this.BtnRight).onClick = OnRight;
            // The grid starts hidden because the window opens in card mode.
            ScrollViewSpringPanel.gameObject.SetActive(false);
            //显示全部的
            SetVIPInfo();
        }

        private void OnClose(GameObject go)
        {
            // In card mode Close first switches to the grid; only a Close pressed from the grid
            // closes the window.
            if (isBig)
            {
                ShowSecondPlane(null);
            }
            else
            {
                UIManager.GetInstance.CloseWin(this);
            }
        }

        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }


        private void SetVIPInfo() {

            // The status gives the current and next level plus charged, needed and remaining
            // money; equal current and next levels mark the top level.
            VIPModel.VipLevelStatus status = VIPModel.Instance.GetVipLevelStatus();
            if (status.CurrentLevel == status.NextLevel)//最高等级
            {
                this.FullText.gameObject.SetActive(true);
                this.NormalText.gameObject.SetActive(false);
                VipNext.GetComponent<UISprite>().spriteName = "vipMax";
                this.Progress.SetProgress(100);
                this.ProgressText.gameObject.SetActive(false);
            }
            else {
                this.FullText.gameObject.SetActive(false);
                this.NormalText.gameObject.SetActive(true);
                this.NormalText.transform.Find("Money").GetComponent<UILabel>().text = status.RemainMoney.ToString();
                this.NormalText.transform.Find("Viplevel").GetComponent<UILabel>().text=YLanguage.Translate("贵族")+ status.NextLevel;
                VipNext.GetComponent<UISprite>().spriteName = "vip" + status.NextLevel;
                // Multiplying by 1f makes the division floating point, e.g. 300 charged of 1000
                // needed gives 0.3.
                this.Progress.SetProgress(status.ChargedMoney * 1f / status.NeedMoney);
                this.ProgressText.gameObject.SetActive(true);
            }

            // The charged/needed text is written in both branches, though at top level the label
            // holding it is hidden.
            TextAddFunc.SetText(this.ProgressText,  status.ChargedMoney + "/" + status.NeedMoney);
            VipNow.GetComponent<UISprite>().spriteName = "vip" + status.CurrentLevel;

            // The card opens on the user's own VIP level.
            SetVipItem(UserInfoModel.Instance.UserInfo.Vip);
        }

        #region VIP特权展示面板，选择项目展示

        /// <summary>
        /// 前往平台币充值页面
        /// </summary>
        /// <param name="button"></param>
        private void GoToCharge(GameObject button)
        {

            // Closes this window before opening the mall on the YuanBao tab.
            UIManager.GetInstance.CloseWin(this);
            ShoppingMallController.Instance.ShowNormalMallPanel(MallType.YuanBao);
        }

        /// <summary>
        /// 设置VIP视图
        /// </summary>
        /// <param name="vipLevel"></param>
        private void SetVipItem(int vipLevel)
        {
            // VIP等级规则的开发调整，加入0级VIP，前端需要兼容。
            vip = vipLevel;
            // A level below 1 is shown as level 1. For example, vipLevel 0 leaves vip at 0 here,
            // looks up level 1, and ends with vip = 1 below.
            if (vip < 1) {
                vipLevel = 1;
            }

            Cfg_Vip vipData = CfgModel.Instance.GetCfgVip(vipLevel);
            // The first present is shown as the card's cannon, so each level's VipPresents must
            // list at least one item.
            List<CommonItemNum> presents = ArrayUtil.GetItemList(vipData.VipPresents);

            //VIP等级
            VipItem.transform.Find("VIPLevel").GetComponent<UILabel>().text = YLanguage.Translate("贵族") + vipData.VipLevel + YLanguage.Translate("特权");
            //炮台名称
			VipItem.transform.Find("Name").GetComponent<UILabel>().text = CfgModel.Instance.GetCfgItem(presents[0].itemId).ItemName;
            //炮台图片
            VipItem.transform.Find("CannonIcon").GetComponent<UISprite>().spriteName = "item_" + presents[0].itemId;

            // Levels above 4 show "?????" instead of a price; lower levels show NeedRMB divided by
            // 100, e.g. 3000 becomes "30".
            if (vipLevel > 4)
            {
                SecondPanel.GetComponent<VIPItemPanel>().SetVipInfoItem(vipData, "?????");
            }
            else
            {
                SecondPanel.GetComponent<VIPItemPanel>().SetVipInfoItem(vipData, (vipData.NeedRMB / 100).ToString());
            }
            SecondPanel.GetComponent<VIPItemPanel>().SetVipGoodsItem(vipData);
            // Assigning onClick replaces the previous handler, so repeated calls don't stack
            // clicks.
            UIEventListener.Get(VipItem).onClick = ShowSecondPlane;
            // Stores the clamped level so stepping and setBtn never see a value below 1.
            this.vip=vipLevel;

            setBtn();
        }
        private void ShowSecondPlane(GameObject go)
        {
            // Switches to grid mode. isBig flips now, but SecondPanel and the card are hidden only
            // when the tween finishes.
            if (!isMove)
            {
                isBig = false;
                isMove = true;
                TweenPosition Tpos = VipItem.GetComponent<TweenPosition>();
                Tpos.from = new Vector3(VipItem.transform.localPosition.x, VipItem.transform.localPosition.y);
                // The card slides from its current x to -25, and SetAllVipItem builds the grid
                // while it moves.
                Tpos.to = new Vector3(-25, VipItem.transform.localPosition.y);
                Tpos.ResetToBeginning();
                Tpos.PlayForward();
                SetAllVipItem();
                // closeSecondPlane adds the same callback to the same tween, so both paths end in
                // OnTweenFinished, which branches on isBig.
                EventDelegate.Add(Tpos.onFinished,OnTweenFinished);
            }
        }
        private void OnTweenFinished()
        {
            isMove = false;
            // isBig already holds the target mode, set when the tween began.
            if (isBig)
            {
                SecondPanel.SetActive(true);
            }
            else
            {
                SecondPanel.SetActive(false);
                VipItem.SetActive(false);
                ScrollViewSpringPanel.gameObject.SetActive(true);
            }
        }
        public void closeSecondPlane(GameObject go)
        {
            // Runs when a grid entry is clicked; go is that entry.
            if (!isMove)
            {
                isBig = true;
                isMove = true;
                ScrollViewSpringPanel.gameObject.SetActive(false);
                // Reads back the level that SetAllVipItem stored on the entry.
                int vipLevel = (int)GameObjectData.Get(go).GetValue();
                vip = vipLevel;
                SetVipItem(vipLevel);
                // The card snaps to x = 0 before the tween, then slides to -500; SecondPanel
                // appears when the tween ends.
                VipItem.transform.localPosition = new Vector3(0, VipItem.transform.localPosition.y);
                VipItem.SetActive(true);
				TweenPosition Tpos2 = VipItem.GetComponent<TweenPosition>();
                Tpos2.from = new Vector3(0, VipItem.transform.localPosition.y);
                Tpos2.to = new Vector3(-500, VipItem.transform.localPosition.y);
                Tpos2.ResetToBeginning();
                Tpos2.PlayForward();
                EventDelegate.Add(Tpos2.onFinished, OnTweenFinished);
            }
        }
        private void SetAllVipItem()
        {
            Dictionary<int, Cfg_Vip> cfgVip = CfgModel.Instance.GetCfgVip();
            // Previous clones are removed first, so reopening the grid doesn't duplicate entries.
            for (int i = 0; i < VipItems.Count; i++)
            {
                Destroy(VipItems[i]);
            }
            VipItems.Clear();
            foreach (var item in cfgVip)
            {
                // Level 0 gets no grid entry, matching the card's clamp to level 1.
                if (item.Value.VipLevel == 0) {
                    continue;
                }
                GameObject myObj = GameObject.Instantiate<GameObject>(vipItem);
                // Clones share the template's parent so its UIGrid lays them out; their transform
                // is reset after reparenting.
                myObj.transform.parent = vipItem.transform.parent;
                myObj.transform.localEulerAngles = Vector3.zero;
                myObj.transform.localScale = Vector3.one;
                myObj.transform.localPosition = new Vector3(0, 0, 0);

                List<CommonItemNum> presents = ArrayUtil.GetItemList(item.Value.VipPresents);
                //VIP等级
                myObj.transform.Find("VIPLevel").GetComponent<UILabel>().text = YLanguage.Translate("贵族") + item.Value.VipLevel + YLanguage.Translate("特权");
                //炮台名称
				myObj.transform.Find("Name").GetComponent<UILabel>().text = CfgModel.Instance.GetCfgItem(presents[0].itemId).ItemName;
                //炮台图片
                myObj.transform.Find("CannonIcon").GetComponent<UISprite>().spriteName = "item_" + presents[0].itemId;
                // The child "Sprite" is hidden on the level-1 entry only.
                if (item.Value.VipLevel==1)
                {
                    myObj.transform.Find("Sprite").gameObject.SetActive(false);
                }
                else
                {
                    myObj.transform.Find("Sprite").gameObject.SetActive(true);
                }
                UIEventListener.Get(myObj).onClick = closeSecondPlane;
                //传vip值过去
                GameObjectData.Get(myObj).SetValue(item.Value.VipLevel);
                myObj.SetActive(true);
                VipItems.Add(myObj);

            }
            vipItem.SetActive(false);
            // The template is hidden and the grid asked to reposition, so only the clones are laid
            // out.
            vipItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            this.setBtn();
        }
        

        private void OnLeft(GameObject button)
        {
            if (isBig)
            {
                // Card mode steps one level down, stopping at 1.
                if (vip > 1)
                {
                    SetVipItem(vip - 1);
                }
            }
            else
            {
                // Grid mode derives the page from the spring panel's x. Pages sit at x = 0, -1140,
                // -2280 and so on. Shifting by half a page (570) and truncating the division by
                // 1140 maps each position to its page: x = -1140 gives -1710 / 1140 = -1.5,
                // truncated to -1, so current = 2, then stepped back to 1.
                float x = ScrollViewSpringPanel.transform.localPosition.x - VipWidth * 1.5f;
                int count = (int)(x / (VipWidth * 3));
                current = Math.Abs(count) + 1;
                if (current > 1)
                {
                    current--;
                }
                setcurrent();
            }
            this.setBtn();
        }

        private void OnRight(GameObject button)
        {
            if (isBig)
            {
                // Card mode steps one level up, stopping at max.
                if (vip < max)
                {
                    SetVipItem(vip + 1);
                }
            }
            else
            {
                float x = ScrollViewSpringPanel.transform.localPosition.x - VipWidth * 1.5f;
                int count = (int)(x / (VipWidth * 3));
                current = Math.Abs(count) + 1;
                // The last page is ceil(count / 3). For example, 10 entries give 4 pages, and from
                // page 4 current stays at 4.
                if (current < Math.Ceiling(VipItems.Count / 3f))
                {
                    current++;
                }
                else
                {
                    current = (int)Math.Ceiling(VipItems.Count / 3f);
                }
                setcurrent();
            }
            setBtn();
        }
        private void setcurrent()
        {
            // Page n targets x = -1140 * (n - 1); enabling the SpringPanel starts its move toward
            // that target.
            ScrollViewSpringPanel.target = new Vector3(-VipWidth * 3 * (current-1), ScrollViewSpringPanel.transform.localPosition.y);
            ScrollViewSpringPanel.enabled = true;
            if (current == 1)
            {
                ScrollViewSpringPanel.target = new Vector3(0, ScrollViewSpringPanel.transform.localPosition.y);
                ScrollViewSpringPanel.enabled = true;
            }
        }
        private void  setBtn(){
            // Both buttons are shown first, then at most one is hidden, since the checks use else
            // if.
            this.BtnLeft.SetActive(true);
           this.BtnRight.SetActive(true);
            if (isBig)
            {
                if (vip >= max)
                {
                    this.BtnRight.SetActive(false);
                }
                else if (vip <= 1)
                {
                    this.BtnLeft.SetActive(false);
                }
            }
            else
            {
                // In grid mode the right button hides on the last page and the left on page 1.
                // With all entries on one page, page 1 is also the last, so the right button is
                // hidden and the left stays.
                if (current >= Math.Ceiling(VipItems.Count / 3f))
                {
                    this.BtnRight.SetActive(false);
                }
                else if (current <= 1)
                {
                    this.BtnLeft.SetActive(false);
                }
            }
        }
        #endregion
    }
}
