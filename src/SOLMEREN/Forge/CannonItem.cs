/*
 * Drives one row of the cannon list: SetInfo fills the multiple, icon, price and gift count and
 * shows the parts for the row's state. Only a row in the current state becomes clickable. A click
 * hands its Ani child to the open unlock panel and asks for confirmation. On confirm it checks
 * Money2 against the price from SetInfo and either sends the forge request or offers the ZuanShi
 * mall.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN.Forge
{
    public class CannonItem : MonoBehaviour
    {
        public UILabel Normal;
        public GameObject Choose;
        public GameObject Gift;
        public GameObject CannonIcon;
        public GameObject BtnUnlock;
        public GameObject Already; 
        public GameObject Unlock;
        /// <summary>
        /// Price from the last SetInfo, compared with Money2 when the buy is confirmed.
        /// </summary>
        private int paoPrice;      // 炮的价格
        void Start()
        {
            

        }
        /// <summary>
        /// Callback of the not-enough message box: closes the unlock panel, then opens the mall on
        /// the ZuanShi page.
        /// </summary>
        private void notEnoughCallback(GameObject button)
        {
            Singleton<ForgeController>.Instance.CloseUnlockPanel();
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(ShoppingMall.MallType.ZuanShi);
        }
        private void OnBuyButton(GameObject go)
        {
            // The clicked item's Ani child is passed on only when an unlock panel is referenced;
            // ShowFcmMessageBox then gets OnConfirmGetGifts as its callback.
            if (Singleton<ForgeController>.Instance.unlockPanel != null)
            {
                Singleton<ForgeController>.Instance.unlockPanel.Ani = go.transform.Find("Ani").gameObject;
            }
            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(OnConfirmGetGifts);
        }
        private void OnConfirmGetGifts(GameObject go)
        {
			
			// Money2 must be at least the price, so an equal amount passes; the request is
			// SendForge(1, 0), using no essence.
			if (Singleton<UserInfoModel>.Instance.UserInfo.Money2 >= paoPrice) 
			{
				Singleton<ForgeNet>.Instance.SendForge(1,0);
			}
            else
            {
                // Shows error text 10000200 and passes error text 10000201 with notEnoughCallback
                // as the last arguments, which leads to the mall.
                MessageBox.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(10000200), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, null, null, null, null, null, Common.CfgModel.Instance.GetErrMsg(10000201), notEnoughCallback);
            }
        }
        /// <summary>
        /// 设置每一项数据
        /// </summary>
        /// <param name="beishu">炮倍</param>
        /// <param name="price">炮价</param>
        /// <param name="song">赠送数</param>
        /// <param name="state">当前状态</param>
        public void SetInfo(int beishu, int price, int song, int state)
        {
            Normal.text = beishu.ToString();
            // The icon comes from the player's current cannon, not from this row, so every row
            // gets the same sprite.
            CannonIcon.GetComponent<UISprite>().spriteName = "item_" + Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurCannon.ToString();
            ((BtnUnlock.transform.Find("Text").GetComponent<UILabel>())).SetText(price.ToString());
            ((Gift.transform.Find("Num").GetComponent<UILabel>())).SetText(song.ToString());
            // Everything is hidden first so a reused row drops the parts of its previous state
            // before the state below turns its own parts on.
            CannonIcon.SetActive(true);
            Gift.SetActive(false);
            BtnUnlock.SetActive(false);
            Choose.SetActive(false);
            Already.SetActive(false);
            Unlock.SetActive(false);
            
            paoPrice = price;
            // State 0 shows only Already at normal scale; 1 is enlarged and the only state that
            // sets a click handler; 2 shows gift and unlock parts without a handler; any other
            // value leaves them all hidden.
            if (state == 0)//已解锁
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                Already.SetActive(true);
            }
            else if (state == 1)//当前
            {
                gameObject.transform.localScale = new Vector3(1.02f, 1.05f, 1f);
                Choose.SetActive(true);
                Gift.SetActive(true);
                BtnUnlock.SetActive(true);
                Unlock.SetActive(true);
                UIEventListener.Get(gameObject).onClick = OnBuyButton;
            }
            else if (state == 2)//未解锁
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                Gift.SetActive(true);
                Unlock.SetActive(true);
                BtnUnlock.SetActive(true);
            }
            // Ani starts hidden on every SetInfo; OnBuyButton hands it to the unlock panel.
            gameObject.transform.Find("Ani").gameObject.SetActive(false);
        }

    }
}
