/*
 * Shows a big-win banner whose two labels count up to the amount won and destroys it after 4.5
 * seconds. A variant prefab is chosen for the ShenMi and JuLong modes. Each frame adds a random
 * share of the remaining gap until the amount is passed.
 */
using System;
using System.Collections;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class FaDaCaiLe : MonoBehaviour
	{
		private void Start()
		{
			base.StartCoroutine(this.lateDead());
		}

		private void Update()
		{
			if (this.currentNum <= this.num)
			{
				// The step is a tenth to a third of the gap, or 3 when that truncates to 0. So
				// both labels climb past num and then settle on num exactly.
				long num = (long)UnityEngine.Random.Range((float)((this.num - this.currentNum) / 10L), (float)((this.num - this.currentNum) / 3L));
				this.currentNum += ((num != 0L) ? num : 3L);
				this.labelNum.text = this.currentNum.ToString();
				this.labelNum_FangDa.text = this.currentNum.ToString();
			}
			else
			{
				this.labelNum.text = this.num.ToString();
				this.labelNum_FangDa.text = this.num.ToString();
			}
		}

		private IEnumerator lateDead()
		{
			yield return new WaitForSeconds(4.5f);
			// Nulling the static reference makes isShowing return false once this banner is gone.
			FaDaCaiLe.instance = null;
			UnityEngine.Object.Destroy(base.gameObject);
			yield break;
		}

		public static void Show(long num)
		{
			// A non-positive amount shows nothing and plays no sound.
			if (num <= 0L)
			{
				return;
			}
			ResPrefabEnum respath = ResPrefabEnum.Buyu_FX_FaDaCaiLe;
			// ShenMi is checked before JuLong, so if both were true the BingJing variant would be
			// used.
			if (Game.GetOne().isPlayingShenMi(GameType.NULL))
			{
				respath = ResPrefabEnum.Buyu_FX_FaDaCaiLe_BingJing;
			}
			else if (Game.GetOne().isPlayingJuLong(GameType.NULL))
			{
				respath = ResPrefabEnum.Buyu_FX_FaDaCaiLe_LongJing;
			}
			GameObject gameObject = ResManager.Load(respath);
			FaDaCaiLe.instance = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			FaDaCaiLe.instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
			FaDaCaiLe.instance.transform.localPosition = Vector3.zero;
			FaDaCaiLe.instance.transform.localScale = Vector3.one;
			FaDaCaiLe.instance.transform.localEulerAngles = Vector3.zero;
			FaDaCaiLe.instance.GetComponent<FaDaCaiLe>().num = num;
			SoundCommon.PlayUnlockPaoSuccess();
		}

		public static bool isShowing()
		{
			return FaDaCaiLe.instance != null;
		}

		private long num;

		public UILabel labelNum;

		public UILabel labelNum_FangDa;

		private static GameObject instance = null;

		private long currentNum;
	}
}
