/*
 * Plays LongGong sound effects by loading an AudioSource object named "SoundList/" plus the sound
 * name from GOManager.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.LongGong.Model
{
	public static class SoundLongGong
	{
		static string basePath = "Buyu/sound/";

		public static void PlayHuoJianQiang()
		{
			PlaySound("huojianqiang");
		}

		public static void PlayQianKunQuan()
		{
			PlaySound("qiankunquan");
		}


		public static void PlayLingLongTa()
		{
			PlaySound("linglongta");
		}

		public static void PlayJinGuBang()
		{
			PlaySound("jingubang");
		}


		/// <summary>
		/// The delay is passed unchanged to Sound.PlayPrefab; the named object must exist and carry
		/// an AudioSource component.
		/// </summary>
		public static void PlaySound(string sName, float delay = 0)
		{
			Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(),delay);
		}
	}
}
