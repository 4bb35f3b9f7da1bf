using System.Collections.Generic;
using Msg;
using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.GameBuyu.Model
{
    /// <summary>
    /// A player at the fishing table: seat, money, cannon and lock state. Role is the local player.
    /// </summary>
    public class User
    {
        public static User Role;

        public int Id;
        public int Pos = -1;
        public string NickName = string.Empty;
        public int AvatarId;
        public int TitleId;
        public int Vip;
        public int wingId;
        public int CannonSkin;
        public int CurrCannonMul;
        public int MaxCannonMul;
        public long Money1;
        public long Money2;
        /// <summary>Gold already counted in Money1 that the seat shows only once it has flown in.</summary>
        public long OutsideGold;
        public long OutsideMoney2;
        public long UserScore;
        public long BulletCounts;
        public int HJLevel;
        public int HDLevel;
        public int JHLevel;
        public int ZLLevel;
        public bool IsLocked;
        public bool isBigLocked;
        public bool isBigLocked2;
        public bool isBeiDongKuangBao;
        public int lockFishId;
        public List<ReportFire> WaitingBulletList = new List<ReportFire>();

        public User(int id)
        {
            Id = id;
        }

        /// <summary>The seat's place on this player's screen.</summary>
        public int Pit
        {
            get { return UserData.getUserPit(Pos); }
        }

        /// <summary>Takes the table's data of this player; for the local player it also becomes Role.</summary>
        public void SetUserInfo(TableUserInfo info)
        {
            NickName = info.Nick;
            AvatarId = info.AvatarId;
            TitleId = info.TitleId;
            Vip = info.VipLevel;
            wingId = info.WingId;
            Pos = info.Pos;
            Money1 = info.Money;
            Money2 = info.Money2;
            CannonSkin = info.SkinId;
            CurrCannonMul = info.CannonMul;
            MaxCannonMul = info.MaxCannonMul;
            if (Id == Singleton<UserInfoModel>.Instance.Id)
            {
                Role = this;
                UserData.setRoleSeat(Pos);
                HJLevel = Singleton<NewPaTaModel>.Instance.HJLevel;
                HDLevel = Singleton<NewPaTaModel>.Instance.HDLevel;
                JHLevel = Singleton<NewPaTaModel>.Instance.JHLevel;
                ZLLevel = Singleton<NewPaTaModel>.Instance.ZLLevel;
            }
        }

        public long GetShowGold()
        {
            return System.Math.Max(0, Money1 - OutsideGold);
        }

        public long GetShowMoney2()
        {
            return System.Math.Max(0, Money2 - OutsideMoney2);
        }

        /// <summary>This player's bullets now on the screen.</summary>
        public int getBulletNum()
        {
            int count = 0;
            foreach (GameObject bullet in Bullet.bulletMap.Values)
            {
                if (bullet != null && bullet.GetComponent<Bullet>().ownerId == Id)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
