/*
 * Drives the investment plan feature. TouZiPlanNet registers its MessageCenter handlers when the
 * singleton is built, then requests investment state on user entry, on max cannon multiple changes
 * and on each system-time reply, passing each reply's JSON to TouZiPlanModel. Claiming a reward
 * takes two steps: Send_ReceiveInvestmentReq stores the request, and OnGetReward sends it only
 * after the message box from UserInfoController calls back. BtnTouZiPlan shows or hides the entry
 * button and its red-dot Tips from model state, and opens the panel when the multiple reaches 50.
 * InvestmentState is a plain record of one investment whose ToString prints each field on its own
 * line.
 */
using SOLMEREN.Common ;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model ;
using SOLMEREN.Common.View ;
using SOLMEREN.UserInfo ;
using Google.Protobuf ;
using System ;
using UnityEngine ;
using UnityEngine.UI ;
namespace SOLMEREN .TouZiPlan {
	public class InvestmentState {
		public InvestmentState() {
		}
		public int Type {
			get;
			set;
		}
		public int State {
			get;
			set;
		}
		public string Receive {
			get;
			set;
		}
		public string BuyDate {
			get;
			set;
		}
		public string Today {
			get;
			set;
		}
		public override string ToString() {
			return "Type : " + Type + "\nState : " + State + "\nReceive : " + Receive + "\nBuyDate : " + BuyDate + "\nToday : " + Today;
		}
	}
	public class TouZiPlanNet : Singleton<TouZiPlanNet> {
		/// <summary>
		/// Built by Send_ReceiveInvestmentReq and read later by OnGetReward, so a second claim
		/// before the callback overwrites it and only the latest type and position are sent.
		/// </summary>
		private Msg.ReceiveInvestmentReq receiveInvestmentReq;
		/// <summary>
		/// Counts reward popups still open: it rises once per successful claim and falls as each
		/// popup closes, so the panel label refreshes only after the last one.
		/// </summary>
		private int panelIndex;
		/// <summary>
		/// Cleared when a state request goes out and set when any state reply arrives; read by the
		/// 0.8 second timeout check.
		/// </summary>
		private bool isRequestReceive = true;
		public TouZiPlanNet() {
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetInvestmentStateRepId, (Callback_NetMessage_Handle)CallBack_GetInvestmentStateRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReceiveInvestmentRepId, (Callback_NetMessage_Handle)CallBack_ReceiveInvestmentRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemTimeRepId, (Callback_NetMessage_Handle)CallBack_NewDayReferashTouZiPanel);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (Callback_GameLogic_Handle)delegate(object o) {
				Send_GetInvestmentStateReq();
			});
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserMaxCannonMultipleChange, (Callback_GameLogic_Handle)delegate(object o) {
				Send_GetInvestmentStateReq();
			});
		}
		public void OnPanelShow() {
			Singleton<TouZiPlanNet>.Instance.Send_GetInvestmentStateReq();
		}
		/// <summary>
		/// If no reply has arrived within 0.8 seconds, the model's ShowIcon is set false. The flag
		/// is shared, so a late reply to an earlier request also satisfies the check.
		/// </summary>
		public void Send_GetInvestmentStateReq() {
			isRequestReceive = false;
			SOLMEREN.Lib.GlobalTaskQueue.AddTask((SOLMEREN.Lib.GlobalTaskQueue.DelegateTask)delegate {
				if (!isRequestReceive) {
					Singleton<TouZiPlanModel>.Instance.ShowIcon = false;
				}
			}, 0.8f);
			SocketManager.Instance.SendMsg(Msg.PCK.GetInvestmentStateReqId);
		}
		private void CallBack_GetInvestmentStateRep(byte[] _data) {
			isRequestReceive = true;
			Msg.GetInvestmentStateRep getInvestmentStateRep = SocketManager.ProtoBuf_Deserialize<Msg.GetInvestmentStateRep>(_data);
			Singleton<TouZiPlanModel>.Instance.SetInvestmentState(getInvestmentStateRep.JsonData);
		}
		/// <summary>
		/// Does not send yet: the request is stored and sent by OnGetReward, the callback handed to
		/// ShowFcmMessageBox.
		/// </summary>
		public void Send_ReceiveInvestmentReq(TouZiType touZiType, int position) {
			receiveInvestmentReq = new Msg.ReceiveInvestmentReq();
			receiveInvestmentReq.Type = (int)touZiType;
			receiveInvestmentReq.Position = position;
			Singleton<UserInfoController>.Instance.ShowFcmMessageBox(OnGetReward);
		}
		public void OnGetReward(GameObject go) {
			SocketManager.Instance.SendMsg(Msg.PCK.ReceiveInvestmentReqId, receiveInvestmentReq);
		}
		public void CallBack_ReceiveInvestmentRep(byte[] _data) {
			Msg.ReceiveInvestmentRep receiveInvestmentRep = SocketManager.ProtoBuf_Deserialize<Msg.ReceiveInvestmentRep>(_data);
			// Tag 1 is the success path: user info is re-requested, the model gets the returned
			// type and Recrive value, and the reward popup opens after 0.3 seconds. Any other tag
			// shows the error text looked up by MsgId.
			if (receiveInvestmentRep.Tag == 1) {
				Singleton<UserInfoNet>.Instance.Send();
				Singleton<UserInfoNet>.Instance.SendMoreInfo();
				Singleton<TouZiPlanModel>.Instance.OnReceiveInvestmentSuccess((TouZiType)receiveInvestmentRep.Type, receiveInvestmentRep.Recrive);
				panelIndex++;
				string rewardList = receiveInvestmentRep.RewardList;
				SOLMEREN.Lib.GlobalTaskQueue.AddTask((SOLMEREN.Lib.GlobalTaskQueue.DelegateTask)delegate {
					OpenGift.Show(rewardList, default(Vector3), OpenGift.TitleType.normol, string.Empty, 0, (DelayedTask.DelayedTaskDelegate)delegate {
						// Example: two quick claims raise panelIndex to 2. Closing the first popup
						// drops it to 1 with no refresh, and closing the second drops it to 0 and
						// calls SetLabel if the panel still exists.
						if (--panelIndex == 0 && (bool)Singleton<TouZiPlanController>.Instance.TouZiPanel) {
							Singleton<TouZiPlanController>.Instance.TouZiPanel.SetLabel();
						}
					}, "领 取", false);
				}, 0.3f);
			} else {
				MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(receiveInvestmentRep.MsgId));
			}
		}
		/// <summary>
		/// Ignores the payload and sends a state request directly, without arming the timeout that
		/// Send_GetInvestmentStateReq sets.
		/// </summary>
		private void CallBack_NewDayReferashTouZiPanel(byte[] _data) {
			SocketManager.Instance.SendMsg(Msg.PCK.GetInvestmentStateReqId);
		}
	}
	public class BtnTouZiPlan : MonoBehaviour {
		public GameObject Tips;
		/// <summary>
		/// Set in Start, so it points to the most recently started button.
		/// </summary>
		public static BtnTouZiPlan Instance;
		/// <summary>
		/// Static, so after any button is clicked, later instances no longer force the red dot on.
		/// </summary>
		private static bool firstClick = true;
		private bool isFirstRedDotShow = true;
		private void Start() {
			Instance = this;
			Singleton<TouZiPlanNet>.Instance.Send_GetInvestmentStateReq();
			UIEventListener.Get(base.gameObject).onClick = OnTouZiPlan;
			// Red-dot listeners are added here only when the icon is visible at start; OnEnable
			// adds them as well.
			if (CanShowIcon()) {
				TouZiRedDotStatusChange();
				SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TouZiRedDotStatusChange, (Callback_GameLogic_Handle)TouZiRedDotStatusChange);
				SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TouZiStatusChange, (Callback_GameLogic_Handle)TouZiStatusChange);
			}
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, (Callback_GameLogic_Handle)SetIcon);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserMaxCannonMultipleChange, (Callback_GameLogic_Handle)MaxCannonMultipleChange);
			SetIcon();
			Invoke("SetPosition", 0.1f);
		}
		private void OnEnable() {
			Invoke("SetPosition", 0.01f);
			TouZiRedDotStatusChange();
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TouZiRedDotStatusChange, (Callback_GameLogic_Handle)TouZiRedDotStatusChange);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TouZiStatusChange, (Callback_GameLogic_Handle)TouZiStatusChange);
		}
		private void OnTouZiPlan(GameObject go) {
			BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Panel_TouZiJiHua);
			firstClick = false;
			Singleton<TouZiPlanController>.Instance.TouZiPanel = (TouZiPlanPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TouZiPlanPanel);
			Singleton<TouZiPlanNet>.Instance.OnPanelShow();
		}
		private void TouZiRedDotStatusChange(object o) {
			TouZiRedDotStatusChange();
		}
		private void TouZiRedDotStatusChange() {
			// Before the first click Tips is always shown; after it, visibility follows
			// CanShowRedDot. The (bool)this check skips a destroyed Unity object.
			if (!Tips) {
				return;
			}
			if (firstClick) {
				Tips.SetActive(true);
			} else if ((bool)this) {
				Tips.SetActive(CanShowRedDot());
			}
		}
		private void TouZiStatusChange(object o) {
			SetIcon();
		}
		private void MaxCannonMultipleChange(object o) {
			// The cast expects an int payload. When it equals 50, the panel is opened and state is
			// requested without a click.
			if ((int)o == 50) {
				BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Show_TouZiJiHua);
				Singleton<TouZiPlanController>.Instance.TouZiPanel = (TouZiPlanPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TouZiPlanPanel);
				Singleton<TouZiPlanNet>.Instance.Send_GetInvestmentStateReq();
			}
		}
		private void SetIcon(object o = null) {
			if ((bool)this) {
				base.gameObject.SetActive(CanShowIcon());
			}
		}
		/// <summary>
		/// Needs both the model flag and a current multiple of at least 50, e.g. 49 hides the
		/// button and 50 shows it.
		/// </summary>
		private bool CanShowIcon() {
			if (Singleton<TouZiPlanModel>.Instance.ShowIcon) {
				return Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple >= 50;
			}
			return false;
		}
		/// <summary>
		/// The first call per instance returns true whatever the model says; later calls show the
		/// dot only when something can still be received.
		/// </summary>
		private bool CanShowRedDot() {
			if (isFirstRedDotShow) {
				isFirstRedDotShow = false;
				return true;
			}
			return !Singleton<TouZiPlanModel>.Instance.IsNothingCanReceive();
		}
		private void SetPosition() {
		}
		private void OnDestroy() {
			// Unsubscribes the four handlers added in Start and OnEnable.
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.TouZiRedDotStatusChange, (Callback_GameLogic_Handle)TouZiRedDotStatusChange);
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.TouZiStatusChange, (Callback_GameLogic_Handle)TouZiStatusChange);
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UnlockCannonSuccess, (Callback_GameLogic_Handle)SetIcon);
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserMaxCannonMultipleChange, (Callback_GameLogic_Handle)MaxCannonMultipleChange);
		}
	}
}
