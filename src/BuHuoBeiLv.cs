/*
 * Shows a multiplier as a row of rolling digit columns and stops them one at a time, left to
 * right, on the value held by JuBaoPenController. Show creates the panel and layers it. Start sets
 * every column spinning, gives each column its target digit, and 2.5 seconds later lets the first
 * column stop. Each column posts LaBaJiTingZhi when it lands, and TingZhiCallBack answers by
 * releasing the next column. After the last column lands, the panel waits and then asks the
 * controller to close it. Sound is set up and played only for the user the multiplier belongs to.
 */
using SOLMEREN;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.Set;
using SOLMEREN.UserInfo;
using System;
using System.Collections;
using UnityEngine;

public class BuHuoBeiLv : MonoBehaviour
{
	/// <summary>
	/// Static flag shared with every BuHuoBeiLv_ScrollColumn. A column may only settle once this is
	/// true, so it stays false for the first 2.5 seconds of spinning.
	/// </summary>
	public static bool isBeginStop = false;

	public UIScrollView[] m_ScrollArr;

	private int Index;

	public static bool isBusy;

	private AudioSource sound;

	private AudioSource sound2;

	private AudioSource sound3;

	private System.Collections.Generic.List<AudioClip> lstClip = new System.Collections.Generic.List<AudioClip>();

	private bool isTrue = true;

	private bool isPlay = true;

	/// <summary>
	/// Points at the column that is currently allowed to stop. Starter sets it to 0, and each
	/// LaBaJiTingZhi event moves it one column on.
	/// </summary>
	private int mIndex
	{
		get
		{
			return this.Index;
		}
		set
		{
			this.Index = value;
		}
	}

