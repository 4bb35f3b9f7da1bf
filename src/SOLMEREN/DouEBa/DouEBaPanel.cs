/// <summary>
/// Code desc:敲砸砸界面
/// </summary>
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GalveDor;
namespace SOLMEREN.DouEBa
{
    /// <summary>
    /// Main hammer screen. Start hides the sub-panels and wires the buttons. Show sets the icons,
    /// counts and reward previews, then subscribes to BackBagInfo so the counts refresh; OnDestroy
    /// unsubscribes. Hits are only sent to the server here, and AttackEBa plays the result once it
    /// is passed back.
    /// </summary>
    public class DouEBaPanel : BasePanel
    {
        public MyJiFenPanel jifenPanel;
        public QuanTaoTaskPanel quanTaoTaskPanel;
        public CountLacking quanTaoLackingPanel;
        public GetRecordPanel getRecordPanel;
        public AwaySitePanel awaySitePanel;

        public GameObject EBa;
        public GameObject TiShiPanel;
        public GameObject TisiGoBuYu;
        public GameObject TiSiBg;
        public GameObject BtnClose;
        public GameObject BtnGet;
        public UITexture BtnJiFen;
        public GameObject BtnExchange;
        public GameObject BtnRedQuanTao;
        public GameObject BtnYellowQuanTao;

        public Spine.Unity.SkeletonAnimation QuantaoAni;

        public UILabel RedQuanTaoCount;
        public UILabel YellowQuanTaoCount;

        public GameObject MoveItemPrefab;
        public HUDText LalJiFen;
        public UILabel ActivityTime;
        public GameObject items;

        /// <summary>
        /// Items from the last hit result; MoveItem animates only the first entry.
        /// </summary>
        private List<CommonItemNum> lstItemMove = new List<CommonItemNum>();
        /// <summary>
        /// Points amount from the last hit, kept for the delayed "+N" popup.
        /// </summary>
        private long jifen;
        public void Start()
        {
            TiShiPanel.SetActive(false);
            quanTaoTaskPanel.gameObject.SetActive(false);
            jifenPanel.gameObject.SetActive(false);
            quanTaoLackingPanel.gameObject.SetActive(false);
            getRecordPanel.gameObject.SetActive(false);
            MoveItemPrefab.SetActive(false);

            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnGet).onClick = OpenQuanTaoPanel;
            UIEventListener.Get(BtnJiFen.gameObject).onClick = OpenMyJiFenPanel;
            UIEventListener.Get(BtnExchange).onClick = OpenMyJiFenPanel;
            UIEventListener.Get(BtnYellowQuanTao).onClick = YellowQuanTaoClick;
            UIEventListener.Get(BtnRedQuanTao).onClick = RedQuanTaoClick;
            // Starts the hammer on its idle animation.
            QuantaoAni.AnimationName = "Gongji_stop";

            UIEventListener.Get(TisiGoBuYu).onClick = GoBuyuClick;
            UIEventListener.Get(TiSiBg).onClick = CloseGoBuyuPanel;
        }

        public void Show()
        {
            // Loads the picture at smallPicUrl into the BtnJiFen texture in a coroutine. Refresh
            // hides the button's WaitingText child.
            StartCoroutine(FileUtil.LoadImage(DouEBaController.Instance.model.smallPicUrl, BtnJiFen));
            EBa.SetActive(true);
            // Puts EBa at a fixed local position and scale, turned 180 degrees about Y.
            EBa.transform.localPosition = new Vector3(350, 70, 1000);
            EBa.transform.localScale = new Vector3(650, 650, 650);
            EBa.transform.localEulerAngles = new Vector3(0, 180, 0);
            ActivityTime.SetText(YLanguage.Translate("活动时间") + ":" + DouEBaController.Instance.model.GetTimeString());

            UISprite RedQuanTaoSprite = BtnRedQuanTao.transform.Find("Icon").GetComponent<UISprite>();
            Cfg_Item cfg = CfgModel.Instance.GetCfgItem(DouEBaController.Instance.model.quanTouItemID);
            RedQuanTaoSprite.spriteName = cfg.PicID.ToString();
            UISprite YellowQuanTaoSprite = BtnYellowQuanTao.transform.Find("Icon").GetComponent<UISprite>();
            Cfg_Item cfg1 = CfgModel.Instance.GetCfgItem(DouEBaController.Instance.model.daoDanItemID);
            YellowQuanTaoSprite.spriteName = cfg1.PicID.ToString();

            SetItemNum();
            // Reward i goes to the child named "Icon" + (i + 1). For example, index 0 fills Icon1
            // and index 2 fills Icon3.
            int[] lstids = DouEBaController.Instance.model.lstQuanTouReward;
            for (int i = 0; i < lstids.Length; i++)
            {
                Cfg_Item cfgitem = CfgModel.Instance.GetCfgItem(lstids[i]);
                items.transform.Find("Icon" + (i + 1)).GetComponent<UISprite>().spriteName = cfgitem.PicID.ToString();
            }
            RefreshRedDot();
            // Keeps both counts in step with bag updates. The listener is removed in OnDestroy.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BackBagInfo, SetItemNum);
        }
        /// <summary>
        /// The optional object parameter lets this method serve both as a direct call and as a
        /// MessageCenter listener.
        /// </summary>
        public void SetItemNum(object o = null)
        {
            RedQuanTaoCount.SetText("X" + UserItemsModel.Instance.GetCountById(DouEBaController.Instance.model.quanTouItemID));
            YellowQuanTaoCount.SetText("X" + UserItemsModel.Instance.GetCountById(DouEBaController.Instance.model.daoDanItemID));
        }

