/*
 * Debug sound-tuning screen built with immediate-mode GUI. Each column of three 50x50 buttons
 * holds one volume field. The top button raises it by 0.05 up to 1, the middle button shows it to
 * two decimals and plays the clip at that volume, and the bottom button lowers it by 0.05 down to
 * 0. Play loads the clip under basePath and hosts it on a temporary AudioSource object.
 */
using Demo.Lib;
using UnityEngine;

public class Tool_Volume : MonoBehaviour
{
	/// <summary>
	/// Host of the clip started most recently. Each Play call destroys it and replaces it.
	/// </summary>
	private GameObject obj;

	/// <summary>
	/// Every volume starts at 0.5 and stays within 0 to 1. The values live only on this component
	/// and are not saved.
	/// </summary>
	private float yusiwang = 0.5f;//鱼死亡
	private float bgMain = 0.5f;//主界面背景音乐

	private float bgInGame = 0.5f;//游戏背景音乐-1
	private float bgInGame2 = 0.5f;//游戏背景音乐-2
	private float bomb = 0.5f;//爆炸1
	private float boom = 0.5f;//爆炸2
	private float coin = 0.5f;//金币爆
	private float coinluoru = 0.5f;//金币落入
	/// <summary>
	/// Not a separate clip. This is the volume for the ten-times burst of the coinluoru clip.
	/// </summary>
	private float coinluoru111 = 0.5f;//金币落入
	private float lightingchain = 0.5f;//闪电
	private float levelup = 0.5f;//升级
	private float scorepanelB = 0.5f;//转盘
	private float bossLaixi = 0.5f;//boss来袭

	private float Diamond = 0.5f;//钻石掉
	private float DiamondIn = 0.5f;//钻石落入
	private float nijiubunengwenroudianma = 0.5f;//boss当时的说话
	private float unlockPaoSuccess = 0.5f;//解锁炮这个界面出来的时候
	private float hengdouqifuwo = 0.5f;//两个小姑娘说话

	private float bgInGameBoss = 0.5f;//boss背景音乐

