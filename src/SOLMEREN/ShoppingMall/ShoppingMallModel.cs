/*
 * Holds mall data as a singleton. The constructor filters the mall config once by client type and
 * Display, and groups it by MallType and by GoodsId. Payment platform parameters come from a
 * server JSON string and set the PayType summary that payment routing reads. A double-gold goods
 * list and limited-time gift packs are kept up to date from server data, and gift-pack changes
 * post MallLiBaoUpdChange. JudgePayPlatform reads the "last"/"cur" keys that
 * ShoppingMallController.SetCurPlatform writes.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using LitJson;
using Msg;
namespace SOLMEREN.ShoppingMall
{
    public class ShoppingMallModel : Singleton<ShoppingMallModel>
    {
        /// <summary>
        /// 折扣券数据
        /// </summary>
        public SuperCouponInfoRep superCouponData = new SuperCouponInfoRep();
        /// <summary>
        /// Filled by the constructor. An entry whose GoodsId repeats is added twice to its type
        /// list, but in dicMall_AllGoods the later one replaces the earlier one.
        /// </summary>
        Dictionary<int, List<SOLMEREN.Common.Cfg_Mall>> dicMall_AllType = new Dictionary<int, List<SOLMEREN.Common.Cfg_Mall>>();//分商品类型分类 List<Common.Cfg_Mall>
        List<int> mallDoubleGold = new List<int>();//活动双倍金币领取的道具
        Dictionary<int, SOLMEREN.Common.Cfg_Mall> dicMall_AllGoods = new Dictionary<int, SOLMEREN.Common.Cfg_Mall>();//全部商城信息
        Dictionary<int, Cfg_LiBao> dicMall_AllLiBao = new Dictionary<int, Cfg_LiBao>();//礼包条目
        /// <summary>
        /// Reused buffer: GetLstsLiBao rebuilds it on each call and returns this same instance.
        /// </summary>
        List<Cfg_LiBao> lstLiBao = new List<Cfg_LiBao>();//没有为了商品排列使用的条目
        public ShoppingMallModel()
        {
            Dictionary<int, SOLMEREN.Common.Cfg_Mall> dic = Common.CfgModel.Instance.GetCfgMall();
            foreach (KeyValuePair<int, SOLMEREN.Common.Cfg_Mall> item in dic)
            {
                Common.Cfg_Mall mData = item.Value;
                if (item.Value.CostItemId == 6)
                {
                    // Integer division; for example, a CostItemNum of 1999 becomes 19.
                    mData.CostItemNum = mData.CostItemNum / 100;
                }
                // ClientType is a comma list compared whole entry by entry. "1,4" and "0" pass,
                // while "1,2" and "14" do not. An entry must also have Display 1 to be kept.
                List<string> listClient = new List<string>(mData.ClientType.Split(','));
                //客户端类型：4为安卓，0为通用
                if (listClient.IndexOf("4") != -1 || listClient.IndexOf("0") != -1)
                {
                    if (mData.Display == 1)
                    {
                        if (dicMall_AllType.ContainsKey(mData.MallType) == false)
                        {
                            dicMall_AllType[mData.MallType] = new List<Common.Cfg_Mall>();
                        }
                        dicMall_AllType[mData.MallType].Add(mData);
                        if (dicMall_AllGoods.ContainsKey(mData.GoodsId) == false)
                        {
                            dicMall_AllGoods[mData.GoodsId] = new Common.Cfg_Mall();
                        }
                        dicMall_AllGoods[mData.GoodsId] = mData;
                    }
                }
            }
        }
        /// <summary>
        /// Null until ReadPayMethodJsonData runs; keyed by each entry's PayType.
        /// </summary>
        private Dictionary<int, ServerSetPayParam> serverSetPayParamDic;//支付平台参数字典

        public Dictionary<int, ServerSetPayParam> ServerSetPayParamDic
        {
            get { return serverSetPayParamDic; }
        }

        private int resType;

        public int ResType
        {
            get { return resType; }
            set { resType = value; }
        }

        private int payTypeWithServerSet;

        public int PayTypeWithServerSet
        {
            get { return payTypeWithServerSet; }
            set { payTypeWithServerSet = value; }
        }
        /// <summary>
        /// 解析支付方式数据
        /// </summary>
        /// <param name="json"></param>
        public void ProcPayMethodJsonData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            // Parsed outside the try blocks, so a non-numeric Res throws out of this method.
            resType = int.Parse(jd["Res"].ToString());
            // With IsDefault at 0, the DataDefault array is read with IsZiYouBao true.
            int IsDefault = 0;
            if (IsDefault == 0)
            {
                try
                {
                    JsonData PayTypeParamJsonData = jd["DataDefault"];
                    ReadPayMethodJsonData(PayTypeParamJsonData, true);
                }
                catch (Exception e)
                {
                    SOLMEREN.Lib.YLog.Log(e.ToString());
                }
            }
            else
            {
                try
                {
                    if (resType == 1)
                    {
                        JsonData PayTypeParamJsonData = jd["Data"];
                        ReadPayMethodJsonData(PayTypeParamJsonData, false);
                    }
                }
                catch (Exception e)
                {
                    SOLMEREN.Lib.YLog.Log(e.ToString());
                }
            }
        }

        private void ReadPayMethodJsonData(JsonData PayTypeParam, bool IsZiYouBao)
        {
            int ngjs_count = 0;
            int gjjs_count = 0;

            // A new dictionary is made on each call, so data from an earlier call is dropped.
            serverSetPayParamDic = new Dictionary<int, ServerSetPayParam>();
            for (int i = 0; i < PayTypeParam.Count; i++)
            {
                string SpName = PayTypeParam[i]["SpName"].ToString();
                string Ext = PayTypeParam[i]["Ext"].ToString();
                int PayChannelType = int.Parse(PayTypeParam[i]["PayChannelType"].ToString());
                int PayType = int.Parse(PayTypeParam[i]["PayType"].ToString());

                // Overwritten for each entry and then recomputed after the loop, so only the final
                // summary stays.
                payTypeWithServerSet = PayType;

                ServerSetPayParam parm = new ServerSetPayParam();
                if (IsZiYouBao == false)
                {
                    // When IsZiYouBao is false, the server's Ext is replaced by the SDK platform
                    // string, and "android" is mapped to "h5".
                    string ext = SdkConnect.UNITY2SDK.instance.GetPlatform();
                    if (ext == "android")
                        ext = "h5";
                    Ext = ext;
                }
                parm.SpName = SpName;
                parm.Ext = Ext;
                parm.PayChannelType = PayChannelType;
                parm.PayType = PayType;
                // A repeated PayType replaces the earlier entry, but it is still counted again
                // below.
                serverSetPayParamDic[PayType] = parm;
                if (PayType == 1)
                {
                    ngjs_count++;
                }
                else if (PayType == 2)
                {
                    gjjs_count++;
                }
            }
            // Example: PayTypes 1,1 give 1; a single 2 gives 2; 1 and 2 together give 0. No
            // entries, or only other PayType values, also give 0.
            if (ngjs_count > 0 && gjjs_count == 0)
            {//只有内嵌计费
                payTypeWithServerSet = 1;
            }
            else if (ngjs_count == 0 && gjjs_count > 0)
            {//只有公告计费
                payTypeWithServerSet = 2;
            }
            else
            {
                payTypeWithServerSet = 0;
            }
        }
        /// <summary>
        /// 根据商品类型获取商品列表 （已经按照 排序字段排好序）
        /// </summary>
        public List<SOLMEREN.Common.Cfg_Mall> GetGoodsSortByMallType(int mallType)
        {
            if (dicMall_AllType.ContainsKey(mallType))
            {
                //商品按排序字段排序
                dicMall_AllType[mallType].Sort((SOLMEREN.Common.Cfg_Mall a, SOLMEREN.Common.Cfg_Mall b) =>
                {
                    return a.SortId.CompareTo(b.SortId);
                });
                return dicMall_AllType[mallType];
            }
            else
            {
                SOLMEREN.Lib.YLog.Log("未找到匹配此clientType的商品类型配置:" + mallType);
            }
            return new List<SOLMEREN.Common.Cfg_Mall>();
        }



        public void SetMallDoubleGold(string List_tmp)
        {
            // Null leaves the list and the panel untouched, while an empty string clears the list.
            // "101|205" yields 101 and 205. A non-numeric part throws after Clear, leaving only
            // the ids parsed before it.
            if (List_tmp != null)
            {
                mallDoubleGold.Clear();
                if (List_tmp.Length > 0)
                {
                    string[] str_arr = List_tmp.Split('|');
                    foreach (string s in str_arr)
                    {
                        mallDoubleGold.Add(int.Parse(s));
                    }
                }
                Singleton<ShoppingMallController>.Instance.RefreshNormalMallPanel();
            }
        }
        public bool HasMallDoubleGold(int tmp)
        {
            return mallDoubleGold.Contains(tmp);
        }
        /// <summary>
        /// 是否可以兑换元宝
        /// </summary>
        /// <returns></returns>
        public bool IsYuanBaoClient()
        {
            // Returns false, which ShowNormalMallPanel and HasYBInNotYBClient both rely on.
            bool canExchangeYuanBao = false;
            return canExchangeYuanBao;
        }

        /// <summary>
        /// 客户端非兑换市场 且拥有元宝不为0则返回true
        /// </summary>
        /// <returns></returns>
        public bool HasYBInNotYBClient()
        {
            bool result = false;
            // Because IsYuanBaoClient is false, this reduces to whether Money3 is above 0.
            if (!IsYuanBaoClient() && UserInfo.UserInfoModel.Instance.UserInfo.Money3 > 0)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 判断选择什么充值平台
        /// </summary>
        /// <returns></returns>
        public int JudgePayPlatform()
        {
            // Default route 1. Only when the stored last and cur exist and are equal is that value
            // chosen and the passive flag set. For example, last 3 and cur 3 give 3, while last 2
            // and cur 3 give 1.
            int choosepf = 1;

            int lastpf = -1;
            int curpf = -1;
            // Reset on each call so IsPassiveChoosePlatform reflects the latest decision.
            isPassiveChoose = false;

            //有缓存Last和Cur  
            if (SOLMEREN.Lib.YStorage.HasKey("last" + UserInfo.UserInfoModel.Instance.Id) && SOLMEREN.Lib.YStorage.HasKey("cur" + UserInfo.UserInfoModel.Instance.Id))
            {
                lastpf = SOLMEREN.Lib.YStorage.GetInt("last" + UserInfo.UserInfoModel.Instance.Id);
                curpf = SOLMEREN.Lib.YStorage.GetInt("cur" + UserInfo.UserInfoModel.Instance.Id);
            }
            //Last = Cur
            if (lastpf != -1 && curpf != -1 && lastpf == curpf)
            {
                choosepf = lastpf;
                isPassiveChoose = true;//充值选择放到选择商品界面操作，设置一个标识用于选择商品界面只用来展示正确界面数据；公告平台需要到确认界面跳转到公告界面
            }
            return choosepf;
        }
        private bool isPassiveChoose = false;
        public bool IsPassiveChoosePlatform()
        {
            return isPassiveChoose;
        }

        /// <summary>
        /// 获取所有礼包按排序字段排序
        /// </summary>
        /// <returns></returns>
        public List<Cfg_LiBao> GetLstsLiBao()
        {
            lstLiBao.Clear();
            foreach (Cfg_LiBao item in dicMall_AllLiBao.Values)
            {
                lstLiBao.Add(item);
            }
            // Sorted by each pack's mallInfo.SortId after the list is rebuilt from the dictionary.
            lstLiBao.Sort((a, b) => { return a.mallInfo.SortId.CompareTo(b.mallInfo.SortId); });
            return lstLiBao;
        }

        /// <summary>
        /// 礼包数据
        /// </summary>
        /// <param name="data"></param>
        public void GetLiBaoMallLst(LimitMallListRep data)
        {
            // A new dictionary replaces the old one, so packs missing from this message disappear
            // before the event is posted.
            dicMall_AllLiBao = new Dictionary<int, Cfg_LiBao>();
            foreach (LimitMallInfo item in data.Lst)
            {
                AddOneToAllLiBaoDic(item.GoodsID, item.RemainSec);
            }
            MessageCenter.Instance.PostEvent(eGameLogicEventType.MallLiBaoUpdChange, null);
        }
        /// <summary>
        /// 更新指定礼包
        /// </summary>
        /// <param name="data"></param>
        public void UpdLstLiBao(LimitMallListUpd data)
        {
            // UpdType 1 adds or refreshes a pack, and any other value removes it. The change event
            // is posted in both cases.
            if (data.UpdType == 1)
            {
                AddOneToAllLiBaoDic(data.GoodsID, data.RemainSec);
            }
            else
            {
                if (dicMall_AllLiBao.ContainsKey(data.GoodsID))
                {
                    dicMall_AllLiBao.Remove(data.GoodsID);
                }
            }
            MessageCenter.Instance.PostEvent(eGameLogicEventType.MallLiBaoUpdChange, null);
        }

        private void AddOneToAllLiBaoDic(int GoodsID, long RemainSec)
        {
            // Goods missing from the filtered config are ignored, so a server pack for another
            // client type never appears.
            if (!dicMall_AllGoods.ContainsKey(GoodsID))
            {
                return;
            }
            if (!dicMall_AllLiBao.ContainsKey(GoodsID))
            {
                dicMall_AllLiBao[GoodsID] = new Cfg_LiBao();
            }
            // Each add stores a fresh Cfg_LiBao holding the config and RemainSec, replacing any
            // entry already there.
            Cfg_LiBao newOne = new Cfg_LiBao();

            if (!dicMall_AllGoods.ContainsKey(GoodsID))
            {
                dicMall_AllGoods[GoodsID] = new SOLMEREN.Common.Cfg_Mall();
            }
            newOne.mallInfo = dicMall_AllGoods[GoodsID];
            newOne.remainSec = RemainSec;
            dicMall_AllLiBao[GoodsID] = newOne;
        }

        /// <summary>
        /// 获取斗耳霸数据
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>

        public SOLMEREN.Common.Cfg_Mall GetMallConfigAboutDouEBa(int goodsId)
        {
            Cfg_Mall mall = new Cfg_Mall();
            List<Cfg_Mall> lstMall = new List<Cfg_Mall>();
            // Searches MallType 23, 24 and 25 in that order and returns the first match. With no
            // match, a new default Cfg_Mall is returned. Each lookup also re-sorts that type's
            // list and logs missing types.
            lstMall.AddRange(GetGoodsSortByMallType(23));//节庆万圣节礼包
            lstMall.AddRange(GetGoodsSortByMallType(24));//节庆圣诞节礼包
            lstMall.AddRange(GetGoodsSortByMallType(25));//节庆抢福礼包
            foreach (Cfg_Mall item in lstMall)
            {
                if (item.GoodsId == goodsId)
                {
                    mall = item;
                    break;
                }
            }
            return mall;
        }
    }
}
