/*
 * Shows a timed speech bubble that follows the boss. Show builds the bubble from a prefab on first
 * use and keeps it in the static instance, or restarts the existing one, then sets a line from
 * contentList. Start activates the bubble and restarts a 5-second autoHide coroutine. Update
 * tracks the x of the Transform passed to SetBoss, which is held in a static field shared by every
 * bubble.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;

// boss说话气泡
public class BossSpeech : MonoBehaviour
{
	public UILabel labelContent;
	public static BossSpeech instance;

	private int lastX;
	private static Transform targetGameObject = null;

	public string[] contentList = new string[]
	{
		"小的们，赶快给我出来抢金币啦！",
		"小的们给我使劲咬！咬到金币，我们就赚到了！",
		"小心别被干掉了！要不，金币就被人类抢走了！",
		"小的们保护好我！我被干掉了，你们就一起完蛋了！",
		"告诉你们，不用技能，是打不到我的！",
		"小的们，金币赚够了，准备撤退！",
		"渺小的人类，金币还给你们吧，我们还会再来的！"
	};

	public static void Show(int contentIndex = 0, Transform target = null)
	{
		if (instance == null)
		{
			GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_BossSpeechPanel, string.Empty) as GameObject;
			GameObject go = Object.Instantiate<GameObject>(prefab);
			go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
			go.transform.localScale = Vector3.one;
			go.transform.localEulerAngles = Vector3.zero;
			instance = go.GetComponent<BossSpeech>();
		}
		else
		{
			// Unity runs Start by itself only once, so it is called directly here to reactivate
			// the bubble and restart its hide timer.
			instance.Start();
		}

		// An index at or past the end falls back to the first entry, so with 7 entries an index of
		// 9 shows entry 0.
		if (contentIndex >= instance.contentList.Length)
		{
			contentIndex = 0;
		}
		instance.labelContent.text = instance.contentList[contentIndex];
	}

	public static void SetBoss(Transform target)
	{
		targetGameObject = target;
	}

	public IEnumerator autoHide()
	{
		yield return new WaitForSeconds(5f);
		gameObject.SetActive(false);
	}

	void Start()
	{
		base.gameObject.SetActive(true);
		// StopCoroutine by name only stops coroutines that were started by name, which is why both
		// calls use the string form. Stopping first keeps a single timer, so each Show gets a full
		// 5 seconds.
		base.StopCoroutine("autoHide");
		base.StartCoroutine("autoHide");
	}

	// 跟随boss移动
	void Update()
	{
		// Position is rewritten only when the boss's whole-number x changes, and y is pinned at
		// 700 in local space.
		if (targetGameObject != null && lastX != (int)targetGameObject.localPosition.x)
		{
			lastX = (int)targetGameObject.localPosition.x;
			base.transform.localPosition = new Vector3(targetGameObject.localPosition.x, 700f);
		}
	}
}
