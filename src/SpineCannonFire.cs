/*
 * Switches a cannon's Spine skeleton between firing loops and idle, and toggles the renderer of a
 * separate laser skeleton. Every KaiPao call stamps the time, and Update returns the cannon to
 * idle once about 0.3 s pass without another shot.
 */
using UnityEngine;
using Spine.Unity;

public class SpineCannonFire : MonoBehaviour
{
	public string OldAnimname=string.Empty;
	public SkeletonAnimation Pao;
	public SkeletonAnimation JiGuangPao;

	 MeshRenderer JiGuangPaoMR;
	 MeshRenderer PaoMR;

	 void Start()
	{
		JiGuangPaoMR = JiGuangPao.GetComponent<MeshRenderer> ();
		PaoMR = Pao.GetComponent<MeshRenderer> ();
	}
	 long nowTime;

	 bool isRun=false;
	bool IsRun{
		get{ return isRun;}
		set{ isRun = value;}
	}
	 void Update()
	{
		if (IsRun) {
			// DateTime ticks are 100 ns each, so 3,000,000 ticks is 0.3 s.
			if (nowTime + 3000000 < System.DateTime.Now.Ticks) {
				FireAnimPlayKuangBao ();
			}
		}
	}
	/// <summary>
	/// Repeating the same fire type only refreshes the timer, so the loop is not restarted. A new
	/// type resets the pose, raises the cannon to sorting order 192 and loops the new animation.
	/// The KuangBao type hides the laser renderer.
	/// </summary>
	public void KaiPao(FireType type)
	{
		string aniname="PuTong_KaiPao";
		switch (type) {
		case FireType.PuTong:
			aniname = "PuTong_KaiPao";
			break;
		case FireType.KuangBao:
			aniname = "KuangBao_KaiPao";
			if (JiGuangPaoMR.enabled) {
				JiGuangPaoMR.enabled = false;
			}
			break;
		case FireType.SuoDing:
			aniname = "SuoDing_KaiPao";
			break;
		}
		nowTime = System.DateTime.Now.Ticks;
		if (OldAnimname == aniname) {
			return;
		}
		OldAnimname = aniname;

		if (!Pao.gameObject.activeSelf)
		{
			Pao.gameObject.SetActive(true);
		}
		if (!PaoMR.enabled)
		{
			PaoMR.enabled=true;
		}
		if (!Pao.enabled)
		{
			Pao.enabled=true;
		}
		if (PaoMR.sortingOrder != 192) {
			PaoMR.sortingOrder = 192;
		}
		Pao.skeleton.SetToSetupPose ();
		Pao.state.ClearTracks
		();
		Pao.state.SetAnimation(0,aniname,true);
		IsRun = true;
	}

	public void SetDaiJi()
	{
		Pao.state.SetAnimation(0,"PaoGuan_DaiJi",true);
			OldAnimname="PaoGuan_DaiJi";
	}

	/// <summary>
	/// Returns early only when the cannon is visible and already idle. Otherwise it idles the
	/// cannon, stops the timer, restores the laser renderer and drops the cannon to order 190.
	/// </summary>
	public void FireAnimPlayKuangBao()
	{
		if (PaoMR != null && PaoMR.enabled && OldAnimname == "PaoGuan_DaiJi") {
			return;		
		}

		SetDaiJi ();
		IsRun = false;
		if (JiGuangPaoMR != null && !JiGuangPaoMR.enabled) {
			JiGuangPaoMR.enabled = true;
		}
		if (PaoMR) {
			PaoMR.sortingOrder=190;
		}
	}
}
