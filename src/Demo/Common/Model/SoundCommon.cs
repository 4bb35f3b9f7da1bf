/*
 * Plays the game's sound effects. Most Play methods build a resource path from basePath plus a
 * clip name, get a volume from GetVolumeByBase, and pass both to Lib.Sound.Play. GetVolumeByBase
 * divides a 50 dB base by the clip's soundDb entry and applies its correction factor, so one
 * string serves as both file name and table key. Voice lines for caught fish go through PlayNo,
 * which refuses to start while the previous line is still inside its clip length. Cannon fire uses
 * a lazily built bypass source driven by StartPlayPao and EndPlayPao. The gift-bag sounds keep
 * their sources in static fields, so each new one first destroys the others.
 */
using SOLMEREN.Lib;
using AndroidAudioBypass;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;
using CalcUtil = Demo.Lib.CalcUtil;

namespace Demo.Common.Model
{
	public static class SoundCommon
	{
		/// <summary>
		/// Loudness entry for one clip: dbValue is the divisor in GetVolumeByBase and fixValue a
		/// final multiplier, so a clip with a higher dbValue plays at a lower volume.
		/// </summary>
		public struct SoundInfo
		{
			/// <summary>
			/// 音效在db里的数值
			/// </summary>
			public float dbValue;
			/// <summary>
			/// 音效修正数值，比如说目标db10.0，要达到8.0db，那么修正值就是0.8
			/// </summary>
			public float fixValue; 
			public SoundInfo(float d,float f)
			{
				dbValue = d;
				fixValue = f;
			}
		}

		#region 声音信息
		/// <summary>
		/// Keyed by the clip file name under basePath, and lookups are case-sensitive, so "bomb"
		/// and "BombDown" are separate entries. A name missing here makes GetVolumeByBase log and
		/// return 0, so that clip is played at volume 0. A duplicate key in this initializer throws
		/// while the class initializes, which makes every member of the class fail.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, SoundInfo> soundDb = new System.Collections.Generic.Dictionary<string, SoundInfo>
		{
			{"azenmehuizheyang",new SoundInfo(80.0f,0.75f)},
			{"bgm_lobby",new SoundInfo(75f,1.0f)},
			{"bomb",new SoundInfo(70f,1.0f)},
			{"BombDown",new SoundInfo(80f,1.0f)},
			{"boom",new SoundInfo(80f,1.0f)},
			{"bossLaixi",new SoundInfo(70f,1.0f)},
			{"bossComing",new SoundInfo(70f,1.0f)},

            {"buhuidebukeneng",new SoundInfo(80f,1.0f)},
            {"button",new SoundInfo(60f,1.0f)},
            {"callFish",new SoundInfo(60f,0.75f)},
            {"callFishOut",new SoundInfo(70f,0.75f)},
            {"ChangeCannon",new SoundInfo(70f,0.75f)},
            {"cheer",new SoundInfo(80f,1f)},

            {"close",new SoundInfo(50f,1f)},
            {"coin",new SoundInfo(50f,1.0f)},
            {"coinMulti",new SoundInfo(50f,1.0f)},
            {"coinluoru",new SoundInfo(55f,0.15f)},
            {"croom1",new SoundInfo(75f,0.6f)},
            {"croom2",new SoundInfo(75f,0.6f)},
            {"croom4",new SoundInfo(75f,0.6f)},

            {"Diamond",new SoundInfo(70f,0.75f)},
            {"DiamondIn",new SoundInfo(60f,0.75f)},
            {"ea",new SoundInfo(80f,0.75f)},
            {"ForgePao",new SoundInfo(80f,1f)},
            {"ForgePaoFail",new SoundInfo(65f,1f)},
            {"ForgePaoSuccess",new SoundInfo(60f,1f)},

            {"hengdouqifuwo",new SoundInfo(80f,0.75f)},
            {"ice",new SoundInfo(65f,1.0f)},
            {"levelup",new SoundInfo(70f,0.6f)},
            {"lightingchain",new SoundInfo(70f,0.6f)},
            {"lose1",new SoundInfo(80f,1f)},
            
            {"meicidaomeidedoushiwo",new SoundInfo(80f,0.75f)},
            {"nihaolihaiye",new SoundInfo(80f,0.75f)},
            {"nijiubunengwenroudianma",new SoundInfo(85f,0.75f)},
            {"ohno",new SoundInfo(80f,1f)},

            {"paoBase",new SoundInfo(80f,0.8f)},
            {"pirate_count_down",new SoundInfo(60f,1f)},
            {"pirate_go",new SoundInfo(80f,1f)},
            {"pirate_start",new SoundInfo(60f,1f)},
            {"pirate_suc",new SoundInfo(70f,1f)},

            {"raceBaoMing",new SoundInfo(80f,1f)},
            {"raceBegin0",new SoundInfo(75f,1f)},
            {"raceBegin1",new SoundInfo(70f,1f)},
            {"raceBegin2",new SoundInfo(70f,1f)},
            {"raceBegin3",new SoundInfo(70f,1f)},
            {"raceClock",new SoundInfo(70f,1f)},
            {"raceRankDown",new SoundInfo(70f,1f)},
            {"raceRankUp",new SoundInfo(70f,1f)},
            {"run_stop",new SoundInfo(70f,1f)},

            {"scorepanel",new SoundInfo(80f,1f)},
            {"shangdijiujiuwoba",new SoundInfo(80f,0.75f)},
            {"sheisheibuyaoa",new SoundInfo(80f,0.75f)},
            {"shouxialiuqinga",new SoundInfo(80f,0.75f)},
            {"tiananifadacaila",new SoundInfo(80f,0.75f)},

            {"unlockPaoSuccess",new SoundInfo(75f,1f)},
            {"wave",new SoundInfo(75f,1.0f)},
            {"win1",new SoundInfo(80f,1f)},

            {"yewobuganxin",new SoundInfo(80f,0.75f)},
            {"zhebushizhendeba",new SoundInfo(80f,0.75f)},
            {"zhecaishikaishi",new SoundInfo(80f,0.75f)},
            {"xiuxiu",new SoundInfo(70f,1f)},
            {"memeda",new SoundInfo(50f,1f)},
            {"danlie",new SoundInfo(0f,0.75f)},
            {"danluo",new SoundInfo(80f,0.75f)},
            {"danza",new SoundInfo(50f,1f)},
            {"fudai-close",new SoundInfo(50f,1f)},
            {"fudai-open",new SoundInfo(50f,1f)},
            {"huanying-djs",new SoundInfo(50f,1f)},
            {"huanying-rrby",new SoundInfo(50f,1f)},
            {"xinshoulibao-close",new SoundInfo(50f,1f)},
            {"xinshoulibao-open",new SoundInfo(50f,1f)},
            
            {"zhenzhu",new SoundInfo(50f,1f)},
            {"rageAct",new SoundInfo(50f,1f)},
            {"jiangquan",new SoundInfo(50f,1f)},
        };