	void OnGUI ()
	{
		// Columns are 60 pixels apart, with rows at y 0, 50 and 100. GUI.Button is true only for
		// the call that handles the click.
		if (GUI.Button(new Rect(0, 0, 50, 50), "鱼死亡+"))
		{
			this.yusiwang = this.yusiwang + 0.05f;
			// Starting from 0.5, ten presses bring the value to about 1, where Mathf.Min holds it.
			this.yusiwang = Mathf.Min(1f, this.yusiwang);
		}
		if (GUI.Button(new Rect(0, 50, 50, 50), this.yusiwang.ToString("#0.00")))
		{
			// The clip name differs from the field name.
			string pathName = basePath + "tiananifadacaila";
			this.Play(pathName, 0f, this.yusiwang);
		}
		if (GUI.Button(new Rect(0, 100, 50, 50), "鱼死亡-"))
		{
			this.yusiwang = this.yusiwang - 0.05f;
			// Mathf.Max stops the value at 0, so ten presses from 0.5 mute the clip.
			this.yusiwang = Mathf.Max(0f, this.yusiwang);
		}

		if (GUI.Button(new Rect(60, 0, 50, 50), "主界面背景音乐+"))
		{
			this.bgMain = this.bgMain + 0.05f;
			this.bgMain = Mathf.Min(1f, this.bgMain);
		}
		if (GUI.Button(new Rect(60, 50, 50, 50), this.bgMain.ToString("#0.00")))
		{
			string pathName = basePath + "bgMain";
			this.Play(pathName, 0f, this.bgMain);
		}
		if (GUI.Button(new Rect(60, 100, 50, 50), "主界面背景音乐-"))
		{
			this.bgMain = this.bgMain - 0.05f;
			this.bgMain = Mathf.Max(0f, this.bgMain);
		}


		// The two in-game music columns tune separate clips, bgInGame and bgInGame2.
		if (GUI.Button(new Rect(120, 0, 50, 50), "游戏背景音乐-1 +"))
		{
			this.bgInGame = this.bgInGame + 0.05f;
			this.bgInGame = Mathf.Min(1f, this.bgInGame);
		}
		if (GUI.Button(new Rect(120, 50, 50, 50), this.bgInGame.ToString("#0.00")))
		{
			string pathName = basePath + "bgInGame";
			this.Play(pathName, 0f, this.bgInGame);
		}
		if (GUI.Button(new Rect(120, 100, 50, 50), "游戏背景音乐-1 -"))
		{
			this.bgInGame = this.bgInGame - 0.05f;
			this.bgInGame = Mathf.Max(0f, this.bgInGame);
		}

		if (GUI.Button(new Rect(180, 0, 50, 50), "游戏背景音乐-2 +"))
		{
			this.bgInGame2 = this.bgInGame2 + 0.05f;
			this.bgInGame2 = Mathf.Min(1f, this.bgInGame2);
		}
		if (GUI.Button(new Rect(180, 50, 50, 50), this.bgInGame2.ToString("#0.00")))
		{
			string pathName = basePath + "bgInGame2";
			this.Play(pathName, 0f, this.bgInGame2);
		}
		if (GUI.Button(new Rect(180, 100, 50, 50), "游戏背景音乐-2 -"))
		{
			this.bgInGame2 = this.bgInGame2 - 0.05f;
			this.bgInGame2 = Mathf.Max(0f, this.bgInGame2);
		}

		// Two explosion clips, bomb and boom, have their own columns.
		if (GUI.Button(new Rect(240, 0, 50, 50), "爆炸1 +"))
		{
			this.bomb = this.bomb + 0.05f;
			this.bomb = Mathf.Min(1f, this.bomb);
		}
		if (GUI.Button(new Rect(240, 50, 50, 50), this.bomb.ToString("#0.00")))
		{
			string pathName = basePath + "bomb";
			this.Play(pathName, 0f, this.bomb);
		}
		if (GUI.Button(new Rect(240, 100, 50, 50), "爆炸1 -"))
		{
			this.bomb = this.bomb - 0.05f;
			this.bomb = Mathf.Max(0f, this.bomb);
		}

		if (GUI.Button(new Rect(300, 0, 50, 50), "爆炸2 +"))
		{
			this.boom = this.boom + 0.05f;
			this.boom = Mathf.Min(1f, this.boom);
		}
		if (GUI.Button(new Rect(300, 50, 50, 50), this.boom.ToString("#0.00")))
		{
			string pathName = basePath + "boom";
			this.Play(pathName, 0f, this.boom);
		}
		if (GUI.Button(new Rect(300, 100, 50, 50), "爆炸2 -"))
		{
			this.boom = this.boom - 0.05f;
			this.boom = Mathf.Max(0f, this.boom);
		}

		if (GUI.Button(new Rect(360, 0, 50, 50), "金币爆 +"))
		{
			this.coin = this.coin + 0.05f;
			this.coin = Mathf.Min(1f, this.coin);
		}
		if (GUI.Button(new Rect(360, 50, 50, 50), this.coin.ToString("#0.00")))
		{
			string pathName = basePath + "coin";
			this.Play(pathName, 0f, this.coin);
		}
		if (GUI.Button(new Rect(360, 100, 50, 50), "金币爆 -"))
		{
			this.coin = this.coin - 0.05f;
			this.coin = Mathf.Max(0f, this.coin);
		}

		// The coinluoru clip is tuned here on its own. The next column reuses it as a burst.
		if (GUI.Button(new Rect(420, 0, 50, 50), "金币落入+"))
		{
			this.coinluoru = this.coinluoru + 0.05f;
			this.coinluoru = Mathf.Min(1f, this.coinluoru);
		}
		if (GUI.Button(new Rect(420, 50, 50, 50), this.coinluoru.ToString("#0.00")))
		{
			string pathName = basePath + "coinluoru";
			this.Play(pathName, 0f, this.coinluoru);
		}
		if (GUI.Button(new Rect(420, 100, 50, 50), "金币落入-"))
		{
			this.coinluoru = this.coinluoru - 0.05f;
			this.coinluoru = Mathf.Max(0f, this.coinluoru);
		}

		if (GUI.Button(new Rect(480, 0, 50, 50), "金币哗啦+"))
		{
			this.coinluoru111 = this.coinluoru111 + 0.05f;
			this.coinluoru111 = Mathf.Min(1f, this.coinluoru111);
		}
		// Plays the coinluoru clip ten times through Sound.Play instead of this.Play, with delays
		// 0, 0.15, and so on up to 1.35 seconds, all at the coinluoru111 volume.
		if (GUI.Button(new Rect(480, 50, 50, 50), this.coinluoru111.ToString("#0.00")))
		{
			string pathName = basePath + "coinluoru";
			for (int i = 0; i < 10; i++)
			{
				Demo.Lib.Sound.Play(pathName,  ((float)i) * 0.15f, this.coinluoru111);
			}
		}
		if (GUI.Button(new Rect(480, 100, 50, 50), "金币哗啦-"))
		{
			this.coinluoru111 = this.coinluoru111 - 0.05f;
			this.coinluoru111 = Mathf.Max(0f, this.coinluoru111);
		}

		// Column at x 540 for the lightingchain clip.
		if (GUI.Button(new Rect(540, 0, 50, 50), "闪电+"))
		{
			this.lightingchain = this.lightingchain + 0.05f;
			this.lightingchain = Mathf.Min(1f, this.lightingchain);
		}
		if (GUI.Button(new Rect(540, 50, 50, 50), this.lightingchain.ToString("#0.00")))
		{
			string pathName = basePath + "lightingchain";
			this.Play(pathName, 0f, this.lightingchain);
		}
		if (GUI.Button(new Rect(540, 100, 50, 50), "闪电-"))
		{
			this.lightingchain = this.lightingchain - 0.05f;
			this.lightingchain = Mathf.Max(0f, this.lightingchain);
		}

		if (GUI.Button(new Rect(600, 0, 50, 50), "升级+"))
		{
			this.levelup = this.levelup + 0.05f;
			this.levelup = Mathf.Min(1f, this.levelup);
		}
		if (GUI.Button(new Rect(600, 50, 50, 50), this.levelup.ToString("#0.00")))
		{
			string pathName = basePath + "levelup";
			this.Play(pathName, 0f, this.levelup);
		}
		if (GUI.Button(new Rect(600, 100, 50, 50), "升级-"))
		{
			this.levelup = this.levelup - 0.05f;
			this.levelup = Mathf.Max(0f, this.levelup);
		}

		// The field and clip are both named scorepanelB.
		if (GUI.Button(new Rect(660, 0, 50, 50), "转盘+"))
		{
			this.scorepanelB = this.scorepanelB + 0.05f;
			this.scorepanelB = Mathf.Min(1f, this.scorepanelB);
		}
		if (GUI.Button(new Rect(660, 50, 50, 50), this.scorepanelB.ToString("#0.00")))
		{
			string pathName = basePath + "scorepanelB";
			this.Play(pathName, 0f, this.scorepanelB);
		}
		if (GUI.Button(new Rect(660, 100, 50, 50), "转盘-"))
		{
			this.scorepanelB = this.scorepanelB - 0.05f;
			this.scorepanelB = Mathf.Max(0f, this.scorepanelB);
		}

		if (GUI.Button(new Rect(720, 0, 50, 50), "boss来袭+"))
		{
			this.bossLaixi = this.bossLaixi + 0.05f;
			this.bossLaixi = Mathf.Min(1f, this.bossLaixi);
		}
		if (GUI.Button(new Rect(720, 50, 50, 50), this.bossLaixi.ToString("#0.00")))
		{
			string pathName = basePath + "bossLaixi";
			this.Play(pathName, 0f, this.bossLaixi);
		}
		if (GUI.Button(new Rect(720, 100, 50, 50), "boss来袭-"))
		{
			this.bossLaixi = this.bossLaixi - 0.05f;
			this.bossLaixi = Mathf.Max(0f, this.bossLaixi);
		}

		// The Diamond and DiamondIn columns tune the drop and land sounds as separate clips.
		if (GUI.Button(new Rect(780, 0, 50, 50), "钻石掉+"))
		{
			this.Diamond = this.Diamond + 0.05f;
			this.Diamond = Mathf.Min(1f, this.Diamond);
		}
		if (GUI.Button(new Rect(780, 50, 50, 50), this.Diamond.ToString("#0.00")))
		{
			string pathName = basePath + "Diamond";
			this.Play(pathName, 0f, this.Diamond);
		}
		if (GUI.Button(new Rect(780, 100, 50, 50), "钻石掉-"))
		{
			this.Diamond = this.Diamond - 0.05f;
			this.Diamond = Mathf.Max(0f, this.Diamond);
		}

		if (GUI.Button(new Rect(840, 0, 50, 50), "钻石落入+"))
		{
			this.DiamondIn = this.DiamondIn + 0.05f;
			this.DiamondIn = Mathf.Min(1f, this.DiamondIn);
		}
		if (GUI.Button(new Rect(840, 50, 50, 50), this.DiamondIn.ToString("#0.00")))
		{
			string pathName = basePath + "DiamondIn";
			this.Play(pathName, 0f, this.DiamondIn);
		}
		if (GUI.Button(new Rect(840, 100, 50, 50), "钻石落入-"))
		{
			this.DiamondIn = this.DiamondIn - 0.05f;
			this.DiamondIn = Mathf.Max(0f, this.DiamondIn);
		}

		// The boss music column sits at x 900, ahead of the unlock column, which differs from the
		// field order.
		if (GUI.Button(new Rect(900, 0, 50, 50), "BOSS背景+"))
		{
			this.bgInGameBoss = this.bgInGameBoss + 0.05f;
			this.bgInGameBoss = Mathf.Min(1f, this.bgInGameBoss);
		}
		if (GUI.Button(new Rect(900, 50, 50, 50), this.bgInGameBoss.ToString("#0.00")))
		{
			string pathName = basePath + "bgInGameBoss";
			this.Play(pathName, 0f, this.bgInGameBoss);
		}
		if (GUI.Button(new Rect(900, 100, 50, 50), "BOSS背景-"))
		{
			this.bgInGameBoss = this.bgInGameBoss - 0.05f;
			this.bgInGameBoss = Mathf.Max(0f, this.bgInGameBoss);
		}

		if (GUI.Button(new Rect(960, 0, 50, 50), "解锁炮+"))
		{
			this.unlockPaoSuccess = this.unlockPaoSuccess + 0.05f;
			this.unlockPaoSuccess = Mathf.Min(1f, this.unlockPaoSuccess);
		}
		if (GUI.Button(new Rect(960, 50, 50, 50), this.unlockPaoSuccess.ToString("#0.00")))
		{
			string pathName = basePath + "unlockPaoSuccess";
			this.Play(pathName, 0f, this.unlockPaoSuccess);
		}
		if (GUI.Button(new Rect(960, 100, 50, 50), "解锁炮-"))
		{
			this.unlockPaoSuccess = this.unlockPaoSuccess - 0.05f;
			this.unlockPaoSuccess = Mathf.Max(0f, this.unlockPaoSuccess);
		}

		// The last two columns play the voice clips under their own field names.
		if (GUI.Button(new Rect(1020, 0, 50, 50), "小姑娘1+"))
		{
			this.nijiubunengwenroudianma = this.nijiubunengwenroudianma + 0.05f;
			this.nijiubunengwenroudianma = Mathf.Min(1f, this.nijiubunengwenroudianma);
		}
		if (GUI.Button(new Rect(1020, 50, 50, 50), this.nijiubunengwenroudianma.ToString("#0.00")))
		{
			string pathName = basePath + "nijiubunengwenroudianma";
			this.Play(pathName, 0f, this.nijiubunengwenroudianma);
		}
		if (GUI.Button(new Rect(1020, 100, 50, 50), "小姑娘1-"))
		{
			this.nijiubunengwenroudianma = this.nijiubunengwenroudianma - 0.05f;
			this.nijiubunengwenroudianma = Mathf.Max(0f, this.nijiubunengwenroudianma);
		}

		if (GUI.Button(new Rect(1080, 0, 50, 50), "小姑娘2+"))
		{
			this.hengdouqifuwo = this.hengdouqifuwo + 0.05f;
			this.hengdouqifuwo = Mathf.Min(1f, this.hengdouqifuwo);
		}
		if (GUI.Button(new Rect(1080, 50, 50, 50), this.hengdouqifuwo.ToString("#0.00")))
		{
			string pathName = basePath + "hengdouqifuwo";
			this.Play(pathName, 0f, this.hengdouqifuwo);
		}
		if (GUI.Button(new Rect(1080, 100, 50, 50), "小姑娘2-"))
		{
			this.hengdouqifuwo = this.hengdouqifuwo - 0.05f;
			this.hengdouqifuwo = Mathf.Max(0f, this.hengdouqifuwo);
		}
	}