        void OnClose(GameObject go)
        {
            DouEBaController.Instance.CancleDouEBaPanel();
            UIManager.GetInstance.CloseWin(this, false);
            LobbyController.Instance.SetActive(true);
        }

        void OpenQuanTaoPanel(GameObject go)
        {
            quanTaoTaskPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Both the points texture and the exchange button only send COUNTINFO; nothing here opens
        /// the points panel.
        /// </summary>
        void OpenMyJiFenPanel(GameObject go)
        {
            ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.COUNTINFO);
        }

        /// <summary>
        /// Public because CountLacking calls it too. With a count of zero or less, the tip panel
        /// (offering GoBuyu) opens and nothing is sent.
        /// </summary>
        public void YellowQuanTaoClick(GameObject go)
        {
            if (UserItemsModel.Instance.GetCountById(DouEBaController.Instance.model.daoDanItemID) <= 0)
            {
                TiShiPanel.SetActive(true);
                return;
            }
            ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.BOMBTIMURA);
        }

        void RedQuanTaoClick(GameObject go)
        {
            if (UserItemsModel.Instance.GetCountById(DouEBaController.Instance.model.quanTouItemID) <= 0)
            {
                // With no quanTouItemID items left, the lacking prompt opens in place of sending
                // HIT.
                quanTaoLackingPanel.gameObject.SetActive(true);
                return;
            }
            ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.HIT);
        }

        public void AttackEBa(List<CommonItemNum> lstItem, int  type = (int)DouEBaConst.HiteItem.XIAO_CHUI)
        {
            lstItemMove = lstItem;
            StartCoroutine(AttactEBa(type));
        }

        /// <summary>
        /// WANG_DA_CHUI plays "Baoji" and every other type plays "Gongji". After 0.3 s EBa plays
        /// "shouji", the item flight starts and the hammer switches to the matching "_stop" clip.
        /// After another 0.5 s EBa returns to "normal", 0.8 s in all.
        /// </summary>
        IEnumerator AttactEBa( int type = (int)DouEBaConst.HiteItem.XIAO_CHUI)
        {
            string animalName = "Gongji";
            if (type == (int)DouEBaConst.HiteItem.WANG_DA_CHUI)
            {
                animalName = "Baoji";
            }
            QuantaoAni.AnimationName = animalName;
            yield return new WaitForSeconds(.3f);
            EBaAni();
            StartCoroutine(MoveItem());
            QuantaoAni.AnimationName = animalName+"_stop";
            yield return new WaitForSeconds(.5f);
            EBa.GetComponent<Animation>().Play("normal");
        }

        IEnumerator MoveItem()
        {
            if (lstItemMove.Count > 0)
            {
                // A points reward raises Money12 locally right away and schedules the "+N" popup.
                if (lstItemMove[0].itemId == Const.Item.JIFEN)
                {//如果是积分,就更改积分，显示积分变化
                    UserInfoModel.Instance.Money12 += lstItemMove[0].itemNum;
                    jifen = lstItemMove[0].itemNum;
                    StartCoroutine(ControlSpriteActive());
                }
                // Copies the hidden template under the same parent with its transform reset, then
                // enables its Animator to run the flight. The copy is destroyed 0.8 s after the
                // 0.1 s wait, so it lives about 0.9 s.
                GameObject clone = Instantiate(MoveItemPrefab) as GameObject;
                UISprite sp = clone.GetComponent<UISprite>();
                CommonItemNum itemNum = lstItemMove[0];
                Cfg_Item item = CfgModel.Instance.GetCfgItem(itemNum.itemId);
                sp.spriteName = item.PicID.ToString();
                clone.SetActive(true);
                clone.transform.SetParent(MoveItemPrefab.transform.parent);
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = new Vector3(0, 0, 0);
                clone.transform.GetComponent<Animator>().enabled = true;
                yield return new WaitForSeconds(.1f);
                Destroy(clone, 0.8f);
            }
        }

        IEnumerator ControlSpriteActive()
        {
            // Waits 0.8 s, then shows "+N" for 0.5 s on the HUD text. For example, jifen 50 shows
            // "+50".
            yield return new WaitForSeconds(.8f);
            LalJiFen.Add("+" + jifen, ColorUtil.GetColorByString("FFFFFFFF"), .5f);
        }

        void EBaAni()
        {
            EBa.GetComponent<Animation>().Play("shouji");
        }


        public void Refresh()
        {
            BtnJiFen.transform.Find("WaitingText").gameObject.SetActive(false);
        }

        public void RefreshRedDot()
        {
            // The BtnGet red dot follows DouEBaController.CanGetQuanTao.
            bool b = DouEBaController.Instance.CanGetQuanTao();

            BtnGet.transform.Find("RedDot").gameObject.SetActive(b);
        }

        void GoBuyuClick(GameObject obj)
        {
            // Closes this panel first; OnClose ignores its argument, so null is fine. Random.Range
            // with ints excludes the upper bound, so the loading panel receives a value from 20 to
            // 39.
            OnClose(null);
            SOLMEREN.Common.View.LoadingPanel.Show(Random.Range(20, 40), 5.0f, string.Empty, SOLMEREN.Common.View.LoadingSkin.Normal);
            SOLMEREN.GameBuyu.FastStart.StartGame();
            HallController.needShowPanel = ShowPanel.None; 
        }

        private void CloseGoBuyuPanel(GameObject obj)
        {
            TiShiPanel.SetActive(false);
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.BackBagInfo, SetItemNum);
        }
    }
}
