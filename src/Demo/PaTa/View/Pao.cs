/*
 * Drives the player's cannon turret. Each frame, Update points the barrel at the locked fish,
 * drawing the lock line, or at RotationHudu. After Fire it steps the muzzle flash and barrel
 * recoil frames until the cycle ends. Sprite names for barrel, flash and base come from the role's
 * VIP level through vipPaoMap. SendFireCMD checks the bullet cap and game state, then creates a
 * bullet aimed by getHuduByPos. The rest updates the gold and diamond labels and plays a pop
 * animation on the gold label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class Pao : MonoBehaviour
	{

		public static Dictionary<uint, Pao> UserPaoMap = new Dictionary<uint, Pao>();
		public UISprite spritePaotai;


        /// <summary>
        /// 最大子弹数量，服务器、客户端都需要限制。
        /// </summary>
        private const int maxBulletCount = 20;

		public UILabel labelCurrGold;
		public UILabel labelCurrZuan;

		public UISprite huo;

		public GameObject lockPaopao, lockGuang;

		public int PitX;
		public int PitY;

		private bool isFiring = false;
		private float time = 0f;

		/// <summary>
		/// Flash frames per second while firing. Start and Update recompute it as bullets per
		/// second times the 5 flash frames, so one recoil cycle lasts about one bullet interval.
		/// </summary>
		private int huoFramePerSec = 25;

		private int spriteNum = 2;
		private int spriteHuoNum = 5;

		/// <summary>
		/// Barrel angle in radians, counted from the x axis. 1.57 is close to pi/2, so the barrel
		/// starts upright, with rz about 90 degrees.
		/// </summary>
		[HideInInspector]
		public float RotationHudu = 1.57f;
		private float rz = 90;

        public static Pao Instance = null;
        
		private void Start()
		{
            // Only the first Pao to run Start becomes Instance; later ones leave it unchanged.
            if(!Instance)
            {
                Pao.Instance = gameObject.GetComponent<Pao>();
            }
            
			huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;

			ChangePaoSprite();
			ChangeHuoSprite();

			RotationHudu = 1.57f;
		}

        public GameObject pao;
        public UISprite paoSprite;

        /// <summary>
        /// Barrel size and x offset for one recoil frame. The alpha argument is an int and defaults
        /// to 0.
        /// </summary>
        private struct paoXingBianInfo
        {

            public int width;
            public int height;
            public int xPos;
            public float alpha;

            public paoXingBianInfo(int w, int h, int x, int a = 0)
            {
                width = w;
                height = h;
                xPos = x;
                alpha = a;
            }
        }
        //需要严格和动画播放配套，不可擅自修改。
        List<paoXingBianInfo> paoInfoArray = new List<paoXingBianInfo>()
        {
            new paoXingBianInfo(270, 320, 100),
            new paoXingBianInfo(203, 280, 60),
            new paoXingBianInfo( 220, 330, 70),
            new paoXingBianInfo(237, 328, 80),
            new paoXingBianInfo( 254, 324, 90),
        };
        
        /// <summary>
        /// VIP level to sprite name prefix, covering levels 0 to 10. A viplv outside this range
        /// throws KeyNotFoundException in every GetCurrent* method.
        /// </summary>
        Dictionary<int, string> vipPaoMap = new Dictionary<int, string>()
        {
            {0, "1_0"},
            {1, "100"},
            {2, "200"},
            {3, "300"},
            {4, "400"},
            {5, "500"},
            {6, "600"},
            {7, "700"},
            {8, "800"},
            {9, "900"},
            {10, "1000"},
        };

		protected void Update()
		{
			//锁定中，转向锁定对象
            if (User.Role.IsLocked && Demo.Buyu.View.FishBase.fishMap.ContainsKey(User.Role.lockFishId))
            {
				Vector3 srcPos = Demo.Buyu.View.FishBase.GetOne(User.Role.lockFishId).GetFishPos();
                Vector3 endPos = Demo.Buyu.View.FishBase.GetOne(User.Role.lockFishId).GetFishPos();
                float pax = srcPos.x - PitX;
                float pay = srcPos.y - PitY;
                // Atan only returns angles between -pi/2 and pi/2, so adding pi when the target is
                // left of the pit (pax < 0) covers the left half-plane.
                RotationHudu = (float)Math.Atan(pay / pax);
                if (pax < 0)
                {
                    RotationHudu += (float)Math.PI;
                }
                SOLMEREN.Lib.YLog.Error(" User.Role.lockFishId " + User.Role.lockFishId);
                SOLMEREN.Lib.YLog.Error(" User.Role.posCurr " + endPos);


                ShowPaopao(endPos);
            }
            else
            {
                HidePaopao();
            }

			rz = (RotationHudu*180)/(float)Math.PI;
			pao.transform.localEulerAngles = new Vector3(0, 0, rz);

			if(isFiring)
			{
				// Worked example: with bulletPerSec 4 the rate is 20 frames/s. At 0.06s the raw
				// index is 1 and frame 2 is shown. At 0.2s the raw index reaches 4, index becomes
				// 0 and the recoil ends.
				time += Time.deltaTime;
				huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
				// Frame index comes from time spent firing. The +1 makes the first frame shown be
				// 1, and passing the last frame gives 0, which ends the recoil.
				int index = (int)(time * huoFramePerSec);
				index = (index + 1 >= spriteHuoNum) ? 0 : index + 1;
				if(huo != null)
				{
					ChangeHuoSprite(index);
				}
				if(index == 0)
				{
					isFiring = false;
					time = 0;
				}

				// Index 0 is the rest pose, so the barrel size and offset return to normal on the
				// same frame that firing stops.
				paoSprite.width = paoInfoArray[index].width;
				paoSprite.height = paoInfoArray[index].height;
				paoSprite.transform.localPosition = new Vector3(paoInfoArray[index].xPos, 0, 0);
			}
		}

        GameObject scaleGO;
        /// <summary>
        /// Grows the gold label to 1.2x over 0.5s. iTween then calls ScaleToMin by name on this
        /// object with the label as argument, so renaming ScaleToMin breaks the shrink back.
        /// </summary>
        public void GoldScaleAnimate()
        {
            scaleGO = labelCurrGold.gameObject;
            
            Hashtable args = new Hashtable();
            args.Add("scale", Vector3.one * 1.2f);
            args.Add("time", 0.5f);
            args.Add("easeType", iTween.EaseType.easeInElastic);
            args.Add("oncomplete", "ScaleToMin");
            args.Add("oncompletetarget", gameObject);
            args.Add("oncompleteparams", scaleGO);

            iTween.ScaleTo(scaleGO, args);
        }

        public void ScaleToMin(GameObject go)
        {
            Hashtable args = new Hashtable();
            args.Add("scale", Vector3.one);
            args.Add("time", 0.5f);
            args.Add("easeType", iTween.EaseType.easeInElastic);

            iTween.ScaleTo(go, args);
        }

        int tmpVipLevel = 0;
		/// <summary>
		/// Only stores the angle and starts the recoil. The barrel turns and the frames advance in
		/// the next Update.
		/// </summary>
		public void Fire(float rotation)
		{
            RotationHudu = rotation;
			isFiring = true;
		}

		public void FireSound()
		{
			SoundCommon.PlayPaoBase();
		}

        int bulletId = 0;
        /// <summary>
        /// return false ：发送失败
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool SendFireCMD(Vector3 pos)
        {
            if(Bullet.bulletMap.Count > maxBulletCount)
            {
                return false;
            }
            //is not buyuing
            if(!Director.Instance.isBuYuing)
            {
                return false;
            }
            
            Bullet.Create((int)bulletId, Demo.Common.Model.UserInfo.Role.Id, getHuduByPos(pos), (long)DateTime.Now.Ticks);
            bulletId++;
            return true;
        }

		public string GetCurrentBulletName()
		{
            return vipPaoMap[UserInfo.Role.viplv];
		}

		public string GetCurrentPaoSprite()
		{
            return vipPaoMap[UserInfo.Role.viplv];
		}

		public string GetCurrentHuoSprite()
		{
            return vipPaoMap[UserInfo.Role.viplv];
		}
		
		public string GetCurrentPaoBottomSprite()
		{
            // VIP 0 maps to "1_0", whose base is "bottom_1". Other levels append the prefix, e.g.
            // viplv 3 gives "bottom_300".
            if(vipPaoMap[UserInfo.Role.viplv] == "1_0")
                return "bottom_1";
            return "bottom_" + vipPaoMap[UserInfo.Role.viplv];
        }

        public void ChangeHuoSprite(int spriteIndex = 0)
        {
            string huoSprite = GetCurrentHuoSprite();
            // Example: viplv 2 at frame 3 gives "huo_200_3". The flash sprite is always set. The
            // base sprite is reset only at frame 0 and only outside the JuLong and BingJing modes.
            huo.spriteName = "huo_" + huoSprite + "_" + spriteIndex;

            if(Common.Model.Game.GetOne().isPlayingJuLong() || Common.Model.Game.GetOne().isPlayingBingJing())
            {
                return;
            }

            if(spriteIndex == 0)
            {
                spritePaotai.spriteName = GetCurrentPaoBottomSprite();
            }
        }

        public void ChangePaoSprite(int spriteIndex = 0)
        {
            // In the JuLong or BingJing modes the barrel and base sprites are left unchanged.
            // Otherwise the barrel is named prefix plus frame, e.g. "300_0".
            if(!Common.Model.Game.GetOne().isPlayingJuLong() && !Common.Model.Game.GetOne().isPlayingBingJing())
            {
                string paoSprite = GetCurrentPaoSprite();
                paoSprite = paoSprite + "_" + spriteIndex;

                this.paoSprite.spriteName = paoSprite;
                if(spriteIndex == 0)
                {
                    spritePaotai.spriteName = GetCurrentPaoBottomSprite();
                }
            }
        }
        
        public void UpdateScore(long currScore)
        {
            labelCurrGold.text = currScore.ToString();
        }

        public void UpdateDiamond(long currDiamond)
        {
            if(labelCurrZuan != null)
            {
                labelCurrZuan.text = currDiamond.ToString();
            }
        }

        public static void InitAll()
        {

        }

        List<Vector3> coinPosList = new List<Vector3>()
        {
            new Vector3(1635, 40, 0),
            new Vector3(1635, 1040, 0),
            new Vector3(50, 1040, 0),
            new Vector3(50, 40, 0),
        };

        /// <summary>
        /// Stretches the lock line from the barrel to the fish. endPos is first moved into this
        /// object's local space, then measured from the barrel.
        /// </summary>
        public void ShowPaopao(Vector3 endPos)
        {
            lockPaopao.SetActive(true);
            lockGuang.SetActive(true);

            Vector3 src = pao.transform.localPosition;
            endPos -= transform.localPosition;
            float pax = endPos.x - src.x;
            float pay = endPos.y - src.y;
            float hudu = (float)Math.Sqrt(pax * pax + pay * pay);
            // The line length is rounded down to a multiple of 31, e.g. a distance of 100 gives a
            // width of 93.
            int paoW = ((int)hudu / 31) * 31;
            // The sprite is placed at the midpoint between the barrel and the target and rotated
            // to the line's angle.
            float paoX = src.x + pax / 2;
            float paoY = src.y + pay / 2;
            float rz = (float)(Math.Atan(pay / pax) * 180 / Math.PI);
			
            lockPaopao.transform.localEulerAngles = new Vector3(0, 0, rz);
            lockPaopao.transform.localPosition = new Vector3(paoX, paoY);
            lockPaopao.GetComponent<UISprite>().width = paoW;

            isPaopaoShow = true;
        }

        bool isPaopaoShow;
        public void HidePaopao()
        {
            // The flag skips SetActive calls on every frame while the line is already hidden.
            if(isPaopaoShow)
            {
                lockPaopao.SetActive(false);
                lockGuang.SetActive(false);

                isPaopaoShow = false;
            }
        }

        /// <summary>
        /// 砲台的纹理
        /// </summary>
        /// <param name="paoId"></param>
        /// <returns></returns>
        public static string GetPaoSprite(int paoId)
        {
            string paoName = string.Empty;
            // Only id 1 gets the "1_2" prefix, giving "1_2_0". Any other id gets just the "_0"
            // suffix.
            if(paoId == 1)
                paoName = paoId + "_2";
            paoName += "_0";
            return paoName;
        }
        /// <summary>
        /// 砲台的纹理
        /// </summary>
        /// <param name="paoId"></param>
        /// <returns></returns>
        public static string GetSprite(int paoId)
        {
            string paoName = string.Empty;
            if (paoId == 1)
                paoName = paoId + "_2";
            paoName += "_0";
            return paoName;
        }

        /// <summary>
        /// Same aiming maths as Update, measured from PitX/PitY. The result is clamped between
        /// Jiaodu2Hudu(5) and Jiaodu2Hudu(175), so a shot can never point too close to the
        /// horizontal.
        /// </summary>
        public float getHuduByPos(UnityEngine.Vector3 pos)
        {
            if (pos.x == 0 && pos.y == 0)
            {
                //防止点击区域为空时，Rotaion是0
                return RotationHudu;
            }
            float pax = pos.x - PitX;
            float pay = pos.y - PitY;

            float hudu = (float)Math.Atan(pay / pax);
            if (pax < 0)
            {
                hudu += (float)Math.PI;
            }

            float maxHd = Demo.Lib.PositionUtil.Jiaodu2Hudu(175);
            if (hudu > maxHd)
            {
                hudu = maxHd;
            }
            float minHd = Demo.Lib.PositionUtil.Jiaodu2Hudu(5);
            if (hudu < minHd)
            {
                hudu = minHd;
            }
            return hudu;
        }
    }
}
