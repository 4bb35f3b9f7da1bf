/*
 * Plays the fishing game's sound effects through Lib.Sound.Play, scaling each clip against one
 * reference level. Most Play methods join basePath with a clip name and take the volume from
 * GetVolumeByBase, which looks that name up in soundDb. Static fields carry state between calls:
 * when the last fish-death voice started and how long it lasts, so voices do not overlap; the last
 * prize source, so a new one can cut it off; and the lucky-bag sources, so they can be destroyed
 * together. The cannon firing loop uses an Android audio bypass component that StartPlayPao
 * creates lazily and later calls drive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Common.Model
{
    public static class SoundCommon
    {
        /// <summary>
        /// Keys are clip names that also end the load path. The first SoundInfo value is the clip's
        /// level and the second is a multiplier; both are read by GetVolumeByBase. A clip played
        /// through GetVolumeByBase needs an entry here, or its volume comes back as 0.
        /// </summary>
        public static Dictionary<string, SoundInfo> soundDb = new Dictionary<string, SoundInfo>(){
		 {"azenmehuizheyang",new SoundInfo(80,0.75f)},//怎么会这样
		 {"bomb", new SoundInfo(70, 1f)},//炸弹
         {"BombDown", new SoundInfo(80, 1)},//炸弹特效音效
		 {"boom",new SoundInfo(80,1)},//打死
         {"bossLaixi", new SoundInfo(70, 1)},//收到来袭声音
		 {"buhuidebukeneng",new SoundInfo(80,1)},//不会得不可能
		 {"button",new SoundInfo(60,1)},
		 {"callFishOut",new SoundInfo(70,0.75f)},//召唤鱼群
         {"ChangeCannon",new SoundInfo(70,0.75f)},
		 {"cheer",new SoundInfo(80,1)},//齐呼胜利
         {"close",new SoundInfo(50,1)},
		 //捡到金币声音1
		 { "coin",new SoundInfo(50,1)},
		 //捡到金币声音2
		 {"coinluoru",new SoundInfo(55,0.15f)},
		 
		 {"croom1",new SoundInfo(75,0.6f)},//经典捕鱼
		 {"croom2",new SoundInfo(75,0.6f)},//欢乐摇钱树
		 {"croom4",new SoundInfo(75,0.6f)},//超级奖金蟹
		 {"Diamond",new SoundInfo(70,0.75f)},//捡到钻石声音
		 {"DiamondIn",new SoundInfo(60,0.75f)},//钻石落入音效
		 
		 {"ea",new SoundInfo(80,0.75f)},//子弹发出
         {"ForgePaoSuccess",new SoundInfo(60,1f)},//炮台合成成功
         {"ForgePaoFail",new SoundInfo(65,1)},//炮台合成失败
		 {"hengdouqifuwo",new SoundInfo(80,0.75f)},//横竖七扶我
         {"ice", new SoundInfo(65, 1)},//冰冻
		 {"levelUp",new SoundInfo(50,1)},//升级
         {"lightingchain",new SoundInfo(70,0.6f)},//闪电球飞出
         {"lose1",new SoundInfo(80,1)},//失败
		 {"meicidaomeidedoushiwo",new SoundInfo(80,0.75f)},//没次都没的豆是我
        {"nihaolihaiye",new SoundInfo(80,0.75f)},//你好礼海爷
		{"nijiubunengwenroudianma",new SoundInfo(85,0.75f)},//你就不能文柔点吗
		{"ohno",new SoundInfo(80,1)},//OH NO
		{"paoBase", new SoundInfo(80,0.5f)},//发射音效
		{"pirate_go",new SoundInfo(80,1)},//悬赏go go go
		{"pirate_start",new SoundInfo(60,1)},//选中悬赏引导鱼，播放
        {"scorepanelBig",new SoundInfo(80,1)},//大奖
        {"scorepanelSmall",new SoundInfo(80,1)},//小奖
		{"shangdijiujiuwoba",new SoundInfo(80,0.75f)},//上帝啊救救我吧
		{"sheisheibuyaoa",new SoundInfo(80,0.75f)},//谁谁谁不要啊
		{"shouxialiuqinga",new SoundInfo(80,0.75f)},//手下留情啊
		{"tiananifadacaila",new SoundInfo(80,0.75f)},//天啊你发哒彩啦
		{"unlockPaoSuccess",new SoundInfo(75,1)},//开启炮台成功
		{"vipenter",new SoundInfo(80,1)},//vip开启
		{"wave",new SoundInfo(75,1)},//万数倍场特效
		{"win1",new SoundInfo(80,1)},//赢了
		{"yewobuganxin",new SoundInfo(80,0.75f)},//也木不高新
		{"zhebushizhendeba",new SoundInfo(80,0.75f)},//这不是真的吧
         {"memeda",new SoundInfo(50,1)},

         {"fudai-close",new SoundInfo(50,1)},
         {"fudai-open",new SoundInfo(50,1)},
         {"huanying-djs",new SoundInfo(50,1)},
         {"huanying-rrby",new SoundInfo(50,1)},
         {"jiangquan",new SoundInfo(50,1)},
         {"zhecaishikaishi",new SoundInfo(80,0.75f)},
         {"xiaomali_zhuandong",new SoundInfo(80,0.75f)},
         {"xiaomali-ding",new SoundInfo(80,0.75f)},
         {"xipai",new SoundInfo(80,0.75f)},
         {"yaoyiyao_0",new SoundInfo(50,1)},
         {"jieguo_0",new SoundInfo(50,1)},
         {"zp_01",new SoundInfo(80,1)},
         {"zp_02",new SoundInfo(80,1)},
         {"zp_03",new SoundInfo(80,1)},
         {"zp_04",new SoundInfo(80,1)},
         {"zp_05",new SoundInfo(80,1)},
         {"hit_02",new SoundInfo(80,1)},
         {"hit_03",new SoundInfo(80,1)},
         {"hit_04",new SoundInfo(80,1)},

        };

        /// <summary>
        /// Joined with a clip name to form the path passed to Lib.Sound.Play, e.g. "coin" becomes
        /// "Buyu/sound/coin".
        /// </summary>
        public static string basePath="Buyu/sound/";
        /// <summary>
        /// Reference level: an entry with level 50 and multiplier 1 plays at volume 1.0, and
        /// entries with a higher level are scaled down in proportion.
        /// </summary>
        private static float baseVolumeDb=50;

        /// <summary>
        /// Together with lastFishPlaySoundTime, records when the last fish-death voice started (in
        /// DateTime ticks) and its clip length (in seconds). isPlayingFishDeadSound uses both to
        /// tell whether that voice is still running.
        /// </summary>
        private static long lastFishPlayTimeStamp = 0;
        private static float lastFishPlaySoundTime = 0;
        /// <summary>
        /// Written by PlayBingo each time a prize sound starts, in DateTime ticks.
        /// </summary>
        public static long lastBingoPlayStamp = 0;       //播放bing提示的长度，防止几次打死鱼就点点点
        /// <summary>
        /// Kept so the next PlayBingo can stop the previous prize sound before starting another.
        /// </summary>
        public static AudioSource lastBingoSound = null;
        /// <summary>
        /// Created on the first StartPlayPao call and reused afterwards; EndPlayPao reaches the
        /// bypass manager through it.
        /// </summary>
        public static AndroidAudioBypass.BypassAudioSource paoSound=null;           //发射音效
        /// <summary>
        /// The four lucky-bag and newbie-pack sources are held so CloseFuDaiXinShouLiBao can
        /// destroy their GameObjects before another of these sounds starts.
        /// </summary>
        public static AudioSource fuDaiOpenSoundGO = null;
        public static AudioSource fuDaiCloseSoundGO = null;
        public static AudioSource xinShouLiBaoOpenGO = null;
        public static AudioSource xinShouLiBaoCloseGO = null;

        /// <summary>
        /// Volume = 50 / level × multiplier. For example, "coinluoru" (55, 0.15) gives 50 / 55 ×
        /// 0.15 ≈ 0.136, and "bomb" (70, 1) gives about 0.714. A null name or one missing from
        /// soundDb makes the dictionary indexer throw; the exception is logged with the name.
        /// </summary>
        public static float GetVolumeByBase(string name)
        {
            try
            {
                //算出百分比
                return baseVolumeDb / soundDb[name].dbValue * soundDb[name].fixValue;
            }
            catch (Exception e)
            {
                YLog.Error("  e  "+e.ToString());
                YLog.Error("  name "+name);
                // Returning 0 lets callers still go on to Play, just silently, instead of failing.
                return 0;
            }
        }

        /// <summary>
        /// Plays one fish-death voice picked from a '|'-separated name list. While the previous
        /// voice is still within its clip length, the call is dropped, not queued.
        /// </summary>
        public static void PlayNo(string name,bool isXiaoYu=false)
        {
            if (isPlayingFishDeadSound())
            {
				return;
            }
			// Null means no voice this time, either because name was null or because the
			// small-fish random check failed.
			string soundName = RandomDeadSoundName(name,isXiaoYu);
            //如果是这些音效。直接返回
            if (soundName == null)
            {
               return;
            }
            try
            {
                // The start time is taken before playing. The clip length is updated only when
                // Play returns a source; otherwise the previous length stays in effect for the
                // next overlap check.
                lastFishPlayTimeStamp = System.DateTime.Now.Ticks;
                string path = basePath + soundName;
                var asou = Lib.Sound.Play(path, 0, GetVolumeByBase(soundName));
                if (asou!=null)
                {
                   lastFishPlaySoundTime = asou.clip.length;
                }
            }
            catch (Exception)
            {
                YLog.Error("errroooor  ");
            }
        }

		/// <summary>
		/// Splits name on '|' and picks one part: "a|b|c" gives count 3 and an index from 0 to 2,
		/// since Random.Range with int bounds excludes the upper bound. For a small fish (isXiaoYu)
		/// the pick is kept only when CalcUtil.isRandomDo(10) returns true; otherwise null is
		/// returned.
		/// </summary>
		public static string RandomDeadSoundName(string name,bool isXiaoYu=false)
		{
            if (name == null)
            {
                return null;
            }
			string[] nameList = name.Split('|');
            int count = nameList.Length;
			var index = UnityEngine.Random.Range(0, count);
			string sn = nameList[index];
            if (!isXiaoYu)
            {
                return sn;
            }
            if (CalcUtil.isRandomDo(10))
            {
                return sn;
            }
            return null;
		}

        public static bool isPlayingFishDeadSound()
        {
            // DateTime ticks are 100 ns, so the clip length in seconds is multiplied by
            // 10,000,000. For example, a 2.5 s clip started at tick T counts as playing until T +
            // 25,000,000.
            return System.DateTime.Now.Ticks < lastFishPlayTimeStamp + (long)(lastFishPlaySoundTime * 10000000);
        }



        /// <summary>
        /// 中奖大奖音效
        /// </summary>
        public static void PlayBingo(int lv = 1)
        {
            // lv 1 selects the big-prize clip; any other value selects the small one.
            string clipName = lv == 1 ? "scorepanelBig" : "scorepanelSmall";
            string path = basePath + clipName;
            // Stopping the previous source first makes rapid prizes cut each other off instead of
            // stacking.
            if (lastBingoSound != null)
            {
                lastBingoSound.Stop();
            }
            lastBingoPlayStamp = System.DateTime.Now.Ticks;
            lastBingoSound = Lib.Sound.Play(path, 0,  GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 发射音效
        /// </summary>
        public static void StartPlayPao(int pinlv)
        {
            //如果开关关闭了
            bool isPlay = Set.SetPanel.GetSoundSwith();
            // With the sound switch off, nothing is created or played, so paoSound can remain null
            // afterwards.
            if (!isPlay)
            {
                return;
            }
            const string clipName = "paoBase";
            //循环播放
            if (paoSound == null)
            {
                // The first call only builds a "ByPassManager" object holding a
                // BypassAudioManager, plus a "paoSound" object whose bypass source points at that
                // manager and at "paoBase.ogg". No AutoPlay is sent on this call, so the firing
                // loop starts from the next call.
                GameObject bypassManager = new GameObject();
                bypassManager.name = "ByPassManager";
                AndroidAudioBypass.BypassAudioManager manager = bypassManager.AddComponent<AndroidAudioBypass.BypassAudioManager>();
                GameObject soundGo = new GameObject();
                soundGo.name = "paoSound";
                paoSound = soundGo.AddComponent<AndroidAudioBypass.BypassAudioSource>();
                paoSound.m_bypassAudioManager = manager;
                paoSound.m_audioFile="paoBase.ogg";
            }
            else
            {
                try
                {
                    float volume = GetVolumeByBase(clipName);
                    // AutoPlay is sent with 1 as its first argument and pinlv as its second. The
                    // volume comes from the "paoBase" entry: 50 / 80 × 0.5 = 0.3125. Any exception
                    // from the call is logged rather than thrown.
                    paoSound.m_bypassAudioManager.audioBypassInstance.Call<int>("AutoPlay", 1,pinlv,1.0f,volume);
                }
                catch(Exception){
                    YLog.Error("StartPlayPao error");
                }
            }
        }

		/// <summary>
		/// 停止播放发射音效
		/// </summary>
		public static void EndPlayPao()
		{
            try
            {
                // Sends AutoPlay with 0 where StartPlayPao sends 1. If StartPlayPao never created
                // paoSound, the resulting exception is caught and logged.
                paoSound.m_bypassAudioManager.audioBypassInstance.Call<int>("AutoPlay", 0, 0, 1.0f, GetVolumeByBase("paoBase"));
            }
            catch (Exception)
            {
                YLog.Error("EndPlayPao error");
            }   
		}

        public static void PlayPaoBase()
        {
            const string clipName = "paoBase";
            string path = basePath + clipName;
            float volume = GetVolumeByBase(clipName);
            Lib.Sound.Play(path, 0, volume);
        }

        /// <summary>
        /// 获得金币过程音效
        /// </summary>
        public static void PlayCoin(float delay = 0)
        {
            const string clipName = "coin";
            string path = basePath + clipName;
            Lib.Sound.Play(path, delay, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 获得金币落入音效
        /// </summary>
        public static void PlayCoinIn(float delay = 0)
        {
            const string clipName = "coinluoru";
            string path = basePath + clipName;
            Lib.Sound.Play(path, delay, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 时冻结炸弹音效
        /// </summary>
        public static void PlayIce()
        {
            const string clipName = "ice";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 闪电链飞出音效
        /// </summary>
        public static void PlayLightingChain()
        {
            const string clipName = "lightingchain";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 打开普通宝箱音效
        /// </summary>
        public static void PlayOpenGift()
        {
            // This method and PlaySHXBZpEnd use a fixed volume of 0.8 instead of a soundDb entry.
            string path = basePath + "win1";
            Lib.Sound.Play(path, 0, 0.8f);
        }

        /// <summary>
        /// 神海寻宝赛-播放结束音效
        /// </summary>
        public static void PlaySHXBZpEnd()
        {
            string path = basePath + "szbd";
            Lib.Sound.Play(path, 0, 0.8f);
        }

        /// <summary>
        /// 升级音效
        /// </summary>
        public static void PlayLevelUp()
        {
            const string clipName = "levelUp";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// vip提示音
        /// </summary>
        public static void PlayVipEnter()
        {
            const string clipName = "vipenter";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayXuanShangStart()
        {
            const string clipName = "pirate_start";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayXuanShangGo()
        {
            const string clipName = "pirate_go";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayChangeCannon()
        {
            const string clipName = "ChangeCannon";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayWave()
        {
            const string clipName = "wave";
            string path = basePath + clipName;
            // Passes 1 as the delay argument where the other single-shot methods pass 0.
            Lib.Sound.Play(path,1,GetVolumeByBase(clipName));
        }
        public static void PlayBoom() {
            const string clipName = "boom";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }
        public static void PlayBomb() {
            const string clipName = "bomb";
            string path = basePath + "bomb";
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayBombDown()
        {
            const string clipName = "BombDown";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        
        public static void PlayLose()
        {
            const string clipName = "lose1";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayDiamond()
        {
            const string clipName = "Diamond";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayDiamondIn(float delay)
        {
            const string clipName = "DiamondIn";
            string path = basePath + clipName;
            Lib.Sound.Play(path, delay, GetVolumeByBase(clipName));
        }

        delegate void ItemDropSoundFunc(float delay = 0);
        /// <summary>
        /// Maps each drop type to its player. ItemDropSound.None has no entry, so PlayItemDropSound
        /// does nothing for it.
        /// </summary>
        static Dictionary<ItemDropSound, ItemDropSoundFunc> ItemDropSounds = new Dictionary<ItemDropSound, ItemDropSoundFunc>() {
            {ItemDropSound.Normal, PlayDiamondIn},
            {ItemDropSound.Coin, PlayCoinIn},
        };

        public enum ItemDropSound
        {
            None,
            Normal,
            Coin
        }
        // 物品掉落的声音
        public static void PlayItemDropSound(ItemDropSound type = ItemDropSound.Normal, float delay = 0)
        {
            if (ItemDropSounds.ContainsKey(type))
            {
                ItemDropSounds[type](delay);
            }
        }

        public static void selectJingJiChang()
        {
            const string clipName = "cheer";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void playXiPai()
        {
            const string clipName = "xipai";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void playGoldPig(int stepName)
        {
            // The conditional yields an int appended to "hit_0": steps 2 and 3 both play "hit_02",
            // and step 4 plays "hit_04".
            string clipName = "hit_0" + (stepName == 3 ? 2 : stepName);
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }



        public static void PlayCallFishOut()
        {
            const string clipName = "callFishOut";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 收到BOSS来袭广播播放的音效
        /// </summary>
        public static void PlayBossLaixi()
        {
            const string clipName = "bossLaixi";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayUnlockPaoSuccess()
        {
            const string clipName = "unlockPaoSuccess";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayClose()
        {
            const string clipName = "close";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayButton()
        {
            const string clipName = "button";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }
        public static void PlayShake()
        {
            const string clipName = "yaoyiyao_0";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }
        public static void PlayShakeOpenBox()
        {
            const string clipName = "jieguo_0";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 炮台合成成功音效
        /// </summary>
        public static void PlayForgePaoSuccess()
        {
			const string clipName = "ForgePaoSuccess";
			string path = basePath + "ForgePaoSuccess";
			Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 炮台合成失败音效
        /// </summary>
        public static void PlayForgePaoFail()
        {
            const string clipName = "ForgePaoFail";
            string path = basePath + "ForgePaoFail";
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }


        /// <summary>
        /// Destroys the GameObject hosting each held lucky-bag or newbie-pack source, which also
        /// stops its audio. The field is then cleared so later null checks skip it.
        /// </summary>
        public static void CloseFuDaiXinShouLiBao()
        {
            if (fuDaiOpenSoundGO != null)
            {
                UnityEngine.Object.Destroy(fuDaiOpenSoundGO.gameObject);
                fuDaiOpenSoundGO = null;
            }
            if (fuDaiCloseSoundGO != null)
            {
                UnityEngine.Object.Destroy(fuDaiCloseSoundGO.gameObject);
                fuDaiCloseSoundGO = null;
            }
            if (xinShouLiBaoOpenGO != null)
            {
                UnityEngine.Object.Destroy(xinShouLiBaoOpenGO.gameObject);
                xinShouLiBaoOpenGO = null;
            }
            if (xinShouLiBaoCloseGO != null)
            {
                UnityEngine.Object.Destroy(xinShouLiBaoCloseGO.gameObject);
                xinShouLiBaoCloseGO = null;
            }
        }

        /// <summary>
        /// 福袋打开音效
        /// </summary>
        public static void PlayFuDaiOpen()
        {
            // Plays at most once per user. The key "openfudai" plus the user id is written after
            // playing, and its presence in YStorage ends later calls here.
            if (YStorage.HasKey("openfudai" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id))
            {
                return;
            }
            // Any held lucky-bag or newbie-pack sound is destroyed first so it does not overlap
            // this one.
            CloseFuDaiXinShouLiBao();
            const string clipName = "fudai-open";
            string path = basePath + clipName;
            fuDaiOpenSoundGO = Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
            YStorage.SetInt("openfudai" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id, 1);
        }

        /// <summary>
        /// 福袋关闭
        /// </summary>
        public static void PlayFuDaiClose()
        {
            // Same once-per-user rule as PlayFuDaiOpen but with a separate "closefudai" key, so
            // opening and closing each play once.
            if (YStorage.HasKey("closefudai"+SOLMEREN.UserInfo.UserInfoModel.Instance.Id))
            {
                return;
            }
            CloseFuDaiXinShouLiBao();
            const string clipName = "fudai-close";
            string path = basePath + clipName;
            fuDaiCloseSoundGO = Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
            YStorage.SetInt("closefudai" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id, 1);
        }

        /// <summary>
        /// 欢迎登录界面播放的声音：顶级渔翁
        /// </summary>
        public static void PlayHuanYingDJS()
        {
            const string clipName = "huanying-djs";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 欢迎登录界面播放的声音：人人捕鱼
        /// </summary>
        public static void PlayHuanYingRRBY()
        {
            const string clipName = "huanying-rrby";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        /// <summary>
        /// 获得奖券音效
        /// </summary>
        public static void PlayJiangJuan()
        {
            const string clipName = "jiangquan";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName));
        }

        public static void PlayJiZiZhuanPan(GameObject go)
        {
            const string clipName = "xiaomali_zhuandong";
            string path = basePath + clipName;
            // The GameObject is handed on as a fourth argument to Lib.Sound.Play;
            // PlayJiZiZhuanPanResult does the same with the result clip.
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName),go);
        }

        public static void PlayJiZiZhuanPanResult(GameObject go)
        {
            const string clipName = "xiaomali-ding";
            string path = basePath + clipName;
            Lib.Sound.Play(path, 0, GetVolumeByBase(clipName),go);
        }

        /// <summary>
        /// Entry in soundDb: dbValue is the divisor and fixValue the multiplier in GetVolumeByBase,
        /// so a higher dbValue makes a clip quieter.
        /// </summary>
        public struct SoundInfo
        {
            public float dbValue;
            public float fixValue;
            public SoundInfo(float d, float f)
            {
                dbValue = d;
                fixValue = f;
            }
        }
    }
}
