/*
 * Owns the single wheel panel instance: it opens it on refresh, forwards spins to it and destroys
 * it on cancel.
 */
using UnityEngine;
using SOLMEREN.Common;

public class ZhuanPanController : Singleton<ZhuanPanController> {

	SOLMEREN.ZhuanPanPanel pnl;

	public void Show(){
		Singleton<ZhuanPanNet>.Instance.GetTurntableInfoReq(true);
	}

	public void CancelPanel(){
		
		// Called from the panel's OnExit, so pnl is cleared and the next refresh pushes a fresh
		// panel.
		Object.Destroy(pnl.gameObject);
		pnl = null;
	}

	public void refresh(){
		if (pnl == null) {
			// A new panel is pushed only when none is held. Otherwise the existing one is just
			// updated.
			pnl = (SOLMEREN.ZhuanPanPanel)(object)SOLMEREN.UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ZhuanPanPanel, true, false);
				
		}
		if (pnl != null) {
			pnl.showZhuanPan();
			pnl.showItem();
		}
	}

	public void xuanZhuan(){
		if (pnl != null) {
			pnl.xuanZhuan();
		}
	}

}