        #endregion 
        /// <summary>
        /// 转盘播放中，不能结算
        /// </summary>
        public static bool isPlayingZhuanPan = false;
		/// <summary>
		/// 鱼死亡被发现音效播放中,
		/// </summary>
		public static bool isPlayingFishDeadSpeak = false;

		public static float jinbiVolume=0.1f;
		public static float jinbiLuoruVolume = 0.1f;
		public static float paoVolume = 0.5f;
		public static float otherVolume = 0.3f;



		/// <summary>
		/// Prefix for every clip path; Play receives for example "Buyu/sound/coin", so a clip name
		/// must match both the resource file and its soundDb key.
		/// </summary>
		static string basePath = "Buyu/sound/";

		/// <summary>
		/// 根据db基准，计算当前对应的音量值
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static float GetVolumeByBase(string name)
		{
			// The dictionary indexer throws KeyNotFoundException for an unknown name; the catch
			// logs the exception and the name and returns 0 instead of propagating.
			try
			{
				float baseDb = baseVolumeDb;/*音效基准音量，默认50 */
				float soundDb = SoundCommon.soundDb[name].dbValue;///音效自带的DB
				// Example: "bomb" is 70 dB with fix 1.0, giving 50 / 70 * 1.0 ≈ 0.714; "coinluoru"
				// is 55 dB with fix 0.15, giving 50 / 55 * 0.15 ≈ 0.136.
				float dbRatio = baseDb / soundDb;
				return dbRatio * SoundCommon.soundDb[name].fixValue;
			}
			catch (System.Exception e)
			{
				YLog.Error("  e  " + e.ToString());
				YLog.Error("  name " + name);
				return 0;
			}
			;
			 
		}
		 

		/// <summary>
		/// db控制的基本音量，默认50
		/// </summary>
		static private float baseVolumeDb = 50;

		
		#region 音效 Begin...

