/*
 * Wraps a per-id UserInfo record with table-specific state such as seat, score and win counts, and
 * keeps each User in UserData.UserMap keyed by id. SetUserInfo copies a server UserGameInfo into
 * the wrapped record. For the local player it also sets User.Role, registers the role seat and
 * sets the screen axis flips. Pit uses that role seat to turn a server seat into a screen slot, so
 * the local player's info must be applied before other users' Pit values mean anything.
 */
using System;
using SOLMEREN.Lib;
using Demo.Common.Model;
using Demo.Lib;
using PositionUtil = Demo.Lib.PositionUtil;

namespace Demo.LongGong.Model
{
	public class User
	{
		/// <summary>
		/// The local player's table entry, assigned in SetUserInfo when the id matches
		/// UserInfo.Role.Id.
		/// </summary>
		public static User Role;
		public UInt32 Id;

		private UserInfo _userBaseInfo;// 用户基础信息
		private int _winCount;// 赢的次数
		private int _loseCount;// 输的次数
		private int _fleeCount;// 逃跑的次数
		private int _titleId = 0;	//称号ID
		private int _vipLv = 0;	//vip等级
		private int _seatId = -1;
		private Int64 _score;

		public int SeatId;

		/// <summary>
		/// Balance amounts held apart from Gold and Diamond while delayed coin animations run;
		/// queued tasks add and remove them.
		/// </summary>
		public long OutsideCoin = 0;
		public long OutsideDiamond = 0;

        public User(uint uid)
        {
            Id = uid;
            _userBaseInfo = UserInfo.GetInstance(uid);
        }

        /// <summary>
        /// Returns null for an unknown id unless isNew is true, in which case a new User is created
        /// and stored.
        /// </summary>
        public static User GetInstance(uint id, bool isNew = false)
		{
			if (!UserData.UserMap.ContainsKey(id))
			{
				if (isNew)
				{
					User user = new User(id);
					UserData.UserMap.Add(id, user);
				}
				else
				{
                    
					return null;
				}
			}
			return UserData.UserMap[id];
		}

		public UserInfo BaseInfo
		{
			get { return this._userBaseInfo; }
		}

		public Int64 Gold
		{
			get { return this._userBaseInfo.Gold; }
			set { this._userBaseInfo.Gold = value; }
		}

		/// <summary>
		/// Diamond reads and writes the wrapped record's shell field.
		/// </summary>
		public Int64 Diamond
		{
			get { return this._userBaseInfo.shell; }
			set { this._userBaseInfo.shell = value; }
		}

		public string NickName
		{
			get { return this._userBaseInfo.NickName; }
			set { this._userBaseInfo.NickName = value; }
		}

		public int VipLevel
		{
			get { return this._userBaseInfo.viplv; }
			set { this._userBaseInfo.viplv = value; }
		}

		public int TitleId
		{
			get { return this._titleId; }
			set { this._titleId = value; }
		}

		/// <summary>
		/// A seat of -1 is logged with the user's id and nick, and the lookup still runs;
		/// getUserPit then returns 0 for it.
		/// </summary>
		public int Pit
		{
			get
			{

				if (_seatId == -1)
				{
					YLog.Error("_seatId "+_seatId);
					YLog.Error("userId " + Id);
					YLog.Error("nick "+ NickName);
				}
                return UserData.getUserPit(_seatId);
			}
		}

		public void SetUserInfo(Common.Network.UserGameInfo userInfo)
		{
			this._userBaseInfo.NickName = userInfo.nick;
			this._userBaseInfo.Title= userInfo.title;
			this._userBaseInfo.Avatar = userInfo.headImg;
			this._userBaseInfo.Gold = userInfo.gold;
			this._userBaseInfo.shell = userInfo.Diamond;
			this._userBaseInfo.viplv = userInfo.vipLevel;
			this._score = userInfo.score;
			this._seatId = userInfo.seatId;
			this._titleId = userInfo.titleId;
			if (UserInfo.Role.Id == Id)
			{
				
					Role = this;
					UserData.setRoleSeat(_seatId);

				// Seat 0 leaves both axes unflipped, seat 1 flips Y, seat 2 flips both and seat 3
				// flips X; both flags are reset first so an earlier seat's flips do not carry
				// over.
				PositionUtil.SetTransformX(false);
				PositionUtil.SetTransformY(false);
				if (_seatId == 1)
				{
					PositionUtil.SetTransformY(true);
				}
				else if (_seatId == 2)
				{
					PositionUtil.SetTransformX(true);
					PositionUtil.SetTransformY(true);
				}
				else if (_seatId == 3)
				{
					PositionUtil.SetTransformX(true);
				}
			}
			
		}

	}
}
