/*
 * Quick start picks the highest of fishing scenes 3, 2 and 1 whose configured minimum cannon
 * multiple and minimum gold the player both meets, and requests that server. Calls within 0.5 s of
 * the last accepted one are ignored through the static nextClikTime. If no scene qualifies,
 * nothing is sent.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using System;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 快速开始
    /// </summary>
    public class FastStart
    {
        /// <summary>
        /// Static, so the 0.5 s debounce is shared by every caller.
        /// </summary>
        private static DateTime nextClikTime = DateTime.Now;
        public static void QiHangLoadingGame()
        {
            // Records a loading burying point, then follows the normal quick start.
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Loading_NewPlayerStart, string.Empty);
            StartGame();
        }
        public static void StartGame()
        {
            if (nextClikTime > DateTime.Now) return;
            nextClikTime = DateTime.Now.AddSeconds(0.5);
            int _currMultiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
            long _userSkillGold = Singleton<UserInfoModel>.Instance.UserInfo.Money1;
            // For example, if the player's multiple is below scene 3's minimum, scene 2 is checked
            // next against its own limits.
            if (_currMultiple >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(3).EnterMinCannon
                && _userSkillGold >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(3).MinGold)
            {
                Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(3, false);
            }
            else if (_currMultiple >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(2).EnterMinCannon
                && _userSkillGold >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(2).MinGold)
            {
                Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(2, false);
            }
            else if (_currMultiple >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(1).EnterMinCannon
                && _userSkillGold >= Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(1).MinGold)
            {
                Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(1, false);
            }
        }
    }
}