		/// <summary>
		/// Start time in DateTime ticks and clip length in seconds of the last voice line; together
		/// they define the window tested by isPlayingFishDeadSound.
		/// </summary>
		static long lastFishPlayTimeStamp = 0;
		static float lastFishPlaySoundTime = 0;
		/// <summary>
		/// Plays a voice line only when no earlier one is still inside its window; calls made
		/// during that window are dropped, not queued. The stamp is taken before Play, and if Play
		/// returns null the previous clip length stays in force. Any exception is logged and
		/// swallowed.
		/// </summary>
		public static void PlayNo(string name,float aa=0)
		{
			try
			{ 
			if (isPlayingFishDeadSound() == false)
			{
				lastFishPlayTimeStamp = System.DateTime.Now.Ticks;
				string path = basePath + name;
				var sound = Lib.Sound.Play(path,0, GetVolumeByBase(name));
		 	 
					if (sound != null)
					{
						 
						// This clip length in seconds becomes the blocking window for the next
						// PlayNo call.
						lastFishPlaySoundTime = sound.clip.length;
					}
					 
			}
			}
			catch (System.Exception )
			{
				YLog.Error("errroooor  ");
			 
			}
			;
		}

		
		/// <summary>
		/// 目前是否在播放鱼死亡的发现音效
		/// </summary>
		/// <returns></returns>
		public static bool isPlayingFishDeadSound()
		{
			// Ticks are 100 ns, so seconds times 10,000,000 converts the clip length; a 2.5 s clip
			// blocks for 25,000,000 ticks. With both fields still at their initial 0 the test is
			// false, so the first voice line always gets through.
			return System.DateTime.Now.Ticks < lastFishPlayTimeStamp + (long)(lastFishPlaySoundTime * 10000000);
		}
		public static void PlayXiaoYu()
		{
			// Nested chance: the second isRandomDo(50) choice between the two lines is reached
			// only when isRandomDo(10) passes; otherwise nothing plays.
			if (CalcUtil.isRandomDo(10))
			{

				if (CalcUtil.isRandomDo(50))
				{
					PlayNo("hengdouqifuwo",0.35f);
				}
				else
				{
					PlayNo("nijiubunengwenroudianma", 0.35f);
				}
			}
		}
		public static void PlayChuiTouSha()
		{
			if (CalcUtil.isRandomDo(50))
			{
				PlayNo("ohno");
			}
			else
			{
				PlayNo("ea");
			}
		}

		/// <summary>
		/// Like its neighbours, picks one of two voice lines through CalcUtil.isRandomDo(50) and
		/// routes it through PlayNo, so it is still subject to the blocking window.
		/// </summary>
		public static void PlayBianfuyuJin()
		{ 
			if (CalcUtil.isRandomDo(50))
            {
				PlayNo("zhebushizhendeba");
			}
			else
            {
				PlayNo("tiananifadacaila");
			}
		}

		public static void PlayChuitoushaJin()
		{
			if (CalcUtil.isRandomDo(50))
			{
				PlayNo("buhuidebukeneng");
			}
			else
			{
				PlayNo("tiananifadacaila");
			}
		}

		public static void PlayShayuHuang()
		{
			if (CalcUtil.isRandomDo(50))
			{
				PlayNo("azenmehuizheyang");
			}
			else
			{
				PlayNo("tiananifadacaila");
			}
		}
		public static void PlayJinShuiMu()
		{
			if (CalcUtil.isRandomDo(50))
			{
				PlayNo("azenmehuizheyang");
			}
			else
			{
				PlayNo("tiananifadacaila");
			}
		}
		public static void PlayJinHujing()
		{
			if (CalcUtil.isRandomDo(50))
			{
				PlayNo("zhecaishikaishi");
			}
			else
			{
				PlayNo("tiananifadacaila");
			} 
		}

		public static void PlayMeirenyu()
        {
			// Random.Range with int bounds excludes the maximum, so vv is 0 or 1 and one of the
			// two branches always runs.
			int vv = UnityEngine.Random.Range(0,2);
			if (vv == 0)
            {
				PlayNo("meicidaomeidedoushiwo");
			}else if (vv == 1)
            {
				PlayNo("nihaolihaiye");
			}
		}

