/*
 * Shows the wheel reward for a wheel fish kill. A trail effect flies from the fish to the winner's
 * cannon; the local player then sees a two-ring wheel spin, while other players only get a tip on
 * their cannon. UpPanelView starts this and uses the position set earlier by SetFishDiedPos, and
 * Update moves the trail and branches when it arrives. The local sequence is a chain of Invoke
 * calls by method name: outer ring, selected item, inner ring, selected multiplier, score.
 * Renaming any step silently breaks the chain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZhuanPanYuPanel : MonoBehaviour
{
	static ZhuanPanYuPanel self = null;

	public Transform FishParent;
	public GameObject[] ZhuanPanelViews;

	public UISprite[] ItemIcons;
	public UILabel[] ItemCounts;
	public UISprite[] MulNums;
	public UISprite[] MulAdds;

	public GameObject OutParent;
	public GameObject InParent;
	public GameObject OutSelect;
	public GameObject InSelect;
	public GameObject OutSelectEffect;
	public GameObject InSelectEffect;
	public TweenPosition ZhuanPanTweenPos;
	public TweenScale IconTweenScale;
	public TweenScale MulTweenScale;
	public GameObject LiuXingEffect;
	public ParticleSystem[] LiuXingEffects;
	public AudioSource ZhuanPanMusic;

	/// <summary>
	/// Interval at which Update replays the tick sound while inZpMusic is set.
	/// </summary>
	float musicUpTime = 0.08f;

	bool inZpMusic=false;
	float musicTime;

	int nowUid=0;
	long nowScore=0;
	Msg.ZhuanPanFish nowFishData;

	List<int> itemIds = new List<int>();
	List<int> itemNums = new List<int>();
	List<string> mulDatas = new List<string>();

	int endInCout=0;
	int endMulCount=0;
	float endOutAngle=0f;
	int endItemCount=0;

	public int startSpeed = 960;
	public float userTime = 3f;
	public float nowAddMoveTime=0f;

	private float speedAngle = 1 * 24;
	float upSpeedAngleTime=0f;

	private bool isStop = true;

	float addSpeed = 0f;

	private Vector3 moveSpeed = Vector3.one;
	private Vector3 startMovePos = Vector3.one;
	float nowAngle=0f;
	public static ZhuanPanYuPanel Instance{
		get{ return self;}
	}
	// Use this for initialization
	void Awake()
	{
		// Starts hidden; OpenZhuanAni shows the wheel view.
		self = this;
		ZhuanPanelViews[0].SetActive(false);
		addSpeed = startSpeed / userTime;
	}


	int nowSate=0;
	bool inLiuXingMove=false;
	float nowMoveTime;
	float moveUpTime=1.8f;
	/// <summary>
	/// Moves the trail linearly from startMovePos to the cannon over moveUpTime, then branches on
	/// whether nowUid is the local player. Separately, while inZpMusic is set, the clip restarts
	/// every 0.08 s to give a ticking sound.
	/// </summary>
	void Update()
	{
		if (inLiuXingMove) {
			if (Time.time - nowMoveTime < moveUpTime) {
				LiuXingEffect.transform.localPosition = startMovePos + (Time.time - nowMoveTime) * (moveSpeed / moveUpTime);
			} else {
				inLiuXingMove = false;
				if (!SOLMEREN.UserInfo.UserInfoModel.Instance.IsMyself(nowUid))
				{	
					ShowOtherZhuanPan();
				}else{
					ShowSelfZhuanPan();
				}
			}
		}
		if (inZpMusic) {
			if (Time.time - musicTime > musicUpTime) {
				musicTime=Time.time;
				ZhuanPanMusic.Play();
			}
		}
	}

	/// <summary>
	/// Raises the selected slot 2 icon and count above their neighbours while the scale tween
	/// plays. OnPlayFinish reverses the tween after 0.5 s, and OnIconTweenPlayReverse restores
	/// depths 4 and 6.
	/// </summary>
	void PlaySelectAni()
	{
		ItemIcons[2].depth=12;
		ItemCounts[2].depth=13;
		Invoke("OnPlayFinish",0.5f);
		IconTweenScale.PlayForward();
	}

	void OnPlayFinish()
	{
		Invoke ("OnIconTweenPlayReverse",0.3f);
		IconTweenScale.PlayReverse ();
	}

	void OnIconTweenPlayReverse()
	{
		ItemIcons [2].depth = 4;
		ItemCounts [2].depth = 6;
		OutSelectEffect.SetActive(true);
		Invoke ("ShowInAni",0.25f);
	}

	/// <summary>
	/// Resets the inner ring rotation to z = 0 so every spin starts from the same angle. The spin
	/// runs until onInParentTweenEnd at 3.1 s, and onUpMusic stops the ticking after 2 s.
	/// </summary>
	void ShowInAni()
	{
		OutSelect.SetActive(true);

		TweenRotation tr = InParent.GetComponent<TweenRotation>();
		InParent.transform.localEulerAngles = new Vector3 (InParent.transform.localEulerAngles.x, InParent.transform.localEulerAngles.y, 0f);
		tr.ResetToBeginning ();
		tr.PlayForward ();
		Invoke("onInParentTweenEnd",3.1f);
		ZhuanPanMusic.clip = Resources.Load(SOLMEREN.Common.Model.SoundCommon.basePath + "zp_01") as AudioClip;
		ZhuanPanMusic.loop = false;
		ZhuanPanMusic.Play();

		inZpMusic=true;
		Invoke ("onUpMusic",2f);

		InParent.SetActive(true);

	}

	void onInParentTweenEnd()
	{
		ZhuanPanMusic.Stop();
		ZhuanPanMusic.clip = Resources.Load(SOLMEREN.Common.Model.SoundCommon.basePath + "zp_05") as AudioClip;
		ZhuanPanMusic.loop = false;
		ZhuanPanMusic.Play();
		PlayInSelectAni ();
	}

	/// <summary>
	/// Same raise, scale and reverse pattern as PlaySelectAni, applied to the selected multiplier
	/// in slot 2.
	/// </summary>
	void PlayInSelectAni()
	{
		MulNums [2].depth = 12;
		MulAdds [2].depth = 12;
		Invoke ("OnPlayInSelectFinish",0.5f);
		MulTweenScale.PlayForward ();
	}

	void OnPlayInSelectFinish()
	{
		LiuXingEffect.SetActive (false);
		Invoke ("showMulTweenPlayEffect",0.3f);
		MulTweenScale.PlayReverse ();
	}

	void showMulTweenPlayEffect()
	{
		MulNums [2].depth = 7;
		MulAdds [2].depth = 7;
		InSelectEffect.SetActive (true);
		Invoke ("OnMulTweenPlayReverse",0.5f);
	}

	void OnMulTweenPlayReverse()
	{
		InSelect.SetActive (true);
		Invoke ("onShowZhuanPanTwoSelect",0.3f);
	}

	void onShowZhuanPanTwoSelect()
	{
		ZhuanPanTweenPos.duration = 0.25f;
		ZhuanPanTweenPos.PlayReverse ();
		Invoke("ShowSocreZhuanPan",0.3f);
	}

	/// <summary>
	/// Last local step: hides the wheel and passes nowScore to the cannon's score panel and the
	/// coin display.
	/// </summary>
	void ShowSocreZhuanPan()
	{
		InSelectEffect.SetActive (false);
		ZhuanPanelViews [0].SetActive (false);
		SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ShowScorePanel (nowScore, "zhuanpan", 1);
		FishSkillController.Instance.showCoin(nowUid,nowScore);
	}

	void UpItemData(int c, int uc)
	{
		string iconName = SOLMEREN.Common.CfgModel.Instance.GetItemPic (itemIds[uc], false);
		int num = itemNums[uc];
		ItemIcons [c].spriteName = iconName;
		ItemCounts [c].text = "" + num ;
	}

	/// <summary>
	/// 设置鱼的死亡位置
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetFishDiedPos(Vector3 pos)
	{
		fishDiedPos = pos;
	}
	Vector3 fishDiedPos=Vector3.zero;
	/// <summary>
	/// Setting a parent keeps world position. So placing the trail at the cannon tip and then
	/// moving it under this panel gives the tip in panel space, tmpPos; the same trick turns
	/// fishDiedPos into startMovePos. With a screen height of 1080, a distance under 324 takes 0.8
	/// s, under 648 takes 1.2 s, and anything longer takes 1.8 s.
	/// </summary>
	public void UpPanelView(Msg.ZhuanPanFish fishData,int uid)
	{
		nowUid=uid;
		nowScore = fishData.TotalValue;

		LiuXingEffect.SetActive (true);
		UISprite paoUI = SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ZhuanPaneTip;
		LiuXingEffect.transform.parent = paoUI.transform;
		LiuXingEffect.transform.localPosition = Vector3.zero;

		LiuXingEffect.transform.parent = this.transform;
		Vector3 tmpPos = LiuXingEffect.transform.localPosition;

		if (FishParent != null) {
			LiuXingEffect.transform.parent = FishParent;
			LiuXingEffect.transform.localPosition = fishDiedPos;
			LiuXingEffect.transform.parent = this.transform;
			startMovePos = LiuXingEffect.transform.localPosition;

			float dis = (tmpPos-startMovePos).magnitude;
			if (dis < Screen.height * 0.3) {
				moveUpTime = 0.8f;
			} else if (dis < Screen.height * 0.6) {
				moveUpTime = 1.2f;
			} else {
				moveUpTime = 1.8f;
			}

			moveSpeed = tmpPos - startMovePos;
		}
		nowMoveTime = Time.time;
		inLiuXingMove = true;

		if(!SOLMEREN.UserInfo.UserInfoModel.Instance.IsMyself(nowUid))
			return;

		// OutInfo holds '|'-separated "id:count" pairs and InInfo holds '|'-separated multiplier
		// names. Item OutValue and multiplier InValue go into slot 2, the slot the animations
		// highlight.
		string[] itmes = fishData.OutInfo.Split('|');
		string[] datas = fishData.InInfo.Split('|');

		itemIds = new List<int>();
		itemNums = new List<int>();
		mulDatas = new List<string>();

		for(int i = 0;i < itmes.Length;i ++)
		{
			string[] ids = itmes[i].Split(':');
			itemIds.Add(int.Parse(ids[0]));
			itemNums.Add(int.Parse(ids[1]));

			if(i == fishData.OutValue)
			{
				UpItemData(2,i);
			}
		}

		int itemLenght = itemIds.Count;
		// The other slots repeat items in a cycle: with 3 items and 5 slots, slots 0, 1, 3 and 4
		// show items 0, 1, 0 and 1.
		for(int i = 0;i < ItemIcons.Length;i++)
		{
			if(i != 2)
				UpItemData(i,i%itemLenght);
		}

		for(int i = 0;i < datas.Length;i++)
		{
			mulDatas.Add(datas[i]);

			if(i == fishData.InValue)
			{
				MulNums[2].spriteName = "z_combo_"+datas[i];
			}
		}

		itemLenght = mulDatas.Count;
		for(int i = 0;i < MulNums.Length;i++)
		{
			if(i != 2)
				MulNums[i].spriteName = "z_combo_"+datas[i%itemLenght];
		}
	}

	void ShowSelfZhuanPan()
	{
		ZhuanPanTweenPos.duration = 0.3f;
		ZhuanPanTweenPos.PlayForward ();

		Invoke ("OpenZhuanAni",0.3f);
	}

	/// <summary>
	/// Resets the outer ring to z = 0 and hides the selection markers and inner ring. The tick
	/// music loops for 2 s, and the outer spin hands off to onOutParentTweenEnd after 3.1 s.
	/// </summary>
	void OpenZhuanAni()
	{
		ZhuanPanelViews[0].SetActive(true);
		TweenRotation tr = OutParent.GetComponent<TweenRotation>();
		OutParent.transform.localEulerAngles = new Vector3 (OutParent.transform.localEulerAngles.x, OutParent.transform.localEulerAngles.y, 0f);
		tr.ResetToBeginning ();
		tr.PlayForward ();
		ZhuanPanMusic.clip = Resources.Load(SOLMEREN.Common.Model.SoundCommon.basePath + "zp_01") as AudioClip;

		ZhuanPanMusic.loop = true;
		ZhuanPanMusic.volume = 1f;
		ZhuanPanMusic.Play ();
		inZpMusic=true;
		speedAngle = (int)startSpeed;
		OutSelect.SetActive (false);
		OutSelectEffect.SetActive (false);
		InSelect.SetActive (false);
		InParent.SetActive (false);
		Invoke ("onUpMusic", 2f);
		Invoke("onOutParentTweenEnd",3.1f);
	}

	/// <summary>
	/// Ends the replays in Update; the clip loaded here is not played in this method.
	/// </summary>
	void onUpMusic()
	{
		inZpMusic=false;
		ZhuanPanMusic.clip = Resources.Load(SOLMEREN.Common.Model.SoundCommon.basePath + "zp_03") as AudioClip;
	}

	void onOutParentTweenEnd()
	{
		ZhuanPanMusic.Stop();
		ZhuanPanMusic.clip = Resources.Load(SOLMEREN.Common.Model.SoundCommon.basePath + "zp_04") as AudioClip;
		ZhuanPanMusic.loop = false;
		ZhuanPanMusic.Play();
		PlaySelectAni ();
	}

	/// <summary>
	/// Other players see only the tip on their cannon, and their score and coins appear after a
	/// fixed 7 s.
	/// </summary>
	void ShowOtherZhuanPan()
	{
		if(SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ZhuanPaneTip != null)
		{
			SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ZhuanPaneTip.gameObject.SetActive(true);
		}
		Invoke ("ShowOtherSocreZhuanPan",7f);
	}

	void ShowOtherSocreZhuanPan()
	{
		LiuXingEffect.SetActive (false);
		if(SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ZhuanPaneTip != null)
		{
			SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ZhuanPaneTip.gameObject.SetActive(false);
		}
		SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)nowUid).ShowScorePanel (nowScore, "zhuanpan", 1);
		FishSkillController.Instance.showCoin(nowUid,nowScore);
	}

	/// <summary>
	/// Clears the static field so Instance does not return a destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		self = null;
	}
}
