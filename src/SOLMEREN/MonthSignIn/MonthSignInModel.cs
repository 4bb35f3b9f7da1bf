/*
 * Holds the last sign-in state reply and a separate today flag. The red dot shows only when the
 * MonthSignIn switch is on and SignInState is 0.
 */
using UnityEngine;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.UserInfo;

namespace SOLMEREN.MonthSignIn
{
	public class MonthSignInModel : Singleton<MonthSignInModel>
    {
		public GetMonthSignInStateRep SignInStatedata;
		public int SignInState;
		/////////////////是否出红点
        public bool IsRedDot(){
			bool isRedDot = false;
			if(Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(UserInfo.SwitchType.MonthSignIn)){
				if(SignInState == 0){
					isRedDot = true;
				}
			}
			return isRedDot;
		}

	}
}
