/*
 * Holds the local player's skill state in two tiers: ready flags set while a skill waits for a
 * target fish, and active flags set once the server accepts the skill. changeReadyAction keeps the
 * three ready flags mutually exclusive, and posts a MessageCenter prepare event only on entering a
 * state not already set. changeAction clears every ready flag before marking a skill active. clear
 * resets both tiers, cooldowns, the effect objects and each user's lock data.
 */
using UnityEngine;


namespace SOLMEREN {
using GameBuyu;

namespace GameBuyu
{
	public class SkillModel : Singleton<SkillModel>
	{
		public bool isZhaDan = false;
		public bool isSuoDing = false;
		public bool isSuoDingReady = false;
		public bool isBingDong = false;
		public bool isZhaoHuan = false;
		public bool isKuangBao = false;// 是否为狂暴状态
		public bool isKuangBaoReady = false;// 是否处于狂暴状态准备
		
		public bool isDanTou = false;// 是否可以炸弹状态
		public bool isDanTouReady = false;// 炸弹准备状态
		
		/// <summary>
		/// Only setSelectSkillId writes this. Any id outside its list, including 0, leaves the
		/// previous value in place.
		/// </summary>
		public int selectSkillId = 0;// 准备使用的技能
		
		public int _selectFishId = 0;//准备使用技能的对象鱼
        public int selectFishId{
			get{
				return _selectFishId;
			}
			set{
				_selectFishId = value;
			}
		}

		/// <summary>
		/// The VIP threshold for rage 2: level 6 passes and level 5 does not.
		/// </summary>
		public const int KUANG_BAO2_NEED_VIP = 6;
		
		
		
		public void setSelectSkillId( int skillId){
			if(skillId == 301 || skillId== 308 || skillId == 309 || skillId == 304 || skillId == 305 || skillId == 306 || skillId == 307)
			{
				selectSkillId = skillId;
			}
		}
		
		// 是否可以使用狂暴2
		public bool isCanUseKuangBao2()
		{
			int vip = Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip;
			if (vip >= KUANG_BAO2_NEED_VIP)
			{
				return true;
			}
			return false;
		}
		
		public bool isSelf(int uid)
		{
			return  Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.IsMyself(uid);
		}
		
		public void changeReadyAction(int skillId)
		{
			if (skillId == 301)
			{
				// The event fires only on the transition into lock-ready, so repeated calls do not
				// repost it.
				if (!isSuoDingReady)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, "1_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
				}
				isSuoDingReady = true;
				isKuangBaoReady = false;
				isDanTouReady = false;
			}
			else if (skillId == 308 || skillId == 309)
			{
				if (!isKuangBaoReady)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, "1_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
				}
				isSuoDingReady = false;
				isKuangBaoReady = true;
				isDanTouReady = false;
			}
			else if (skillId == 304 || skillId == 307 || skillId == 306 || skillId == 305)
			{
				if (!isDanTouReady)
				{
					// The bomb-type ready state posts both prepare events with a "0_" prefix,
					// where the other branches use "1_".
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, "0_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, "0_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
				}
				isSuoDingReady = false;
				isKuangBaoReady = false;
				isDanTouReady = true;
			}
			else
			{
				
			}
		}

		// 技能处理
		public void changeAction(int skillId)
		{
			// The ready flags are cleared for every id, including ids that match no branch.
			isSuoDingReady = false;// 去除准备状态
			isKuangBaoReady = false;
			isDanTouReady = false;
			if (skillId == 301)
			{
				if (!isSuoDing)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, "1_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
				}
				isSuoDing = true;
			}
			else if (skillId == 308 || skillId == 309)
			{
				if (!isKuangBao)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, "1_" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
				}
				// Rage clears the active lock flag, but lock does not clear the rage flag.
				isSuoDing = false;
				isKuangBao = true;
			}
			else if (skillId == 304 || skillId == 307 || skillId == 306 || skillId == 305)
			{
				// The bomb types post no event and have no ready-to-active transition event.
				isDanTou = true;
			}
			else
			{
				
			}
		}
		
		public void clear()
		{
			isSuoDingReady = false;
			isKuangBaoReady = false;
			isDanTouReady = false;
			
			isSuoDing = false;
			isKuangBao = false;
			isDanTou = false;
			
			selectFishId = 0;
			
			isBingDong = false;
			isZhaDan = false;
			isZhaoHuan = false;
			
			// This reaches into SkillController and the freeze, rage and lock effect objects, so
			// it needs those singletons and classes to be available.
			SkillController.Instance.ClearSkillCDtime();
			
			BingDong.mustDestory();
			KuangBao.mustDestory();
			SuoDing.mustDestory();
			MousePos.SetLockAutoFire(false);// 取消自动发射
			
			// 锁定禁用
            foreach (SOLMEREN.GameBuyu.Model.User user in Model.UserData.UserMap.Values)
            {
				if (user != null)
                {
                    user.IsLocked = false;
					user.isBigLocked = false;
					user.isBigLocked2 = false;
                    user.lockFishId = 0;
					// The aim status is reset only when the user's cannon, its spine object and
					// the aim controller all exist.
					if (Cannon.GetUserPao((uint)user.Id) != null && Cannon.GetUserPao((uint)user.Id).spinePao != null)
					{
						if(Cannon.GetUserPao((uint)user.Id).spinePao.GetComponent<SpineCannonAimController>() != null)
						{
						    Cannon.GetUserPao((uint)user.Id).spinePao.GetComponent<SpineCannonAimController>().NowStatus = SpineAimStatus.NULL;
						}
					}
                }
            }
		}
		
	}
	
}

}
