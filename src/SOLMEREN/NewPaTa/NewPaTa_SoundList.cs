/*
 * Plays this mode's sound effects by copying the clip from a named child of the one scene instance
 * that Start records. Each Play wrapper passes a fixed child name, no delay, full volume and no
 * loop. Play builds a new GameObject per call and adds its AudioSource to NewPaTaModel's list, so
 * SetAudioSourcePlay can stop it. For non-looping sounds, Play also schedules the source to be
 * removed and destroyed after the clip's length. The music setting is checked through the
 * controller at play time, and a muted call still plays at zero volume.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.NewPaTa
{
	public class NewPaTa_SoundList : MonoBehaviour 
	{	
		private static NewPaTa_SoundList instance;

		// Use this for initialization
		void Start () 
		{
			// Every static Play call reads this field, which stays null until this Start has run.
			instance = this;
		}

		/// <summary>
		/// Enables or disables the background source, and stops every tracked effect when sound is
		/// turned off. Turning sound back on does not restart effects that were stopped.
		/// </summary>
		public static void SetAudioSourcePlay(bool isSoundOpen)
		{
			if (null != NewPaTaModel.Instance.bgmAudio) {
				NewPaTaModel.Instance.bgmAudio.enabled = isSoundOpen;
			}
			for(int i=0; i<NewPaTaModel.Instance.SoundAudioSourceList.Count; i++)
			{
				if(!isSoundOpen)
				{
					NewPaTaModel.Instance.SoundAudioSourceList [i].Stop ();
				}
			}
		}

		public static void PlayBgm1()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_pk_bgm1",0f,1f,false);
		}

		public static void PlayBgm2()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_pk_bgm2",0f,1f,false);
		}

		public static void PlayBgm3()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_qj_bgm1",0f,1f,false);
		}

		public static void PlayPut_box()
		{
			NewPaTa_SoundList.Play("NewPaTa_fang_box",0f,1f,false);
		}

		public static void PlayOpenBox()
		{
			NewPaTa_SoundList.Play("NewPaTa_open_box",0f,1f,false);
		}

		public static void PlayUnlocked()
		{
			NewPaTa_SoundList.Play("NewPaTa_unlocked",0f,1f,false);
		}

		public static void PlayFightUp()
		{
			NewPaTa_SoundList.Play("NewPaTa_fightUp",0f,1f,false);
		}

		public static void PlayClean()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_clean_use",0f,1f,false);
		}

		public static void PlayShield()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_shield_use",0f,1f,false);
		}
			
		public static void PlayLife()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_life_use",0f,1f,false);
		}

		public static void PlayOpenFuBen()
		{
			NewPaTa_SoundList.Play("NewPaTa_open_fuben",0f,1f,false);
		}

		public static void PlayShanDianLian()
		{
			NewPaTa_SoundList.Play("NewPaTa_shandianlian",0f,1f,false);
		}



		public static void PlayGetGift()
		{
			NewPaTa_SoundList.Play("NewPaTa_stc_gateway_award",0f,1f,false);
		}

		public static void PlayResult()
		{
			NewPaTa_SoundList.Play("NewPaTa_stc_result_win",0f,1f,false);
		}

		public static void PlayMainUi()
		{
			NewPaTa_SoundList.Play("NewPaTa_stc_ui_in",0f,1f,false);
		}

		public static void PlayUp()
		{
			NewPaTa_SoundList.Play("NewPaTa_up",0f,1f,false);
		}

		public static void PlayLevelUp()
		{
			NewPaTa_SoundList.Play("NewPaTa_levelup",0f,1f,false);
		}

		public static void PlayStar()
		{
			NewPaTa_SoundList.Play("NewPaTa_xingxing",0f,1f,false);
		}

		public static void PlayDragon()
		{
			NewPaTa_SoundList.Play("NewPaTa_dragon",0f,1f,false);
		}

		public static void PlayChangeFuBen()
		{
			NewPaTa_SoundList.Play("NewPaTa_fuben_qiehuan",0f,1f,false);
		}
			
		public static void PlayKZXX()
		{
			NewPaTa_SoundList.Play("NewPaTa_guildmahjh_A01",0f,1f,false);
		}

		public static void PlayXYLS()
		{
			NewPaTa_SoundList.Play("NewPaTa_guildmahjh_C03",0f,1f,false);
		}

		/// <summary>
		/// Unlike most wrappers, this returns the source so the caller can control it. It may be
		/// null when the child or clip is missing.
		/// </summary>
		public static AudioSource PlayJXQS()
		{
			return NewPaTa_SoundList.Play("NewPaTa_hj_win",0f,1f,false);
		}

		public static void PlayZiBao()
		{
			NewPaTa_SoundList.Play("NewPaTa_hj_zibao_att",0f,1f,false);
		}
			
		public static void PlayJLTF()
		{
			NewPaTa_SoundList.Play("NewPaTa_knife",0f,1f,false);
		}

		public static void PlaySBY()
		{
			NewPaTa_SoundList.Play("NewPaTa_quildmahjh_B04",0f,1f,false);
		}

		public static AudioSource PlayFSY()
		{
			return NewPaTa_SoundList.Play("NewPaTa_skills",0f,1f,false);
		}

		public static AudioSource Play(string sName,float delay = 0f,float volScaling=0.5f,bool isloop=false)
		{
			// Returns null when the instance has no child with this name.
			if(instance.transform.Find(sName)==null)
			{
				return null;
			}
			AudioSource origin = instance.transform.Find (sName).GetComponent<AudioSource>();
			// Muting forces the volume to 0 instead of skipping playback. The call still returns a
			// playing source, and cleanup still runs.
			bool isMusicOpen = NewPaTaController.Instance.GetIsMusicOpen ();
			if (!isMusicOpen) {
				volScaling = 0f;
			}


			// A new GameObject per call lets overlapping plays of the same sound run without
			// cutting each other off.
			GameObject go = new GameObject ();
			AudioSource Sound01 = go.AddComponent<AudioSource> ();
			Sound01.clip = origin.clip;
			// A child with no clip gets its temporary object destroyed before anything is added to
			// the list.
			if (Sound01.clip == null) {
				UnityEngine.Object.Destroy (go);
				return null;
			}
			Sound01.playOnAwake = false;
			Sound01.loop = isloop;
			Sound01.volume = volScaling;
			Sound01.PlayDelayed (delay);
			Sound01.gameObject.name = origin.name;

			NewPaTaModel.Instance.SoundAudioSourceList.Add (Sound01);

			 // Looping sounds are neither removed from the list nor destroyed here.
			 if(!isloop)
			 {			
				// Runs clip.length seconds after this call. The Sound01 check uses Unity's
				// destroyed-object test, so a source that was already destroyed is skipped.
				GlobalTaskQueue.AddTask (() => {
					if(Sound01)
					{
						NewPaTaModel.Instance.SoundAudioSourceList.Remove(Sound01);
						if(Sound01.gameObject)
						{
							UnityEngine.Object.Destroy(Sound01.gameObject);
						}
					}
			 	},Sound01.clip.length, string.Empty);
			 }
			return Sound01;
		}

		/// <summary>
		/// Flips the current music flag, stores it as 1 or 0 under "NewPaTa_Music", and applies it
		/// to the current sources.
		/// </summary>
		private void OnMusic(GameObject go)
		{
			bool sBgMusic = NewPaTaController.Instance.GetIsMusicOpen();	
			bool flag = !sBgMusic;
			YStorage.SetInt("NewPaTa_Music", flag ? 1 : 0);
			NewPaTa_SoundList.SetAudioSourcePlay (flag);
		}
	}
}
