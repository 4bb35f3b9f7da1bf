/*
 * Plays the tower mode's sounds by name from prefabs under "SoundList/". The three BGM methods
 * first stop every background source that was tracked before, then start the new track looping and
 * store its source under its own key, so only the newest BGM keeps playing. The other methods fire
 * one-shot effects, some after a short delay, and their sources are not tracked.
 */
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;
namespace Demo.PaTa.Model
{
public static class SoundPaTa
{
    /// <summary>
    /// Holds the last source started for each BGM key; a null entry is skipped when stopping.
    /// </summary>
    static Dictionary<string, AudioSource> bgms = new Dictionary<string, AudioSource>() {};

    public static void PlayMainBGM()
    {
        foreach (AudioSource s in bgms.Values)
        {
            if (s != null)
            {
                s.Stop();
            }
        }
        bgms["mainbgm"] = PlaySound("mainbgm", 0, true);
    }

    public static void PlayBossBGM()
    {
        foreach (AudioSource s in bgms.Values)
        {
            if (s != null)
            {
                s.Stop();
            }
        }
        bgms["bossbgm"] = PlaySound("bossbgm", 0, true);
    }

    public static void PlayNormalBGM()
    {
        foreach (AudioSource s in bgms.Values)
        {
            if (s != null)
            {
                s.Stop();
            }
        }
        bgms["normalbgm"] = PlaySound("normalbgm", 0, true);
    }


    public static void PlayBegin()
    {
        PlaySound("begin", 0, false);
    }
    public static void PlayTaskFail()
    {
        PlaySound("taskfail", 0, false);
    }
    public static void PlayTaskCompelete()
    {
        PlaySound("taskcomp", 0.3f, false);
    }
    public static void PlayGongXiTongGuan()
    {
        PlaySound("gongxitongguan", 0, false);
    }
    public static void PlayOpenBox()
    {
        PlaySound("openbox2", 0, false);
    }
	public static void PlayYaoShaiZi()
	{
        PlaySound("yashaizi", 0.5f, false);
	}
	
    public static void PlayYaZhong()
    {
        PlaySound("yazhong", 0, false);
    }
    public static void PlayChuanSong()
    {
		PlaySound("chuansong", 0.5f ,false);
    }
    public static void PlayMoveUp()
    {
        PlaySound("moveup", 0, false);
    }


    public static AudioSource PlaySound(string sName, float delay = 0, bool isLoop = false)
    {
        // Looks up the sound prefab by path and hands its AudioSource to Sound.PlayPrefab with the
        // delay, 1 and the loop flag.
        return Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay, 1, isLoop);
    }





}
}