		public static void PlayBoss()
		{
			// vv is 0 to 3, and the value 3 falls through to the final else.
			int vv = UnityEngine.Random.Range(0, 4);
			if (vv == 0)
			{
				PlayNo("buhuidebukeneng");
			}
			else if (vv == 1)
			{
				PlayNo("sheisheibuyaoa");
			}
			else if (vv == 2)
			{
				PlayNo("shouxialiuqinga");
			}
			else
			{
				PlayNo("yewobuganxin");
			}
		}

		

		#endregion 音效 End


		#region Bingo音效 Begin...

		/// <summary>
		/// Only the AudioSource returned by the latest PlayBingo is kept, so the next call can stop
		/// it before starting again.
		/// </summary>
		public static long lastBingoPlayStamp = 0;
		public static UnityEngine.AudioSource lastBingoSound = null;
		
		public static void PlayBingo(int lv = 1)
		{
			string tag = "scorepanel";
			string path = basePath + tag;
			 
			 bool needStopLast = false;
			  
			// Unity's overloaded null check also treats a destroyed source as null, so Stop is
			// only reached for a live source.
			if (lastBingoSound != null)
            {
				needStopLast = true;
            }

			///需要停止上一次
			if (needStopLast)
			{
				lastBingoSound.Stop();
			}

			lastBingoPlayStamp = System.DateTime.Now.Ticks;
			// The reference is replaced even when Play returns null, and in that case the next
			// call skips the Stop.
			lastBingoSound = Lib.Sound.Play(path,0, GetVolumeByBase(tag));

			
		}

		public static bool isPlayingBingo()
		{
			return false;
		}


        #endregion Bingo音效 End...

        #region 界面音效 Begin...


        public static void PlayCoin(float delay = 0.0f)
		{
			string tag = "coin";
			string path = basePath + tag;

			
			// The second argument is the caller's delay; most other effects pass 0 here.
			Lib.Sound.Play(path,delay, GetVolumeByBase(tag));

		}
		public static void PlayCoin0(float delay = 0.0f)
		{
			string tag = "coinluoru";
			string path = basePath + tag;


			Lib.Sound.Play(path, delay, GetVolumeByBase(tag));

		}

		public static void PlayCoinMulti()
        {
			string tag = "coinMulti";
			string path = basePath + tag;


			Lib.Sound.Play(path, 0.0f, GetVolumeByBase(tag));
		}

		public static void PlayIce()
        {
			string tag = "ice";
			string path = basePath + tag;
			Lib.Sound.Play(path,0, GetVolumeByBase(tag));
		}

        

