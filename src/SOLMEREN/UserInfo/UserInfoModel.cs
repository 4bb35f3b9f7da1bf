/*
 * Keeps client-side state for the player. SwitchStatusModel stores backend on/off switches and
 * small-game flags, and UserInfoModel stores the latest user-info reply, the level table, currency
 * 12 and the binding, real-name and anti-addiction flags. Several UserInfoModel flag getters check
 * SwitchStatusModel first, so their results depend on switches received earlier. SetUserInfo
 * replaces the stored reply, derives the flags from it and posts change events through
 * MessageCenter.
 */
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu.Model;

namespace SOLMEREN.UserInfo
{
    public class SwitchStatusModel : Singleton<SwitchStatusModel>
    {
        public bool IsSwitchDataReceive = false;//后台开关设置好后的状态

        /// <summary>
        /// Types that were never set read as false through the getters below, so a switch not yet
        /// received counts as off.
        /// </summary>
        private Dictionary<SwitchType, bool> switchStatus = new Dictionary<SwitchType, bool>();
        private Dictionary<SmallGameType, bool> smallGameType = new Dictionary<SmallGameType, bool>();

       
        /// <summary>
        /// Adds or overwrites, so repeated calls keep the last value.
        /// </summary>
        public void SetSwitchStatu(SwitchType type, bool b)
        {
            switchStatus[type] = b;
        }

        public bool GetSwitchStatu(SwitchType type)
        {
            if (switchStatus.ContainsKey(type))
            {
                return switchStatus[type];
            }
            return false;
        }

        public void SetSmallGameStatu(SmallGameType type,bool b)
        {
            smallGameType[type] = b;
        }
        public bool GetSmallGameStatu(SmallGameType type)
        {
            if (smallGameType.ContainsKey(type))
            {
                return smallGameType[type];
            }
            return false;
        }
    }
    public class UserInfoModel : Singleton<UserInfoModel>
    {

        public Msg.UserInfoRep UserInfo = new Msg.UserInfoRep();
        /// <summary>
        /// Maps level id to config row. GetCfgExpLevelByExp scans it in the dictionary's
        /// enumeration order.
        /// </summary>
        public Dictionary<int, Cfg_ExpLevel> cfg_ExpLevels = new Dictionary<int, Cfg_ExpLevel>();

        public int SendVipLimit;
        public bool SendItemReqStates = false;

        private long _Money12 = 0;

        private bool _BindingPhoneStates;
        public int Id;

        private bool _RealNameStates;

        #region 防沉迷
        private bool _FcmStates = true;
        /// <summary>
        /// Starts at 1, so ShowFcmMessageBox skips its warning until a lower reward is stored.
        /// </summary>
        public float FcmReward = 1f;
        public Msg.ReportFcmMsg FcmMsg = new Msg.ReportFcmMsg();
        #endregion

        public Dictionary<int, Cfg_ExpLevel> GetCfgExpLevel()
        {
            return cfg_ExpLevels;
        }
        /// <summary>
        /// Returns the id just before the first entry whose Exp threshold is above the given Exp.
        /// Example: with entries 1 at 100 and 2 at 300 in that order, Exp 150 stops at entry 2 and
        /// returns 1, and Exp 50 stops at entry 1 and returns 0. If no threshold is above Exp, or
        /// the table is empty, the result stays 0.
        /// </summary>
        public int GetCfgExpLevelByExp(long Exp)
        {
            int id = 0;
            foreach (var item in cfg_ExpLevels)
            {
                if (Exp < item.Value.Exp)
                {
                    id = item.Key > 0 ? item.Key - 1 : 0;
                    break;
                }
            }
            return id;
        }
        public Cfg_ExpLevel GetCfgExpLevel(int id)
        {
            if (cfg_ExpLevels.ContainsKey(id))
            {
                return cfg_ExpLevels[id];
            }
            // A missing id gives default(Cfg_ExpLevel) instead of throwing.
            return default(Cfg_ExpLevel);
        }
        public Msg.UserInfoRep GetUserInfo()
        {
            return UserInfo;
        }
        public long Money12
        {
            get
            {
                return _Money12;
            }
            set
            {
                _Money12 = value;
            }
        }

        public bool BindingPhoneStates
        {
            get
            {
                // With the binding switch off, the phone counts as bound whatever value was
                // stored.
                if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.IsBindingStates))
                {
                    return _BindingPhoneStates;
                }
                return true;
            }
            set
            {
                _BindingPhoneStates = value;
            }
        }

        public bool RealNameStates
        {
            get
            {
                // This switch works the other way round: when it is on, real-name counts as done
                // whatever value was stored.
                if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.RealNameStates))
                {
                    return true;
                }
                return _RealNameStates;
            }
            set
            {
                _RealNameStates = value;
            }
        }

        //防沉迷是否在线  在线则可以玩 否则不能
        public bool FcmStates
        {
            get
            {
                // With the anti-addiction switch off, play is always allowed. _FcmStates itself
                // starts as true.
                if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.FcmStates))
                {
                    return _FcmStates;
                }
                return true;
            }
            set
            {
                _FcmStates = value;
            }
        }
        /// <summary>
        /// 设置用户信息
        /// </summary>
        public void SetUserInfo(Msg.UserInfoRep data)
        {
            // Compared before UserInfo is replaced, so UserMoney2Change fires only when the amount
            // actually changes.
            if (UserInfo.Money2 != data.Money2)
            {
                MessageCenter.Instance.PostEvent(eGameLogicEventType.UserMoney2Change);
            }
            UserInfo = data;
            // Only IsBindPhone 1 counts as bound, and only ShiMingRenZheng 2 counts as real-name
            // done. Any other value clears the flag.
            if (UserInfo.IsBindPhone == 1)
            {
                BindingPhoneStates = true;
            }
            else
            {
                BindingPhoneStates = false;
            }
            if (UserInfo.ShiMingRenZheng == 2)
            {
                RealNameStates = true;
            }

            else
            {
                RealNameStates = false;
            }

            MessageCenter.Instance.PostEvent(eGameLogicEventType.UserInfoChange);
            // While gaming, the role's Money1 is synced to the new reply except in the JuLong and
            // ShenMi games, where it is left alone. UserInfoChange has already been posted in
            // every case.
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
            {
                if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
                {
                    return;
                }
                if (User.Role != null)
                {
                    User.Role.Money1 = UserInfo.Money1;
                }
            }
        }
        public bool IsMyself(int uid)
        {
            return Id == uid;
        }

        //商城公共状态
        public Dictionary<PublicChangeType, bool> dicPublicTypeStatus = new Dictionary<PublicChangeType, bool>();
        public bool getPublicChangStatus(PublicChangeType type)
        {
            if (dicPublicTypeStatus.ContainsKey(type))
            {
                return dicPublicTypeStatus[type];
            }
            return false;
        }

        /// <summary>
        /// Adds or overwrites the entry, and status defaults to false.
        /// </summary>
        public void setPublicChangStatus(PublicChangeType type, bool status = false)
        {
            if (dicPublicTypeStatus.ContainsKey(type))
            {
                dicPublicTypeStatus[type] = status;
            }
            else
            {
                dicPublicTypeStatus.Add(type, status);
            }
        }
    }
}