	private void Start()
	{
		if (Singleton<JuBaoPenController>.Instance.BuHuoBeiLvID == Singleton<UserInfoModel>.Instance.Id)
		{
			AudioSource[] componentsInChildren = base.gameObject.GetComponentsInChildren<AudioSource>();
			// Reuses up to three AudioSources already on the object or its children and adds new
			// ones for any that are missing, so PlaySound has three sources to cycle through.
			this.sound = ((componentsInChildren.Length >= 1) ? componentsInChildren[0] : base.gameObject.AddComponent<AudioSource>());
			this.sound2 = ((componentsInChildren.Length >= 2) ? componentsInChildren[1] : base.gameObject.AddComponent<AudioSource>());
			this.sound3 = ((componentsInChildren.Length >= 3) ? componentsInChildren[2] : base.gameObject.AddComponent<AudioSource>());
			this.lstClip.Clear();
			// Loads clips zp_01 to zp_05 into slots 0 to 4. PlaySound uses slots 0 to 2, and
			// CloseGameObject uses slot 4.
			for (int i = 1; i <= 5; i++)
			{
				this.lstClip.Add(Resources.Load(SoundCommon.basePath + "zp_0" + i) as AudioClip);
			}
		}
		this.Starter();
		GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(this.StartStop), 2.5f, string.Empty);
	}

	public static BuHuoBeiLv Show(int userID, Transform pos)
	{
		BuHuoBeiLv buHuoBeiLv = null;
		GameObject gameObject = ResManager.Load(ResPrefabEnum.BuHuoBeiLv);
		GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
		buHuoBeiLv = gameObject2.GetComponent<BuHuoBeiLv>();
		// The owner's panel is full size under the UI root. Anyone else's panel is attached to the
		// given transform at 0.44 scale.
		buHuoBeiLv.transform.parent = ((userID != Singleton<UserInfoModel>.Instance.Id) ? pos : GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform);
		buHuoBeiLv.transform.localPosition = Vector3.zero;
		buHuoBeiLv.transform.localScale = ((userID != Singleton<UserInfoModel>.Instance.Id) ? (Vector3.one * 0.44f) : Vector3.one);
		buHuoBeiLv.transform.localEulerAngles = Vector3.zero;
		gameObject2.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
		gameObject2.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
		// Column panels are layered from the current max depth. With a max depth of 20 and three
		// columns, their depths become 20, 21, 22 and their sorting orders 21, 21, 22.
		for (int i = 0; i < buHuoBeiLv.m_ScrollArr.Length; i++)
		{
			buHuoBeiLv.m_ScrollArr[i].GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth() + ((i == 0) ? 1 : i);
			buHuoBeiLv.m_ScrollArr[i].GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + i;
		}
		return buHuoBeiLv;
	}

	private void StartStop()
	{
		BuHuoBeiLv.isBeginStop = true;
		this.ReturnToStop();
	}

	private void Init()
	{
		int mBuHuoBeiLv = Singleton<JuBaoPenController>.Instance.mBuHuoBeiLv;
		for (int i = 0; i < this.m_ScrollArr.Length; i++)
		{
			// Takes the i-th digit from the left of a number with as many digits as there are
			// columns. For 275 and three columns: 275/100 gives 2, 275/10%10 gives 7, and 275%10
			// gives 5. Extra leading digits are dropped, so 1275 also shows 275.
			this.m_ScrollArr[i].transform.GetComponent<BuHuoBeiLv_ScrollColumn>().scrollIndex = (int)((double)(mBuHuoBeiLv / (int)Math.Pow(10.0, (double)(this.m_ScrollArr.Length - 1 - i))) % 10.0);
		}
	}

	private void ReturnToStop()
	{
		BuHuoBeiLv.isBusy = true;
		// Only the first column is released directly. Each later column is released by
		// TingZhiCallBack when the previous column posts its stop event.
		if (this.m_ScrollArr.Length > 0)
		{
			this.m_ScrollArr[this.mIndex].transform.GetComponent<BuHuoBeiLv_ScrollColumn>().isReturnTo = true;
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LaBaJiTingZhi, new Callback_GameLogic_Handle(this.TingZhiCallBack));
		}
		BuHuoBeiLv.isBusy = false;
	}

	private void TingZhiCallBack(object o)
	{
		this.mIndex++;
		// Once every column has landed, the sound loop ends and the close sequence starts.
		// Otherwise the next column is released after a 0.05-second pause.
		if (this.mIndex >= this.m_ScrollArr.Length)
		{
			this.isPlay = false;
			base.StartCoroutine(this.CloseGameObject());
		}
		else
		{
			base.StartCoroutine(this.Stop(this.mIndex));
		}
	}

	private void OnDestroy()
	{
		// Removes the handler added in ReturnToStop, so a destroyed panel no longer receives stop
		// events from the columns.
		SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LaBaJiTingZhi, new Callback_GameLogic_Handle(this.TingZhiCallBack));
	}

	private IEnumerator Stop(int i)
	{
		yield return new WaitForSeconds(0.05f);
		this.m_ScrollArr[i].transform.GetComponent<BuHuoBeiLv_ScrollColumn>().isReturnTo = true;
		yield break;
	}

	private IEnumerator CloseGameObject()
	{
		bool isOn = SetPanel.GetSoundSwith();
		// For the owner with sound switched on, the three spinning sources are silenced and the
		// fifth clip plays once.
		if (isOn && Singleton<JuBaoPenController>.Instance.BuHuoBeiLvID == Singleton<UserInfoModel>.Instance.Id)
		{
			this.sound2.Stop();
			this.sound3.Stop();
			this.sound.Stop();
			this.sound.clip = this.lstClip[4];
			this.sound.loop = false;
			this.sound.Play();
		}
		// The owner sees the result for 3 seconds and other players for 1.5 seconds before
		// CloseBuHuoBeiLvPanel is called.
		yield return new WaitForSeconds((Singleton<JuBaoPenController>.Instance.BuHuoBeiLvID != Singleton<UserInfoModel>.Instance.Id) ? 1.5f : 3f);
		Singleton<JuBaoPenController>.Instance.CloseBuHuoBeiLvPanel();
		yield break;
	}

	private void Starter()
	{
		this.mIndex = 0;
		BuHuoBeiLv.isBeginStop = false;
		for (int i = 0; i < this.m_ScrollArr.Length; i++)
		{
			// Column 0 starts at once and the others start after 0.1 seconds (see SetMove).
			this.m_ScrollArr[i].transform.GetComponent<BuHuoBeiLv_ScrollColumn>().SetMove(i);
		}
		if (Singleton<JuBaoPenController>.Instance.BuHuoBeiLvID == Singleton<UserInfoModel>.Instance.Id)
		{
			base.StartCoroutine(this.PlaySound());
		}
		this.Init();
	}

	private IEnumerator PlaySound()
	{
		bool isOn = SetPanel.GetSoundSwith();
		// With sound off, the loop is skipped and no clip is assigned.
		if (!isOn)
		{
			yield break;
		}
		this.sound.clip = this.lstClip[0];
		this.sound2.clip = this.lstClip[1];
		this.sound3.clip = this.lstClip[2];
		// Plays the three sources in turn, 0.07 seconds apart, until TingZhiCallBack clears isPlay
		// after the last column lands.
		while (this.isPlay)
		{
			this.sound.Play();
			yield return new WaitForSeconds(0.07f);
			this.sound2.Play();
			yield return new WaitForSeconds(0.07f);
			this.sound3.Play();
			yield return new WaitForSeconds(0.07f);
		}
		yield break;
	}

	public void Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
