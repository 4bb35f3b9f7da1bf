/***************************************************
文件名: SuperLotto7DayModel.cs
描述: 7日超级乐透活动Model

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
    /// Holds state for a seven-day lottery activity that is fed by two server messages.
    /// SetInfo7DayConfig loads the player's daily info, and GetSuperLotto7DayConfig handles the
    /// result of an operation. Both copy the parsed values into their record objects, mirror the
    /// needed ones into public fields, and then recompute the red dot with SetRedDotInfo. The red
    /// dot only concerns days 5 and 7, each tied to one reward flag and one operation type.
    /// </summary>
    public class SuperLotto7DayModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.SuperLotto7Day;
        public ActivitySuperLotto7Day superLotto7Day;
        public DaletouUserInfo daletouUserInfo;
        public int curDayIndex;
        public string resultNumber;
        public int remainTimes;
        public bool goldRewardGet;
        public bool zuanshiRewardGet;

        public int mOperationType;
        public int activityType;
        public static SuperLotto7DayModel GetOne(int id)
        {
            return (SuperLotto7DayModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            // Only the raw config string is stored; no fields are parsed from it here.
            detailConfig = GetDetailConfig();
        }
        //玩家请求与数据更新都走以下流程
        public void GetSuperLotto7DayConfig(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            superLotto7Day.activityType = int.Parse(js["activityType"].ToString());
            superLotto7Day.activityId = int.Parse(js["activityId"].ToString());
            superLotto7Day.operationType = int.Parse(js["operationType"].ToString());
            superLotto7Day.curDayIndex = int.Parse(js["curDayIndex"].ToString());
            superLotto7Day.resultNumber = js["resultNumber"].ToString();
            superLotto7Day.reward = js["reward"].ToString();
            // Every key, reason included, is parsed before isSuccess is checked, so a failure
            // response still needs all of them to parse.
            superLotto7Day.isSuccess = bool.Parse(js["isSuccess"].ToString());
            superLotto7Day.reason = js["reason"].ToString();
            // Only a successful result updates the mirrored fields and the red dot; a failure
            // leaves both untouched and shows the server's reason.
            if (superLotto7Day.isSuccess)
            {
                curDayIndex = superLotto7Day.curDayIndex;
                resultNumber = superLotto7Day.resultNumber;
                mOperationType = superLotto7Day.operationType;
                SetRedDotInfo();
            }
            else
            {
                MessageToast.Show("操作失败" + superLotto7Day.reason);
            }
        }
        public void SetInfo7DayConfig(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            daletouUserInfo.activityType = int.Parse(js["activityType"].ToString());
            daletouUserInfo.id = int.Parse(js["id"].ToString());
            daletouUserInfo.curDayIndex = int.Parse(js["curDayIndex"].ToString());
            daletouUserInfo.numbers = js["numbers"].ToString();
            daletouUserInfo.goldRewardGet = bool.Parse(js["goldRewardGet"].ToString());
            daletouUserInfo.zuanshiRewardGet = bool.Parse(js["zuanshiRewardGet"].ToString());
            daletouUserInfo.remainTimes = int.Parse(js["remainTimes"].ToString());
            // This path doesn't touch mOperationType, which keeps the value from the last
            // successful operation.
            curDayIndex = daletouUserInfo.curDayIndex;
            resultNumber = daletouUserInfo.numbers;
            remainTimes = daletouUserInfo.remainTimes;
            goldRewardGet = daletouUserInfo.goldRewardGet;
            zuanshiRewardGet = daletouUserInfo.zuanshiRewardGet;
            activityType = daletouUserInfo.activityType;
            SetRedDotInfo();
        }
        public void SetRedDotInfo()
        {
            // Example: curDayIndex 5, remainTimes 2, goldRewardGet false and mOperationType 0 give
            // true; setting mOperationType to 2 gives false.
            if (curDayIndex == 5 && remainTimes < 3)
            {
                if (goldRewardGet || mOperationType == 2)//已领取或已经参与活动
                {
                    canShowRedDot = false;
                }
                else
                {
                    canShowRedDot = true;
                }
            }
            // On any day other than 5 or 7, or with remainTimes 3 or more, canShowRedDot is left
            // as it was.
            if (curDayIndex == 7 && remainTimes < 3)
            {
                if (zuanshiRewardGet || mOperationType == 3)//已领取或已经参与活动
                {
                    canShowRedDot = false;
                }
                else
                {
                    canShowRedDot = true;
                }
            }


        }
    }
}
