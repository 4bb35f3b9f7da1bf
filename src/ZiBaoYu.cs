/*
 * Switches all hit effects on or off together and reports how long they play; on death it shows a
 * separate effect that a coroutine hides two seconds later.
 */
using System.Collections;
using UnityEngine;

public class ZiBaoYu : SOLMEREN.GameBuyu.FishBase
{
	public GameObject[] AttackedGameObjects;

	public GameObject deadFX;
    
	public ZiBaoYu()
	{
	}

	protected override void _init()
	{
		base._init();
		for (int i = 0; i < this.AttackedGameObjects.Length; i++)
		{
			this.AttackedGameObjects[i].SetActive(false);
		}
	}

	public override float FishAttacked(bool isTrue)
	{
		float num = 0f;
		for (int i = 0; i < this.AttackedGameObjects.Length; i++)
		{
			this.AttackedGameObjects[i].SetActive(isTrue);
			// Keeps the largest particle length seen, so the result is the longest of all hit
			// effects, or 0 when the array is empty.
			num = ((SOLMEREN.Lib.FxUtil.ParticleSystemLength(this.AttackedGameObjects[i]) <= num) ? num : SOLMEREN.Lib.FxUtil.ParticleSystemLength(this.AttackedGameObjects[i]));
		}
		return num;
	}

	public override void BeforeDead()
	{
		this.deadFX.SetActive(true);
		base.StartCoroutine(this.HideDeadFX());
	}

	private IEnumerator HideDeadFX()
	{
		yield return new WaitForSeconds(2f);
		this.deadFX.SetActive(false);
		yield break;
	}
}
