/*
 * Parses one activity's config and user data, and routes server operation replies to the
 * DouEBaController UI. SetData reads item ids, a '|'-separated reward list, task thresholds and
 * exchange stock entries from the detail config, starts loading the small picture and then
 * requests user money. SetUserData stores task progress, checks the red dot and refreshes the
 * controller. UserOperationCallBack branches on Tag and then on OperationType, re-requesting user
 * info on success and updating the exchange, record or site data before showing the matching
 * panel. The getters return the internal collections themselves, and CanShow always returns false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.DouEBa;
using UnityEngine.Networking;

namespace SOLMEREN.Activity
{
    public class DouEBaModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.DouEBa;

        public int quanTouItemID;
        public int daoDanItemID;
        /// <summary>
        /// Stays empty until SetData finds a non-empty QuanTouReward string.
        /// </summary>
        public int[] lstQuanTouReward = new int[0] { };
        public int taskFreeReqGold;
        public int taskFreeReward;
        public int taskChargeReward;
        public long taskFreeFishGold;
        public int taskFreeAlreadyGet;
        public int taskChargeNum;
        public int taskChargeAlreadyGet;
        public string picUrl;
        public string smallPicUrl;

        /// <summary>
        /// Rebuilt from the config by SetData and again by operation type 5 replies;
        /// GetDuiHuanGifts returns this same instance, so callers see later changes.
        /// </summary>
        List<DuiHuanConfig> lstDuiHuanConfig = new List<DuiHuanConfig>();
        /// <summary>
        /// Each entry holds the first two '|'-separated fields of one record from an operation type
        /// 6 reply.
        /// </summary>
        List<string[]> lstRecords = new List<string[]>();
        /// <summary>
        /// Raw '|'-split pieces of RewardList from an operation type 7 reply.
        /// </summary>
        string[] arrSites = new string[0] { };


        public DouEBaModel() { }

        public static DouEBaModel GetOne(int id)
        {
            return (DouEBaModel)ActivityBaseModel.Instance.activityModelMap[id];
        }
        public override int GetIdByType(int type)
        {
            return base.GetIdByType(type);
        }
        //解析配置
        public override void SetData()
        {
            detailConfig = GetDetailConfig();
			Debug.LogError ("detailConfig:" + detailConfig);
            JsonData jd = JsonMapper.ToObject(detailConfig);
            // Called first, so the image listener is registered and the download is started even
            // if a later field fails to parse.
            SetBaiJinXunBaoData(jd);

            quanTouItemID = int.Parse(jd["QuanTouItemID"].ToString());
            daoDanItemID = int.Parse(jd["DaoDanItemID"].ToString());
            quanTouItemID = int.Parse(jd["QuanTouItemID"].ToString());
            string qtr = jd["QuanTouReward"].ToString();
            // When the string is empty, the array from any earlier SetData call is kept unchanged.
            if (!String.IsNullOrEmpty(qtr))
            {
                List<int> lst = new List<int>();
                // "3|5|" gives [3, 5], because empty pieces such as the one left after a trailing
                // '|' are skipped.
                string[] ss = qtr.Split('|');
                foreach (string s in ss)
                {
                    if (!String.IsNullOrEmpty(s))
                    {
                        lst.Add(int.Parse(s));
                    }
                }
                lstQuanTouReward = lst.ToArray();
            }
            taskFreeReqGold = int.Parse(jd["TaskFreeReqGold"].ToString());
            taskFreeReward = int.Parse(jd["TaskFreeReward"].ToString());
            taskChargeReward = int.Parse(jd["TaskChargeReward"].ToString());

            // The list is cleared before refilling so that a second SetData does not duplicate the
            // exchange entries.
            lstDuiHuanConfig.Clear();
            JsonData dhc = jd["DuiHuanConfig"];
            foreach (JsonData d in dhc)
            {
                int gid = int.Parse(d["GoodsID"].ToString());
                int sn = int.Parse(d["StockNum"].ToString());
                DuiHuanConfig c = new DuiHuanConfig { GoodsID = gid, StockNum = sn };
                lstDuiHuanConfig.Add(c);
            }
            // ************  网 络 请 求  ************
            UserInfoNet.Instance.GetUserMoneyReq(12);
        }

        public void SetUserData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            taskFreeFishGold = long.Parse(jd["TaskFreeFishGold"].ToString());
            taskFreeAlreadyGet = int.Parse(jd["TaskFreeAlreadyGet"].ToString());
            taskChargeNum = int.Parse(jd["TaskChargeNum"].ToString());
            taskChargeAlreadyGet = int.Parse(jd["TaskChargeAlreadyGet"].ToString());

            // The red dot is checked before the controller refreshes, so the refresh sees the
            // updated canShowRedDot.
            CheckRedDot();

            DouEBaController.Instance.Refresh();
        }

        public void UserOperationCallBack(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            // MsgID and MsgParam are read before the Tag check because both the success path (type
            // 8) and the error path use MsgID.
            int errid = int.Parse(jd["MsgID"].ToString());
            string msgparam = jd["MsgParam"].ToString();
            int tag = int.Parse(jd["Tag"].ToString());
            // Only Tag 1 takes the operation path; any other tag shows the error text for MsgID.
            if (tag == 1)
            {
                // User info is re-requested for every successful reply, including types that the
                // switch does not handle.
                ActivityNet.Instance.Send_Activity_UserInfo(id);
                int type = int.Parse(jd["OperationType"].ToString());
                // RewardList is parsed as an item list for every type; only cases 1 to 4 pass the
                // result on.
                List<CommonItemNum> lst = ArrayUtil.GetItemList(jd["RewardList"].ToString());
                switch (type)
                {
                    case 1:
                        // Types 1 and 2 differ only in the number passed to AttackEBa; both
                        // refresh the bag first.
                        BagNet.Instance.Send_GetUserBagReq();
                        DouEBaController.Instance.AttackEBa(lst, 1);
                        break;
                    case 2:
                        BagNet.Instance.Send_GetUserBagReq();
                        DouEBaController.Instance.AttackEBa(lst, 2);
                        break;
                    case 3:
                        // Types 3 and 4 show the reward popup and then notify the controller.
                        OpenGift.Show(lst);
                        DouEBaController.Instance.RecieveQuanTao();
                        break;
                    case 4:
                        OpenGift.Show(lst);
                        DouEBaController.Instance.RecieveChongZhi();
                        break;
                    case 5:
                        JsonData daiHuanList = jd["ArrayInfo"];
                        // The list is cleared before parsing, so an element that throws part-way
                        // leaves the list only partly rebuilt.
                        lstDuiHuanConfig.Clear();
                        foreach (var item in daiHuanList)
                        {
                            // Each element has the form "GoodsID:StockNum:des", so "1001:5:abc"
                            // gives GoodsID 1001, StockNum 5 and des "abc"; fewer than three
                            // pieces throws an IndexOutOfRangeException.
                            string[] values = item.ToString().Split(':')
                                .Select(Convert.ToString).ToArray();

                            DuiHuanConfig config = new DuiHuanConfig()
                            {
                                GoodsID = Convert.ToInt32(values[0]),
                                StockNum = Convert.ToInt32(values[1]),
                                des = Convert.ToString(values[2])
                            };

                            lstDuiHuanConfig.Add(config);
                        }

                        DouEBaController.Instance.ShowJiFenPanel();
                        break;
                    case 6:
                        JsonData jo = jd["ArrayInfo"];
                        lstRecords.Clear();
                        foreach (var item in jo)
                        {
                            // Only the first two pieces are kept; an element with no '|' throws an
                            // IndexOutOfRangeException at str[1].
                            string[] str = item.ToString().Split('|')
                                .Select(Convert.ToString).ToArray();
    
                            lstRecords.Add(new string[] { str[0], str[1] });
                        }
                        DouEBaController.Instance.ShowRecordListPanel();
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.DouEBaDuiHuanRecordChange);
                        break;
                    case 7:
                        // An empty RewardList gives a one-element array holding an empty string.
                        arrSites = jd["RewardList"].ToString().Split('|');
                        DouEBaController.Instance.ShowGetSitePanel();
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.DouEBaShowAddress);
                        break;
                    case 8:
                        // The error toast appears only while DouEBaPanel is the top panel, so this
                        // reply is silent elsewhere.
                        if (UIManager.GetInstance.getTopPanel().panelType == UIPanelTypeEnum.DouEBaPanel)
                            MessageToast.Show(CfgModel.Instance.GetErrMsg(errid, msgparam));
                        break;
                    case 9:
                        // Types 9 and 10 run the same steps: toast, bag and money refresh,
                        // exchange panel reopened, and the item-change event posted.
                        MessageToast.Show("兑换成功");
                        BagNet.Instance.Send_GetUserBagReq();
                        UserInfoNet.Instance.GetUserMoneyReq(12);
                        DouEBaController.Instance.ShowJiFenPanel();
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.DouEBaDuiHuanItemChange);
                        break;
                    case 10:
                        MessageToast.Show("兑换成功");
                        BagNet.Instance.Send_GetUserBagReq();
                        UserInfoNet.Instance.GetUserMoneyReq(12);
                        DouEBaController.Instance.ShowJiFenPanel();
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.DouEBaDuiHuanItemChange);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The single-argument GetErrMsg is used here, so MsgParam is not passed on
                // failure.
                MessageToast.Show(CfgModel.Instance.GetErrMsg(errid));
            }
        }
        public void SetProgressData(string json)
        {
            // Progress replies use the same parse and refresh as user data.
            SetUserData(json);
        }

        public void SetBaiJinXunBaoData(JsonData jsonData)
        {
            smallPicUrl = jsonData["SmallPicUrl"].ToString();
            // The listener stays registered until OnMyDestroy removes it.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
            // The coroutine is run on DelayedTask's MonoBehaviour because this model has none of
            // its own.
            DelayedTask.Instance.StartCoroutine(FileUtil.LoadImage(smallPicUrl));
        }

        /// <summary>
        /// The event argument is ignored; only the controller image refresh runs.
        /// </summary>
        public void RefreshImage(System.Object o)
        {
            DouEBaController.Instance.RefreshImage();
        }

        public override void OnMyDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
        }

        public override void CheckRedDot()
        {
            // The flag is forced to false before the base check runs.
            canShowRedDot = false;
            base.CheckRedDot();
        }

        public List<DuiHuanConfig> GetDuiHuanGifts()
        {
            return lstDuiHuanConfig;
        }
        public List<string[]> GetLstRecords()
        {
            return lstRecords;
        }
        public string[] GetAwaySite()
        {
            return arrSites;
        }
        public override bool CanShow()
        {
            return false;
        }
    }
}
