/*
 * Works out which cannon multiples a player may switch to. The full list comes from the multiple
 * config keys and is loaded once. A scene can narrow it with its UseCannon string, which
 * SetUseCannon parses again on every call. GetCurrCannonMul snaps a multiple down to an allowed
 * one, and GetNextMul and GetLastMul step through the list, wrapping between the game minimum and
 * the player's snapped multiple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Msg;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu.Model
{
    public class CannonModel : Singleton<CannonModel>
    {
        /// <summary>
        /// Filled lazily by GetCannonMulList, in the dictionary's key order, and never cleared.
        /// </summary>
        private List<int> _cannonMulList = new List<int>();
		private List<int> _UseCannon = new List<int> ();

		private void setCannonMulConfig()
		{
			foreach(int key in CfgModel.Instance.GetCfgMultiple().Keys)
			{
				_cannonMulList.Add(key);
			}
		}

		private bool SetUseCannon(){
			_UseCannon.Clear ();
			// The string is split on '|' and each part parsed with int.Parse. An empty string
			// returns true, which callers treat as every multiple being allowed.
			string useCannon = CfgModel.Instance.GetCfgScene ((int)Game.GetOne().GetGameType()).UseCannon;
			if (string.IsNullOrEmpty (useCannon)) {
				//全用
				return true;
			}
			List<string> _useCannonTmp = useCannon.Split ('|').ToList ();
			for (int i = 0; i < _useCannonTmp.Count; i++) {
				_UseCannon.Add (int.Parse (_useCannonTmp [i]));
			}
			return false;
		
		}
		
		public List<int> GetCannonMulList()
		{
			if(_cannonMulList.Count == 0)
			{
				setCannonMulConfig();
			}
			return _cannonMulList;
		}

		/// <summary>
		/// 获取当前倍数对应的炮台倍数
		/// </summary>
		/// <returns>The curr cannon mul.</returns>
		/// <param name="currMul">Curr mul.</param>
		public int GetCurrCannonMul(int currMul)
		{
			if (SetUseCannon ()) {
				return currMul;
			}
			for (int i = 0; i < _UseCannon.Count; i++) {
				if (currMul == _UseCannon [i]) {
					return _UseCannon [i];
				} else if (currMul < _UseCannon [i]) {
					// Snaps down to the entry before the first larger one, assuming ascending
					// order. With 10|50|100, an input of 60 gives 50, 5 gives 10, and 200 falls
					// through to 100.
					return _UseCannon [i - 1 >= 0 ? i - 1 : 0];
				}
			}
			if (currMul > _UseCannon[_UseCannon.Count - 1]) {
				return _UseCannon[_UseCannon.Count - 1];
			}
			return _UseCannon[0];
		}
		
		public int GetNextMul(int currMul)
		{
			List<int> cannonMuls = SetUseCannon() ? GetCannonMulList() : _UseCannon;
			int currMulIndex = cannonMuls.IndexOf(currMul);
			// Wraps to the game minimum at the last entry or once past the player's snapped
			// multiple; for example, with 10|50|100 an input of 100 returns
			// GetGameMinCannonMult().
			if ( currMulIndex > cannonMuls.IndexOf (GetCurrCannonMul (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple)) || currMul == cannonMuls [cannonMuls.Count - 1]) {
				//递增到当前场景能打的最大炮
				return Game.GetOne ().GetGameMinCannonMult();
			}
			int nextMulIndex = currMulIndex + 1;
			return cannonMuls[nextMulIndex];
		}
		
		public int GetLastMul(int currMul,bool ignoreGameMinMult = false)
		{
			List<int> cannonMuls = SetUseCannon() ? GetCannonMulList() : _UseCannon;
			int currMulIndex = cannonMuls.IndexOf(currMul);
			int GameMinMult = Game.GetOne ().GetGameMinCannonMult();
			// At or below the game minimum (unless ignoreGameMinMult is set), or at index 0, it
			// wraps upward to the player's snapped multiple.
			if ((!ignoreGameMinMult && currMul <= GameMinMult) || currMulIndex == 0) {
				return GetCurrCannonMul (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple);
			}
			
			int lastMulIndex = currMulIndex - 1;
			return cannonMuls[lastMulIndex];
		}
		
		/// <summary>
		/// 获取金币能达到最大的炮等级倍数
		/// </summary>
		/// <param name="gold"></param>
		/// <returns></returns>
		public int GetBestMul(long goldNum)
		{
			List<int> cannonMuls = GetCannonMulList();
			int ret = 0;
			foreach(int mul in cannonMuls)
			{
				// Keeps the last multiple the gold covers. With ascending keys that is the
				// largest, and the result is 0 when the gold is below all of them.
				if(goldNum >= mul)
				{
					ret = mul;
				}
			}
			return ret;
		}

        public int IsSpineCannon(int id)
        {
            // Returns 0 for a non-Spine cannon, 1 for a Spine cannon, and 2 for the Spine ids 221
            // and 222 that IsSpecialSpine picks out.
            int flag = 0;

            if (CfgModel.Instance.GetCfg_Cannons(id).IsSpineCannon == 1)
            {
                flag = 1;
                if (IsSpecialSpine(id))
                {
                    flag = 2;
                }
            }

            return flag;
        }

        public bool IsSpecialSpine(int id)
        {
            return id == 221 || id == 222 ? true : false;
        }

        public bool IsSpecialKuangBao(int id)
        {
            return id == 221 ? true : false;
        }
    }
}
