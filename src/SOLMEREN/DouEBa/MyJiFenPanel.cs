/// <summary>
/// Code desc:我的积分界面
/// </summary>
using SOLMEREN.Activity;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.DouEBa
{
    /// <summary>
    /// Points panel. Show rebuilds the exchange list from the controller's model and shows the
    /// Money12 balance. The balance label also follows UserMoney12Change events from Start until
    /// OnDestroy. The record and address buttons only send the RECORDS and USERINFO operations;
    /// they open nothing directly.
    /// </summary>
    public class MyJiFenPanel : BasePanel
    {
        public GameObject BtnClose;
        public UILabel LblJiFen;
        public GameObject BtnGetRecord;
        public GameObject BtnAwaySite;
        public GameObject Grid;
        public GameObject prefab;

        /// <summary>
        /// This starting instance is replaced by the controller's model at the start of every
        /// ShowMallList.
        /// </summary>
        DouEBaModel model = new DouEBaModel();

        private List<GameObject> lstCloneGiftItem = new List<GameObject>();
        private List<DuiHuanConfig> lstGiftsData = new List<DuiHuanConfig>();
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnGetRecord).onClick = OnRecordPanel;
            UIEventListener.Get(BtnAwaySite).onClick = OnAwaySitePanel;
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserMoney12Change, ChangeMoney);
        }

        void OnClose(GameObject go)
        {
            this.gameObject.SetActive(false);
        }
        void OnRecordPanel(GameObject go)
        {
            ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.RECORDS);
        }
        void OnAwaySitePanel(GameObject go)
        {
            ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, (int)DouEBaConst.Index.USERINFO);
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            ShowMallList();
            ChangeMoney();
        }

        /// <summary>
        /// The optional parameter lets this method serve both as a direct call and as a
        /// MessageCenter listener.
        /// </summary>
        public void ChangeMoney(object o = null)
        {
            LblJiFen.text = UserInfoModel.Instance.Money12.ToString();
        }

        //展示商品列表
        public void ShowMallList()
        {
            model = DouEBaController.Instance.model;
            //清空之前的item
            foreach (GameObject go in lstCloneGiftItem)
            {
                Destroy(go);
            }

            lstCloneGiftItem.Clear();
            lstGiftsData = model.GetDuiHuanGifts();

            foreach (DuiHuanConfig cfg in lstGiftsData)
            {
                GameObject clone = Instantiate(prefab) as GameObject;
                clone.transform.SetParent(Grid.transform);
                clone.transform.localScale = Vector3.one;
                clone.transform.localEulerAngles = Vector3.zero;
                clone.transform.localPosition = new Vector3(0, 0, 0);
                clone.SetActive(true);
                lstCloneGiftItem.Add(clone);
                // Each AwardItemPanel fills its own labels from the mall config for its goods.
                clone.GetComponent<AwardItemPanel>().SetData(cfg);
            }

            // The template is hidden after cloning, and the grid is told to lay out the new
            // entries on its next update.
            prefab.SetActive(false);
            Grid.GetComponent<UIGrid>().repositionNow = true;
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserMoney12Change, ChangeMoney);
        }
    }

}
