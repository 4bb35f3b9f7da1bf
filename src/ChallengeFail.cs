/*
 * Failure panel that counts down from 10 once per second and then closes through the parent's
 * SettleAccountsPanel. Start wires the close button to that panel, one button to an info message
 * box, and the other to a restart request. The parent must carry a SettleAccountsPanel for Start
 * and the countdown to work.
 */
using UnityEngine;

public class ChallengeFail : MonoBehaviour {

	public GameObject closeBtu;
	public UILabel DaoJiShiLabel;
	public GameObject bianQiangBtu;
	public GameObject ChongXinBtu;


	/// <summary>
	/// Reset to 10 by every Show.
	/// </summary>
	int time = 10;

	void Start() {
		UIEventListener.Get (closeBtu).onClick = transform.parent.GetComponent<SettleAccountsPanel> ().OnClose;
		UIEventListener.Get (bianQiangBtu).onClick = On_BianQiangBtu;
		UIEventListener.Get (ChongXinBtu).onClick = OnClick_ChongXinBtu;
	}

	public void Show() {
		time = 10;
		gameObject.SetActive (true);

		// The first call runs at once: 10→9 at 0 s, then 1→0 at 9 s. The call at 10 s sees 0 and
		// closes.
		InvokeRepeating ("DaoJiShi", 0f, 1.0f);

		// For stage -1 the retry button is hidden and the other button is centred horizontally.
		if (Singleton<StoryModeModel> .Instance.CurrectStageID == -1) {
			bianQiangBtu.transform.localPosition = new Vector3 (0, bianQiangBtu.transform.localPosition.y, 0);
			ChongXinBtu.SetActive (false);
		}
	}

	public void EndDaoJiShi() {
		gameObject.SetActive (false);
		// Hiding the object alone does not cancel the repeating invoke, so it is cancelled
		// explicitly.
		CancelInvoke ("DaoJiShi");
	}

	void OnEnable() {

	}

	void On_BianQiangBtu(GameObject btu) {
        SOLMEREN.Common.View.MessageBox.Show("提示", "重复挑战之前关卡，或者幻境之塔其他模式，可获得升级材料，使用材料升级技能即可变强。", "", SOLMEREN.Common.View.MessageBox.ButtonType.Confirm, SOLMEREN.Common.View.MessageBox.TitleType.Normal, SOLMEREN.Common.View.MessageBox.Skin.PaTa);
	}

	void OnClick_ChongXinBtu(GameObject btu) {
		gameObject.SetActive (false);

		CancelInvoke ("DaoJiShi");

        // Game types other than these two send nothing, though the panel is already hidden.
        if (SOLMEREN.Game.GetOne().GetGameType() == SOLMEREN.GameType.NewPaTa_JuQing) {
            Singleton<StoryModeNet>.Instance.Send_StartJuQingReq();
        } else if (SOLMEREN.Game.GetOne().GetGameType() == SOLMEREN.GameType.NewPaTa_BossModel) {
            Singleton<StoryModeNet>.Instance.Send_StartBossReq();
        }
    }

	void DaoJiShi() {
		if (time <= 0) {
			DaoJiShiLabel.text = "0";
			transform.parent.GetComponent<SettleAccountsPanel>().OnClose(null);
			CancelInvoke ("DaoJiShi");
		} else {
			time--;
			DaoJiShiLabel.text = time + "";
		}
	}
}
