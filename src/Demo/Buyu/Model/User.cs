/*
 * Tracks each player at the table, with the local player kept in Role. GetInstance reads or
 * creates entries in UserData.UserMap, and SetUserInfo copies server data in. For the local
 * player, SetUserInfo also sets the role seat, flips the screen axes and wires cannon-change
 * listeners. Gold reads and writes one of three stores, chosen by the current game mode.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using PositionUtil = Demo.Lib.PositionUtil;

namespace Demo.Buyu.Model
{
	public class User
	{
		public delegate void CannonChangeEventMethod();

		public static User Role;

		private uint _uid;
		private UserInfo _userBaseInfo;
		private int _winCount;
		private int _loseCount;
		private int _fleeCount;
		private int _vipLv;
		private long _longJing;
		private long _score;
		private long _duiKangScore;
		private int _seatId = -1;

		public int LastBulletNum;
		public CannonChangeEventMethod cannonChangeEvent;
		public int CurrBulletType;
		public bool isBigLocked;
		public bool isBigLocked2;
		public bool IsLocked;
		public int lockFishId;
		public int readyDanTouType;
		public int _currentCannonId = 1;
		public int cacheLockFishId = -1;
		public List<CMDSSendBullet> WaitingBulletList = new List<CMDSSendBullet>();

		public User(uint uid)
		{
			_uid = uid;
			_userBaseInfo = UserInfo.GetInstance(uid);
		}

		public static User GetInstance(uint id, bool isNew = false)
		{
			// Without isNew an unknown id returns null. With isNew a new User is created and
			// registered in UserData.UserMap first.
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
			get { return _userBaseInfo; }
		}

		public uint Id
		{
			get { return _uid; }
		}

		public int CurrCannonId
		{
			get { return _currentCannonId; }
			// Setting this fires cannonChangeEvent, but SetUserInfo writes _currentCannonId
			// directly, so loading server data raises no event.
			set
			{
				_currentCannonId = value;
				if (cannonChangeEvent != null)
				{
					cannonChangeEvent();
				}
			}
		}

		public long Score
		{
			get { return _score; }
			set { _score = value; }
		}

		public long Gold
		{
			get
			{
				// JuLong and BingJing modes use _longJing, DuiKang-type modes use _duiKangScore,
				// and any other mode uses the UserInfo gold. The setter picks the same store, so a
				// value written in one mode is not seen in another.
				if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
				{
					return _longJing;
				}
				if (Game.GetOne().isPlayingDuiKangType())
				{
					return _duiKangScore;
				}
				return _userBaseInfo.Gold;
			}
			set
			{
				if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
				{
					_longJing = value;
				}
				else if (Game.GetOne().isPlayingDuiKangType())
				{
					_duiKangScore = value;
				}
				else
				{
					_userBaseInfo.Gold = value;
				}
			}
		}

		public long Diamond
		{
			get { return _userBaseInfo.shell; }
			set { _userBaseInfo.shell = value; }
		}

		public int WinCount
		{
			get { return _winCount; }
		}

		public int LoseCount
		{
			get { return _loseCount; }
		}

		public int VipLevel
		{
			get { return _vipLv; }
		}

		public int FleeCount
		{
			get { return _fleeCount; }
		}

		public int SeatId
		{
			get { return _seatId; }
		}

		public int Pit
		{
			get
			{
				// A seat of -1 means SetUserInfo has not run yet. The error is logged here, and
				// getUserPit then logs again and returns 0.
				if (_seatId == -1)
				{
					YLog.Error("_seatId " + _seatId);
					YLog.Error("userId " + Id);
					YLog.Error("nick " + NickName);
				}
				return UserData.getUserPit(_seatId);
			}
		}

		public string NickName
		{
			get { return _userBaseInfo.NickName; }
		}

		public void SetUserInfo(UserGameInfo userInfo)
		{
			_userBaseInfo.NickName = userInfo.nick;
			_userBaseInfo.Title = userInfo.title;
			_userBaseInfo.Avatar = userInfo.headImg;
			_userBaseInfo.shell = userInfo.Diamond;
			_userBaseInfo.TitleId = userInfo.titleId;
			_score = userInfo.score;
			_winCount = userInfo.winCount;
			_loseCount = userInfo.loseCount;
			_fleeCount = userInfo.fleeCount;
			_seatId = userInfo.seatId;
			_vipLv = userInfo.vipLevel;
			_currentCannonId = userInfo.cannonId;
			CurrBulletType = userInfo.bulletType;
			LastBulletNum = userInfo.leaveBulletCount;

			// In JuLong or BingJing modes, another player's gold is also copied into their
			// UserInfo, while the local player's UserInfo gold is left unchanged.
			if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
			{
				_longJing = userInfo.gold;
				if (userInfo.userId != UserInfo.Role.Id)
				{
					_userBaseInfo.Gold = userInfo.gold;
				}
			}
			else if (Game.GetOne().isPlayingDuiKangType())
			{
				_duiKangScore = userInfo.gold;
			}
			else
			{
				_userBaseInfo.Gold = userInfo.gold;
			}

			if (UserInfo.Role.Id == _uid)
			{
				Role = this;
				UserData.setRoleSeat(_seatId);

				// 根据自己的座位翻转坐标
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

				// Clearing first stops listeners from piling up when SetUserInfo runs again for
				// the local player.
				Role.cannonChangeEvent = null;
				if (CurrentLevelPanel.GetOne() != null)
				{
					Role.cannonChangeEvent += CurrentLevelPanel.GetOne().OnChangeCannon;
				}
				Role.cannonChangeEvent += Pao.GetUserPao(_uid).OnChangeCannon;
			}
		}

		// 当前屏幕上属于自己的子弹数量
		public int getBulletNum()
		{
			int count = 0;
			// Counts entries in Bullet.bulletMap whose Bullet owner id equals this user's id,
			// skipping destroyed entries.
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
