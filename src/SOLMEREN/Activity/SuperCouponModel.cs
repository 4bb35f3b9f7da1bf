/***************************************************
文件名: SuperCouponModel.cs
描述: 超级优惠券活动Model

 **************************************************/

using LitJson;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// Passes server coupon data to the shopping mall. SetUserData parses Tag, LimitTime and
    /// Discount and writes them into ShoppingMallModel's shared superCouponData, then refreshes the
    /// activity panel if one is open. The red dot for this activity is always off.
    /// </summary>
    public class SuperCouponModel : ActivityBaseModel
    {
        public static SuperCouponModel GetOne(int id)
        {
            return (SuperCouponModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void CheckRedDot()
        {
            // Always false, so this activity never raises the red dot itself.
            canShowRedDot = false;
            base.CheckRedDot();
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            JsonData js = JsonMapper.ToObject(detailConfig);
        }

        public void SetUserData(string data)
        {
            JsonData js = JsonMapper.ToObject(data);
            // These writes go to the ShoppingMallModel singleton, so anything reading
            // superCouponData sees the new values; LimitTime is parsed as a long.
            Singleton<ShoppingMallModel>.Instance.superCouponData.Tag = int.Parse(js["Tag"].ToString());
            Singleton<ShoppingMallModel>.Instance.superCouponData.LimitTime = long.Parse(js["LimitTime"].ToString());
            Singleton<ShoppingMallModel>.Instance.superCouponData.Discount = int.Parse(js["Discount"].ToString());
            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public void UserInfoDataChange(string json)
        {
            // Server data-change pushes take the same path as the initial user data.
            SetUserData(json);
        }

        public void UserOperationCallBack(string json)
        {

        }
    }
}
