/*
 * Controls the local player's cannon. RotationHudu, in radians, is turned into the barrel's z
 * rotation every frame. After Fire, Update plays a short five-frame recoil and muzzle-flash
 * sequence. getHuduByPos turns a screen position into a clamped firing angle, and SendFireCMD
 * creates the bullet if the bullet cap and game state allow it. The sprite names for cannon, base
 * and flash come from the player's VIP level through vipPaoMap. The first Pao to run Start becomes
 * the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using SOLMEREN.Common.Model;
using SOLMEREN;
using SOLMEREN.UserInfo;

namespace SOLMEREN.PaTa
{
    public class Pao : MonoBehaviour
    {
        public UISprite spritePaotai;
        /// <summary>
        /// SendFireCMD refuses once Bullet.bulletMap holds more than this many entries, so at most
        /// 21 exist before refusal.
        /// </summary>
        const int maxBulletCount = 20;
        const int maxUserBulletCount = 20;
        public  UILabel      labelCurrGold;
        public UILabel      labelCurrZuan;
        public UISprite huo;
        public  GameObject     lockPaopao;
        public GameObject lockGuang;

        public int PitX;
        public int PitY;
        bool isFiring = false;
        float time = 0;
        int huoFramePerSec;
        int spriteNum;
        int spriteHuoNum;

        public static Dictionary<uint, Pao> UserPaoMap = new Dictionary<uint, Pao>();
        public static Pao Instance = null;
        public float RotationHudu = 0;

        float rz = 0;
        public GameObject pao;
        public UISprite paoSprite;
        /// <summary>
        /// The constructor fills the per-frame recoil geometry and the VIP table before Start reads
        /// them.
        /// </summary>
        public Pao()
            : base()
        {
            huoFramePerSec = 25;
            spriteNum = 2;
            spriteHuoNum = 5;
            // There is one entry per flash frame: width, height and x offset of the barrel sprite.
            // Index 0, 270x320 at x = 100, is the rest pose; frames 1 to 4 are shorter and pulled
            // back. alpha is not read in this file.
            paoInfoArray = new List<paoXingBianInfo>
            {
                new paoXingBianInfo(270,320,100,0),
                new paoXingBianInfo(203,280,60,0),
                new paoXingBianInfo(220,330,70,0),
                new paoXingBianInfo(237,328,80,0),
                new paoXingBianInfo(254,324,90,0)
            };

            Dictionary<int, string> dd = new Dictionary<int, string>();

            // Maps VIP levels 0 to 10 to sprite suffixes. Any other level makes the Dictionary
            // lookups below throw KeyNotFoundException.
            dd.Add(0, "200");
            dd.Add(1, "201");
            dd.Add(2, "202");
            dd.Add(3, "203");
            dd.Add(4, "204");
            dd.Add(5, "205");
            dd.Add(6, "206");
            dd.Add(7, "207");
            dd.Add(8, "208");
            dd.Add(9, "209");
            dd.Add(10, "210");
            
            vipPaoMap = dd;

            userBulletCount = new Dictionary<int, int>();
        }

        void Start()
        {
            if (!Instance)
            {
                Instance = this.gameObject.GetComponent<Pao>();
            }

            // This sets five flash frames per shot interval. At 5 shots per second the flash runs
            // at 25 frames per second.
            this.huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;

            this.ChangePaoSprite();

            this.ChangeHuoSprite();

            // 1.57 rad is about 90 degrees once Update converts it.
            RotationHudu = 1.57f;
        }

        private struct paoXingBianInfo
        {
            public int width;
            public int height;
            public int xPos;
            public float alpha;

            public paoXingBianInfo(int w, int h,int x,int a=0)
            {
                this.width = w;
                this.height = h;
                this.xPos = x;
                this.alpha = a;
            }
        }
        List<paoXingBianInfo> paoInfoArray;

        Dictionary<int, string> vipPaoMap;
        int tmpVipLevel;

        int bulletId = 0;
        long lastCheckTicks = 0;
        Dictionary<int, int> userBulletCount;

        void Update()
        {
            // Converts radians to degrees for localEulerAngles.
            rz = RotationHudu * 180 / Mathf.PI;


            pao.transform.localEulerAngles = new Vector3(0, 0, rz);

            if (this.isFiring)
            {
                time += Time.deltaTime;

                // The frame rate is re-read in case bulletPerSec changed while firing.
                if (this.huoFramePerSec != MousePos.bulletPerSec * this.spriteHuoNum)
                {
                    this.huoFramePerSec = MousePos.bulletPerSec * this.spriteHuoNum;
                }

                // Frames advance from elapsed time, and wrapping to 0 ends the sequence. At 25
                // fps, t = 0.13 s gives 3, shown as frame 4. At t = 0.16 s the index is 4, and 4 +
                // 1 ≥ 5 wraps to 0, stopping after about 0.16 s.
                int index = (int)(time * this.huoFramePerSec);

                index = (index + 1 >= spriteHuoNum) ? 0 : index + 1;

                if (this.huo != null)
                {
                    this.ChangeHuoSprite(index);
                }

                if (index == 0)
                {
                    this.isFiring = false;
                    time = 0;
                }

                // Applies the frame's barrel geometry. Frame 0 restores the rest pose at the end
                // of the sequence.
                this.paoSprite.width = this.paoInfoArray[index].width;
                this.paoSprite.height = this.paoInfoArray[index].height;
                this.paoSprite.transform.localPosition = new Vector3(this.paoInfoArray[index].xPos, 0, 0);
            }
        }

        /// <summary>
        /// Sets the barrel angle and starts the flash. Calling this while a flash is running does
        /// not reset time, so the running sequence just continues.
        /// </summary>
        public void Fire(float rotation)
        {
            this.RotationHudu = rotation;
            this.isFiring = true;
        }

        public void FireSound()
        {
            //播一个开炮音
            SoundCommon.PlayPaoBase();
        }

        public float getHuduByPos(Vector3 pos)
        {
            // (0,0) is the aim sent for space or auto fire. It keeps the current angle.
            if (pos.x == 0 && pos.y == 0)
            {
                return this.RotationHudu;
            }

            float dx = pos.x - this.PitX;
            float dy = pos.y - this.PitY;
            // Atan gives a value between -π/2 and π/2, and adding π for dx < 0 covers the left
            // side. With PitX 960, a point at dx = -100, dy = 100 gives -π/4 + π ≈ 2.356.
            float hudu = Mathf.Atan(dy / dx);

            if (dx < 0)
            {
                hudu += Mathf.PI;
            }
            // The angle is clamped to the range from Jiaodu2Hudu(5) to Jiaodu2Hudu(175) before it
            // is returned.
            float hudu_l = SOLMEREN.Lib.PositionUtil.Jiaodu2Hudu(300 - 125);

            if (hudu > hudu_l)
            {
                hudu = hudu_l;
            }

            float hudu_s = SOLMEREN.Lib.PositionUtil.Jiaodu2Hudu(5);
            if (hudu < hudu_s)
            {
                hudu = hudu_s;
            }

            return hudu;
        }


        /// <summary>
        /// This returns false when the bullet cap is exceeded or Director.Instance.isBuYuing is
        /// false. Otherwise it creates a bullet with the role id, the clamped angle and
        /// DateTime.Now.Ticks, and returns true.
        /// </summary>
        public bool SendFireCMD(Vector3 pos)
        {
            if ((Bullet.bulletMap.Count) > maxBulletCount)
            {
                return false;
            }
            if (!Director.Instance.isBuYuing)
            {
                return false;
            }

            int id = Bullet.Create(User.Role.Id, getHuduByPos(pos), DateTime.Now.Ticks);
            id += 1;

            return true;
        }


        public string GetCurrentBulletName()
        {
            return vipPaoMap[Singleton<UserInfoModel>.Instance.UserInfo.Vip];
        }
        

        public void ChangeHuoSprite(int spriteIndex = 0)
        {
            //炮台等级区分
            string type = vipPaoMap[Singleton<UserInfoModel>.Instance.UserInfo.Vip];
            // For VIP 3 and frame 2 the name is "huo_2032".
            this.huo.spriteName = "huo_" + type + spriteIndex;
        }

        public void ChangePaoSprite()
        {
            string type = string.Empty;
            // For VIP 3 this gives "cannon_203" for the barrel and "bottom_203" for the base.
            type = "cannon_" + vipPaoMap[Singleton<UserInfoModel>.Instance.UserInfo.Vip];
            this.paoSprite.spriteName = type;
            this.spritePaotai.spriteName = "bottom_" + vipPaoMap[Singleton<UserInfoModel>.Instance.UserInfo.Vip];
        }
    }
}