	/// <summary>
	/// Prefix joined to every clip name passed to Play.
	/// </summary>
	private static string basePath = "Buyu/sound/";

	/// <summary>
	/// Plays one clip on a fresh AudioSource host. Does nothing while the sound switch is off.
	/// </summary>
	public void Play(string pathName, float delay = 0f, float volScaling = 1f)
	{
		// While the switch is off, Play returns early, so the previous host is neither replaced
		// nor stopped.
		bool isSound = Demo.Common.View.Window_Setting.GetSoundSwith();
		if(!isSound) return;
		// Each play replaces the previous host with a new one, so a Destroy scheduled for an
		// earlier clip cannot end this one.
		if (this.obj != null)
		{
			UnityEngine.Object.Destroy(this.obj);
		}
		this.obj = new GameObject();
		if (this.obj.GetComponent<AudioSource>() == null)
		{
			this.obj.AddComponent<AudioSource>();
		}
		AudioSource component = this.obj.GetComponent<AudioSource>();
		// The clip comes from ResManager with the full path, not from ResourceManager.
		component.clip = (Demo.Lib.ResManager.getOne().Load(pathName) as AudioClip);
		if (component.clip == null)
		{
			// If no clip is found, the new host is removed at once and nothing plays.
			UnityEngine.Object.Destroy(this.obj);
		}
		else
		{
			component.volume = volScaling;
			component.PlayDelayed(delay);
			// The host is removed 0.2 seconds after the clip ends. For example, with delay 0 and a
			// 2-second clip, it goes at 2.2 seconds.
			UnityEngine.Object.Destroy(this.obj, delay + component.clip.length + 0.2f);
		}
	}
}
