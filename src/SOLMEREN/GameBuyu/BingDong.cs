/*
 * Shows the freeze effect and keeps every fish frozen for the duration stored in BingDongTime.
 * Show has two paths. When SetPanel.GetEffectSwith returns false, it freezes the fish and queues a
 * global task to unfreeze them, with no visual. Otherwise it creates one effect prefab under the
 * 2D UI and keeps it in the static _instance, and a repeat call restarts that instance's timer.
 * When the timer ends, the instance destroys itself, clears the shared freeze state and unfreezes
 * the fish.
 */
using UnityEngine;
using System.Collections;

namespace SOLMEREN.GameBuyu {
public class BingDong : MonoBehaviour {
	private static BingDong _instance;

    private static float BingDongTime = 10;
	void Start () {
        // This overwrites the shared static, so later non-visual Show calls use this duration too;
        // until a first instance starts, they use the initial 10.
        BingDongTime = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(302).LastTime;
		// The coroutine is started by its name so that Show can stop and restart it by the same
		// string.
		StartCoroutine ("lateDestroy");
	}
	
	IEnumerator lateDestroy()
	{
		yield return new WaitForSeconds(BingDongTime);
        Destroy(gameObject);
        // _instance is cleared after the destroy, so the next Show builds a new prefab instead of
        // reusing this one.
        _instance = null;
        Singleton<SkillModel>.Instance.isBingDong = false;
        Singleton<FishManager>.Instance.FreezeAllFishes(false);
    }

    private static SOLMEREN.Lib.GlobalTaskQueue.DelegateTask freezeTask = null;

    public static void Show()
	{
		if (!SOLMEREN.Set.SetPanel.GetEffectSwith())
		{
			Singleton<FishManager>.Instance.FreezeAllFishes(true);
			SOLMEREN.Lib.GlobalTaskQueue.AddTask(()=>{
				Singleton<FishManager>.Instance.FreezeAllFishes(false);
			}, BingDongTime);
            return;
		}



        if (_instance != null)
		{
			// Restarting resets the full wait. A second freeze 4 seconds into a 10-second one ends
			// at 14 seconds, not 10.
			_instance.StopCoroutine("lateDestroy");
			_instance.StartCoroutine("lateDestroy");
			return;
		}
		// 冻结所有鱼
		Singleton<FishManager>.Instance.FreezeAllFishes(true);
		GameObject go = ResManager.Load(ResPrefabEnum.Fx_BingDong);
		GameObject prefab_ = GameObject.Instantiate(go);
		prefab_.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
		prefab_.transform.localPosition = Vector3.zero;
		prefab_.transform.localScale = Vector3.one;
		prefab_.transform.localEulerAngles = Vector3.zero;
		// Start has not run yet at this point, so BingDongTime is refreshed from config only after
		// this frame.
		_instance = prefab_.GetComponent<BingDong>();
		UIManager.RChangeSortOrder(prefab_.transform, 150);
		SOLMEREN.Common.Model.SoundCommon.PlayIce();
	}
	
	public static void mustDestory()
	{
		if (_instance != null)
		{
			// Unlike the timer end, this neither unfreezes fish nor resets isBingDong.
			Destroy(_instance.gameObject);
		    _instance = null;
		}
	}
}
}