        public static void PlayLightingChain()
		{
			string tag = "lightingchain";
			string path = basePath + tag;
			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		
      
		
		public static void PlayLevelUp()
        {
			string tag = "levelup";
			string path = basePath + tag;
			// Uses a fixed 0.8 volume instead of the soundDb lookup, so the levelup table entry
			// has no effect on this call.
			Lib.Sound.Play(path,0, 0.8f);
		}

		/// <summary>
		/// Created lazily by the first StartPlayPao and not reset anywhere in this class, so later
		/// calls go straight to AutoPlay.
		/// </summary>
		public static BypassAudioSource paoSound = null;

		public static void StartPlayPao(int pinlv)
		{
			// 开始发射播放声音
			bool swith = Window_Setting.GetSoundSwith();
			// With sound switched off, the bypass objects are not built and AutoPlay is not
			// called.
			if(!swith)
            {
				return;//没有打开音效的时候，跑完的也要停一下，暂时先这样
            }

			
			string tag = "paoBase";

			// The first call only builds the manager and source GameObjects and assigns the audio
			// file; it does not start playback, so firing sound begins with the second call.
			if (paoSound == null)
			{
				GameObject gameObject = new GameObject();
				gameObject.name = "ByPassManager";
				BypassAudioManager bypassAudioManager = gameObject.AddComponent<BypassAudioManager>();

				GameObject gameObject2 = new GameObject();
				gameObject2.name = "paoSound";
				paoSound = gameObject2.AddComponent<BypassAudioSource>();
				paoSound.m_bypassAudioManager = bypassAudioManager;
				// The bypass source gets the bare file name, not the basePath resource path used
				// with Lib.Sound.Play.
				paoSound.m_audioFile = "paoBase.ogg";
			}
			else
			{
				try
				{
					var volume = GetVolumeByBase(tag);
					// Passes 1, the caller's pinlv, 1f and the paoBase table volume; any failure
					// of the call is logged and ignored.
					paoSound.m_bypassAudioManager.audioBypassInstance.Call<int>("AutoPlay", new object[] { 1, pinlv, 1f, volume});
				}
				catch (System.Exception)
				{
					YLog.Error("StartPlayPao error");
				}
			}

		}

		public static void EndPlayPao()
		{
			try
			{
				var volume = GetVolumeByBase("paoBase");
				// Same call with 0 in the first two slots. If StartPlayPao never built paoSound,
				// the null access throws here and is caught and logged.
				paoSound.m_bypassAudioManager.audioBypassInstance.Call<int>("AutoPlay", new object[] { 0, 0, 1f,volume});
			}
			catch (System.Exception)
			{
				YLog.Error("EndPlayPao error");
			}
		}

		public static void PlayPaoBase()
        {
			string tag = "paoBase";
			string path = basePath + tag;
			float vol = GetVolumeByBase(tag);
			Lib.Sound.Play(path, 0,vol);
		}

		public static void PlayChangeCannon()
        {
			string tag = "ChangeCannon";
			string path = basePath + tag;
			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		
        public static void PlayShangcheng()
		{
		}

		public static void PlayUiCloseOpen()
		{
		}



		public static void PlayWave()
		{
			string tag = "wave";
			string path = basePath + tag;
			// Passes 1 as the delay, where the other effects pass 0.
			Lib.Sound.Play(path,1, GetVolumeByBase(tag));
		}
		public static void PlayBoom()
		{
			string tag = "boom";
			string path = basePath  + tag;
			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		public static void PlayBomb()
		{
			string tag = "bomb";
			string path = basePath + "bomb";
			
			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

        public static void PlayBombDown()
        {
			string tag = "BombDown";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

        public static void PlayWin() {
			string tag = "win1";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		public static void PlayLose()
		{
			string tag = "lose1";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		 
		public static void PlayDiamond()
		{
			string tag = "Diamond";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		public static void PlayDiamondIn()
		{
			string tag = "DiamondIn";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}


        public static void PlayCallFish()
        {
			string tag = "callFish";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayCallFishOut()
		{
			string tag = "callFishOut";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayBossLaixi()
		{
			string tag = "bossLaixi";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayBossComing()
        {
			string tag = "bossComing";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayRaceBegin3()
        {
			string tag = "raceBegin3";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayRaceBegin2()
		{
			string tag = "raceBegin2";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayRaceBegin1()
		{
			string tag = "raceBegin1";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		public static void PlayRaceBegin0()
		{
			string tag = "raceBegin0";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void raceRankDown()
		{
			string tag = "raceRankDown";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void raceRankUp()
		{
			string tag = "raceRankUp";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void raceClock()
		{
			string tag = "raceClock";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayUnlockPaoSuccess()
		{
			string tag = "unlockPaoSuccess";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}



		


		#endregion 界面音效 End...
		 

		#region 界面流程音效 Begin...




		/// <summary>
		/// 选择经济场的时候，播放的音效
		/// </summary>
		public static void selectJingJiChang()
		{
			string tag = "cheer";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}


		/// <summary>
		/// 1倍场的音效
		/// </summary>
		public static void selectChang1()
		{
			string tag = "croom1";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}
		/// <summary>
		///30倍场的音效
		/// </summary>
		public static void selectChang30()
		{
			string tag = "croom2";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		///300倍场的音效
		/// </summary>
		public static void selectChang300()
		{
			string tag = "croom4";
			string path = basePath + "croom4";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		///播放转盘的音效
		/// </summary>
		public static void PlayChoujiang2()
		{
			string tag = "run_stop";
			string path = basePath + "run_stop";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		static long lastXiuTicks = 0;
		/// <summary>
		/// 又有鱼被捕获到了
		/// </summary>
		public static void PlayXiuXiu()
		{
			var ticks = System.DateTime.Now.Ticks;
			// Throttle of 10,000,000 ticks, one second: a call at T plays, one at T+0.5 s returns
			// early, and one at T+1.2 s plays again. lastXiuTicks only moves on calls that play.
			if (ticks <= lastXiuTicks + 10000000)
			{
				return;
			}
			lastXiuTicks = ticks;
			string tag = "xiuxiu";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// 普通按钮点击，记得最后播放
		/// </summary>
		public static void playButton()
		{
			string tag = "button";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// 打造炮台
		/// </summary>
		public static void PlayForgePao()
		{
			string tag = "ForgePao";
			string path = basePath +"ForgePao";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// 打造炮台失败
		/// </summary>
		public static void PlayForgePaoFail()
		{
			string tag = "ForgePaoFail";
			string path = basePath + "ForgePaoFail";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// 打造炮台成功
		/// </summary>
		public static void PlayForgePaoSuccess()
		{
			string tag = "ForgePaoSuccess";
			string path = basePath + "ForgePaoSuccess";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// danlie
		/// </summary>
		public static void PlayDanLie()
		{
			string path = basePath + "danlie";

			// Fixed volume 1.0 instead of GetVolumeByBase.
			Lib.Sound.Play(path,0,1.0f);
		}

		/// <summary>
		/// danluo
		/// </summary>
		public static void PlayDanLuo()
		{
			string tag = "danluo";
			string path = basePath + "danluo";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// danza
		/// </summary>
		public static void PlayDanZa()
		{
			string tag = "danza";
			string path = basePath + "danza";

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// Sources of the four gift-bag clips. After any of the four Play methods below, at most
		/// one of these is non-null, because each clears all four first.
		/// </summary>
		public static AudioSource fuDaiOpenSoundGO = null;
		public static AudioSource fuDaiCloseSoundGO = null;
		public static AudioSource xinShouLiBaoOpenGO = null;
		public static AudioSource xinShouLiBaoCloseGO = null;

		public static void CloseFuDaiXinShouLiBao()
		{
			// Destroys the whole GameObject hosting each source, not just the AudioSource, and
			// clears the field so a repeated call skips it.
			if (fuDaiOpenSoundGO != null)
			{
				Object.Destroy(fuDaiOpenSoundGO.gameObject);
				fuDaiOpenSoundGO = null;
			}
			if (fuDaiCloseSoundGO != null)
			{
				Object.Destroy(fuDaiCloseSoundGO.gameObject);
				fuDaiCloseSoundGO = null;
			}
			if (xinShouLiBaoOpenGO != null)
			{
				Object.Destroy(xinShouLiBaoOpenGO.gameObject);
				xinShouLiBaoOpenGO = null;
			}
			if (xinShouLiBaoCloseGO != null)
			{
				Object.Destroy(xinShouLiBaoCloseGO.gameObject);
				xinShouLiBaoCloseGO = null;
			}
		}

		/// <summary>
		/// fudai-open
		/// </summary>
		public static void PlayFuDaiOpen()
		{
			// Clears any gift-bag sound still playing before starting this one, so two never
			// overlap.
			CloseFuDaiXinShouLiBao();

			string tag = "fudai-open";
			string path = basePath + tag;

			// Keeps the returned source so a later gift-bag call or CloseFuDaiXinShouLiBao can
			// destroy it.
			fuDaiOpenSoundGO = Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// fudai-close
		/// </summary>
		public static void PlayFuDaiClose()
		{
			CloseFuDaiXinShouLiBao();

			string tag = "fudai-close";
			string path = basePath + tag;

			fuDaiCloseSoundGO = Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// xinshoulibao-open
		/// </summary>
		public static void PlayXinShouLiBaoOpen()
		{
			CloseFuDaiXinShouLiBao();

			string tag = "xinshoulibao-open";
			string path = basePath + tag;

			xinShouLiBaoOpenGO = Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// xinshoulibao-close
		/// </summary>
		public static void PlayXinShouLiBaoClose()
		{
			CloseFuDaiXinShouLiBao();

			string tag = "xinshoulibao-close";
			string path = basePath + tag;

			xinShouLiBaoCloseGO = Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// huanying-djs
		/// </summary>
		public static void PlayHuanYingDJS()
		{
			string tag = "huanying-djs";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// huanying-rrby
		/// </summary>
		public static void PlayHuanYingRRBY()
		{
			string tag = "huanying-rrby";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		public static void PlayJiangJuan()
        {
			string tag = "jiangquan";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		#endregion 界面流程音效 End...

		public static void PlayRageAct()
		{
			string tag = "rageAct";
			string path = basePath + tag;

			Lib.Sound.Play(path, 0, GetVolumeByBase(tag));
		}

		/// <summary>
		/// Plays any named clip; a name absent from soundDb is logged by GetVolumeByBase and played
		/// at volume 0.
		/// </summary>
		public static void playOnce(string name)
		{
			string path = basePath + name;

			Lib.Sound.Play(path, 0, GetVolumeByBase(name));
		}
	}
}
