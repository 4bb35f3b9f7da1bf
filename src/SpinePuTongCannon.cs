/*
 * Loops a cannon's fire animation while shots keep arriving and falls back to the looping idle
 * animation after a short pause. PlayKaiPaoAnimation stamps the time on each shot, and Update
 * checks that time every frame.
 */
using UnityEngine;
using Spine.Unity;

public class SpinePuTongCannon : MonoBehaviour 
{
	public SkeletonAnimation Pao;
	public ParticleSystem SpineEffect;

	string OldAnimname=string.Empty;

	void Start()
	{
		if (SpineEffect != null)
			SpineEffect.Play();
	}


	long nowTime;

	bool isRun=false;
	void Update()
	{
		if (isRun) {
			// 299999 ticks of 100 ns is just under 0.03 s without a new shot.
			if (nowTime + 299999 < System.DateTime.Now.Ticks) {
				PlayIdelAnimation ();
			}
		}
	}

	string GetAnimalStatus(SpineAnimationType sat)
	{
		string str="PuTong_XunHuan";

		switch (sat)
		{
		case (SpineAnimationType.Idel):
			str="PuTong_XunHuan";
			break;
			
		case (SpineAnimationType.KaiPao):
			str="PuTong_KaiPao";
			break;
		
		}
		return str;
	}

	/// <summary>
	/// Only the first shot after idle resets the pose and clears tracks; later shots just refresh
	/// the timer.
	/// </summary>
	public void PlayKaiPaoAnimation()
	{

		string aniname = GetAnimalStatus(SpineAnimationType.KaiPao);

		nowTime = System.DateTime.Now.Ticks;
		if (OldAnimname == aniname) {
			return;		
		}

		OldAnimname = aniname;

		Pao.skeleton.SetToSetupPose ();
		Pao.state.ClearTracks
		();
		Pao.state.SetAnimation(0,aniname,true);
		isRun = true;
	}

	/// <summary>
	/// Switches without clearing tracks or resetting the pose, and turns off the timer check.
	/// </summary>
	public void PlayIdelAnimation()
	{
		if (OldAnimname == GetAnimalStatus(SpineAnimationType.Idel)) {
			return;			
		}
		Pao.state.SetAnimation(0,GetAnimalStatus(SpineAnimationType.Idel),true);
		OldAnimname = GetAnimalStatus(SpineAnimationType.Idel);
		isRun = false;
	}
}
