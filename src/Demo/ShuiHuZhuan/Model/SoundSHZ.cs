/*
 * Plays this game's sounds by looking up a GameObject named "SoundList/" plus a sound name through
 * GOManager and passing its AudioSource to Sound.PlayPrefab. Names are built by string
 * concatenation, so each built name must match a child object under SoundList. The two lists
 * record the sound names. resultSound is ordered like the bonus panel's icon-to-sound mapping.
 */
using Demo.Common.Model;
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;
namespace Demo.ShuiHuZhuan.Model
{


    public static class SoundSHZ
    {
        /// <summary>
        /// sName is the child object's name under SoundList. delay is passed through to PlayPrefab
        /// unchanged, and 0 plays at once.
        /// </summary>
        public static void PlaySound(string sName, float delay = 0.0f)
        {
            Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay);
        }

        public static void PlayShaiZiDianShu(int dianshu)
        {
            // For example, dianshu 7 gives "bibei_7dian". soundList only holds names for totals 2
            // through 12, so other totals have no listed sound.
            string soundName = "bibei_" + dianshu + "dian";
            Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + soundName).GetComponent<AudioSource>(), 0.0f);
        }

        public static void PlayCuiCu()
        {
            // The int overload of Random.Range excludes its upper bound, so this picks 1 to 5.
            // That gives "bibei_cuicu01" through "bibei_cuicu05", the five cuicu names in
            // soundList.
            string soundName = "bibei_cuicu0" + Random.Range(1, 6);
            Sound.PlayPrefab(GOManager.getOne().Get("SoundList/" + soundName).GetComponent<AudioSource>(), 0.0f);
        }

        /// <summary>
        /// This contains every name the helpers above can build: dice totals 2–12 and cuicu 01–05.
        /// </summary>
        public static List<string> soundList = new List<string>(){
                                   "bangzhu_fanye",
                                   "bibei_2dian",
                                   "bibei_3dian",
                                   "bibei_4dian",
                                   "bibei_5dian",
                                   "bibei_6dian",
                                   "bibei_7dian",
                                   "bibei_8dian",
                                   "bibei_9dian",
                                   "bibei_10dian",
                                   "bibei_11dian",
                                   "bibei_12dian",
                                   "bibei_again",
                                   "bibei_cuicu01",
                                 "bibei_cuicu02",
                                 "bibei_cuicu03",
                                 "bibei_cuicu04",
                                 "bibei_cuicu05",
                                 "bibei_lost",
                                 "bibei_win",
                                 "bibei_yaoshaizi",
                                 "bibei_yaowanshaizi",
                                 "bibei_yazhu",
                                 "ding",
                                 "laohuji_feilong",
                                 "laohuji_jiangquan",
                                 "laohuji_jindao",
                                 "laohuji_linchong",
                                 "laohuji_luzhishen",
                                 "laohuji_shuihuzhuan",
                                 "laohuji_shuihuzhuan02",
                                 "laohuji_songjiang",
                                 "laohuji_tiefu",
                                 "laohuji_titianxingdao",
                                 "laohuji_yazhuchaochushangxian",
                                 "laohuji_yinqiang",
                                 "laohuji_zhongyitang",
                                 "laohuji_zhuandong",
                                 "openstore",
                                 "quanpanjiang",
                                 "shzsound_bg",
                                 "sound_gameHall",
                                 "tishi",
                                 "xiaomali_BGM",
                                 "xiaomali_jiefen",
                                 "xiaomali_tingliutubiao",
                                 "xiaomali_zhuandong01",
                                 "xiaomali_zhuandong02",
                                 "xiaomali-ding",};


        /// <summary>
        /// The first eight entries follow the same order as BonusLightPanel.GetSoundMusic cases
        /// 0–7, for example index 3 is "laohuji_luzhishen". Two shuihuzhuan variants follow them.
        /// </summary>
        public static List<string> resultSound = new List<string>(){"laohuji_tiefu",
			"laohuji_yinqiang",
			"laohuji_jindao",
			"laohuji_luzhishen",
			"laohuji_linchong",
			"laohuji_songjiang",
			"laohuji_titianxingdao",
			"laohuji_zhongyitang",
			"laohuji_shuihuzhuan",
			"laohuji_shuihuzhuan02", };

        private static string basePath = "SmallGame/sound/shuihuzhuan/";
    }
}
