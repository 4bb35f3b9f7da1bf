/*
 * Plays background music on its own GameObject's AudioSource, switching between a playlist of
 * clips and three special clips for boss and race phases. The static methods reach the component
 * through the static instance GameObject that Start sets, so they do nothing before Start has run.
 * Each clip change first sets the volume: the clip's own volume when the music setting is on, zero
 * when it is off. CurrentBGM keeps the playlist position, so each stop method returns to that
 * track.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo.Common.View{
public class BGMAudio : MonoBehaviour
{
	public AudioClip[] BGM;
	public float[] BGMVolume;
	int CurrentBGM;
	public static GameObject instance = null;
	
	public AudioClip BossLaixi;
	public float BossLaixiVolume = 1;
	
	public AudioClip RaceBaoMing;
	public float RaceBaoMingVolume = 1;
	
	public AudioClip Racing;
	public float RacingVolume = 1;
	
	// Use this for initialization
	void Start () 
	{
		instance = this.gameObject;
		if(Main.IsBuyuGaming() && Game.GetOne().isPlayingDuiKangType())
		{
		    startRacing();
		    return;
		}else{
			// Random.Range with int arguments excludes the upper bound, so with 3 clips the index
			// is 0, 1 or 2.
			ChangeBGM(Random.Range(0,BGM.Length));	
		}
	}
	
	public static void trunBGM()
	{
	    // With only one clip there is nothing to rotate to. Otherwise the index wraps, so with 3
	    // clips the sequence is 0→1→2→0.
	    if(instance != null && getOne().BGM.Length > 1)
		{
			if(getOne().CurrentBGM < getOne().BGM.Length-1)
			    getOne().ChangeBGM(getOne().CurrentBGM+1);
			else 
				getOne().ChangeBGM(0);
		}
	}
	
	static BGMAudio getOne()
	{
		return instance.GetComponent<BGMAudio>();
	}
	
	void ChangeBGM(int index)
	{
		CurrentBGM = index;
		
		// BGMVolume is read at the same index as BGM, so it needs at least as many entries.
		this.gameObject.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? BGMVolume[index] : 0;
		ChangeBGM(BGM[index]);
	}
	
	void ChangeBGM(AudioClip Clip)
	{
		// If the clip is already loaded, the method returns without calling Play, so the track
		// keeps its playback position. A volume change made by the caller still applies.
		if(this.gameObject.GetComponent<AudioSource>().clip == Clip)
	    {
		    return;
	    }else{
	    	this.gameObject.GetComponent<AudioSource>().clip = Clip;
	    	this.gameObject.GetComponent<AudioSource>().Play();
	    }
	}
	
	public static void startBossLaixi()
	{
		if(instance != null)
		{
		    instance.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? getOne().BossLaixiVolume : 0;
		    getOne().ChangeBGM(getOne().BossLaixi);
		}
	}
	
	public static void stopBossLaixi()
	{
		if(instance != null)
		{
			// Going through the index overload restores the playlist track's volume as well as its
			// clip.
			getOne().ChangeBGM(getOne().CurrentBGM);
		}
	}
	
	public static void startRacing()
	{
		if(instance != null)
		{
		    instance.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? getOne().RacingVolume : 0;
		    getOne().ChangeBGM(getOne().Racing);
		}
	}
	
	public static void stopRacing()
	{
		if(instance != null)
		{
			getOne().ChangeBGM(getOne().CurrentBGM);
		}
	}
	
	public static void startRaceBaoMing()
	{
		if(instance != null)
		{
		    instance.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? getOne().RaceBaoMingVolume : 0;
		    getOne().ChangeBGM(getOne().RaceBaoMing);
		}
	}
	
	public static void stopRaceBaoMing()
	{
		if(instance != null)
		{
			getOne().ChangeBGM(getOne().CurrentBGM);
		}
	}
	
	public static void turnDownBGMVolume()
	{
		if(instance != null)
		{
		    instance.GetComponent<AudioSource>().volume = 0;
		}
	}

	/// <summary>
	/// This uses the playlist track's volume even while a boss or race clip is playing.
	/// </summary>
	public static void turnUpBGMVolume()
	{
		if(instance != null)
		{
		    instance.GetComponent<AudioSource>().volume = Window_Setting.GetMusicSwith() ? getOne().BGMVolume[getOne().CurrentBGM] : 0;
		}
	}
	
	
	
}

}
