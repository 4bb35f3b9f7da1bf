/*
 * Spawns, moves, collides and recycles bullets on a 1920×1080 play area. Create takes a cannon's
 * current bullet prefab and either reuses a pooled object for that prefab name or instantiates a
 * new one. It then fills in the flight data and registers the bullet in the static bulletMap by
 * id. Each frame Update moves the bullet by elapsed time, with wall bounces or homing, recomputes
 * its screen cell and checks fish for a hit. A hit calls Kill, which shows the explosion and two
 * seconds later pushes the object back into its per-name pool; reused objects skip one Update
 * while LateUpdate reruns Start.
 */
using SOLMEREN.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuYuScreen = SOLMEREN.GameBuyu.QuYuScreen;
using PositionUtil = Demo.Lib.PositionUtil;

namespace Demo.Buyu.View
{
    public class Bullet : MonoBehaviour
    {
        public GameObject Tuowei;
        public GameObject Baozha;

        public int id;
        public Vector3 startPos;
        public long sendTime;
        public Vector3 currPos;
        public float rotationHudu;


        /// <summary>
        /// Travel speed in units per second. Start and updateCurrentPos multiply it by elapsed
        /// seconds, so 0.1 s moves a bullet 150 units.
        /// </summary>
        static float speed = 1500f;

        private int currentBulletType = 1;//1普通2加农3加特林
        private float bulletRadius = 40f; //40是普通子弹 70 是加农炮范围
        /// <summary>
        /// Velocity components set from rotationHudu in Start, and again whenever homing changes
        /// the heading. They carry no bounce direction; divX and divY supply that.
        /// </summary>
        private float speedX;
        private float speedY;
        private bool isStop;
        private float angle;
        public uint ownerId;
        private long oldTime;
        //是否锁定
        public int lockFishId;
        //xy偏移量
        private float offsetX;
        private float offsetY;

        /// <summary>
        /// Sign multipliers of ±1 applied to each frame's offsets. A bounce off a vertical wall
        /// flips divX and a bounce off a horizontal wall flips divY. Homing resets both to 1
        /// because it recomputes the velocity from scratch.
        /// </summary>
        private float divX = 1;
        private float divY = 1;

        /// <summary>
        /// Screen cell the bullet was last found in by CalcQuYu. colliderCheck uses it to pick and
        /// filter the fish to test.
        /// </summary>
        public QuYuScreen m_curQuYu;
        private Vector3 m_forcalc;
        private bool m_isInpool;

        static int half_screen_w = 960;//1920/2;
        static int quarter_screen_w = 480;// 960/2;
        static int half_screen_h = 540;//1080/2;

        /// <summary>
        /// Grid of eight 480×540 cells covering the 1920×1080 area, four per row. Entry 0 is a
        /// dummy, so indexes 1–8 are what CalcQuYu casts to QuYuScreen. Example: point (1000, 600)
        /// lies in x 960–1440 and y 540–1080, which is entry 7.
        /// </summary>
        static Rect[] m_QuYuIndex = new Rect[9] {
            new Rect(-1, -1, 0, 0),
            new Rect(0, 0, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(0, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h)
        };

        /// <summary>
        /// PoolInitBullet sets this on a reused bullet. While it is true Update does nothing, and
        /// the next LateUpdate reruns Start and clears it.
        /// </summary>
        public bool m_frompool;

        /// <summary>
        /// Idle bullets keyed by prefab name, so a popped object has the look the cannon asked for.
        /// </summary>
        private static Dictionary<string, SinglePool> m_bulletpol = new Dictionary<string, SinglePool>();
        /// <summary>
        /// Live bullets by id. Kill and KillByOwnerId remove entries, and GetOne looks bullets up
        /// here.
        /// </summary>
        public static Dictionary<int, GameObject> bulletMap = new Dictionary<int, GameObject>();
        /// <summary>
        /// Far-off world position where MoveAway parks recycled bullets.
        /// </summary>
        private static Vector3 m_fixpos = new Vector3(-1000, -1000, -1000);
        /// <summary>
        /// Last id handed out by GetNextId. The first id is 1, which keeps 0 free as the failure
        /// value Create returns.
        /// </summary>
        private static int currMaxId = 0;

        public int need_start = 0;
        public string m_userBulletName;

        /// <summary>
        /// Returns the bullet's id, or 0 when the pool hands back an entry with no object. The
        /// start point is the cannon's pit position, and p.Fire runs before the bullet is set up. A
        /// pooled bullet keeps the id stored with it when it was pushed, while a new instance gets
        /// the next counter value.
        /// </summary>
        public static int Create(int id, uint userId, float rotation, long time)
        {
            Pao p = Pao.GetUserPao(userId);
            string bullet_name = p.GetCurrentBulletName();
            Vector3 startPos = new Vector3(p.PitX, p.PitY, 0);
            p.Fire(rotation);

            GameObject bullet;
            bool isInPool = false;
            SinglePool pool = null;
            // On the first use of a prefab name an empty pool is registered but pool stays null,
            // so the code below instantiates a fresh object. Later calls reuse that pool.
            if (!m_bulletpol.ContainsKey(bullet_name))
            {
                m_bulletpol[bullet_name] = new SinglePool();
            }
            else
            {
                pool = m_bulletpol[bullet_name];
            }

            if (pool != null && pool.Count() > 0)
            {
                SPoolBullet temp;
                temp = new SPoolBullet();
                // A failed Pop yields a default entry with a null obj, which the check below turns
                // into a return of 0.
                temp = pool.Pop();
                bullet = temp.obj;
                id = temp.id;
                if (temp.obj == null)
                {
                    return 0;
                }
                isInPool = true;
            }
            else
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_PaoPrefab_Bullet_WITH_ID, bullet_name) as GameObject;
                Transform parent = Lib.GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water/BulletPanel", string.Empty, true).transform;

                // position may be changed in pool init.
                bullet = GameObject.Instantiate(prefab, new Vector3(-10000, -1000), new Quaternion()) as GameObject;
                id = GetNextId();

                // New bullets go under the bullet panel, so the localPosition set below is in the
                // panel's coordinates.
                bullet.transform.parent = parent;
            }
            bullet.transform.localScale = Vector3.one;
            bullet.transform.localPosition = startPos;
            bullet.name = "bullet_" + id;
            Bullet b = bullet.GetComponent<Bullet>();
            b.m_userBulletName = bullet_name;

            b.startPos = startPos;
            b.rotationHudu = rotation;
            b.sendTime = time;
            b.ownerId = userId;
            b.id = id;
            // The lock target is captured at fire time, and is -1 when the owner is not locked.
            b.lockFishId = User.GetInstance(userId).IsLocked ? User.GetInstance(userId).lockFishId : -1;
            // When the id is already present, the existing map entry is kept and only the log line
            // is written.
            if (!bulletMap.ContainsKey(id))
            {
                bulletMap[id] = bullet;
            }
            else
            {
                YLog.Log(new object[] { "-=-=-@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ " + id });
            }

            // Only reused objects need PoolInitBullet. It clears the previous flight's state and
            // sets m_frompool so LateUpdate reruns Start, because Unity calls Start only once per
            // component.
            if (isInPool)
            {
                bullet.GetComponent<Bullet>().PoolInitBullet();
            }
            return id;
        }

        /// <summary>
        /// Null when the id is not in bulletMap, which is the case once Kill or KillByOwnerId has
        /// removed it.
        /// </summary>
        public static Bullet GetOne(int id)
        {
            if (bulletMap.ContainsKey(id))
            {
                return bulletMap[id].GetComponent<Bullet>();
            }
            return null;
        }

        /// <summary>
        /// Switches between the trail object while in flight and the explosion object after a hit.
        /// </summary>
        void setBulletStateNormal(bool isNormal)
        {
            if (isNormal)
            {
                Baozha.SetActive(false);
                Tuowei.SetActive(true);
            }
            else
            {
                Tuowei.SetActive(false);
                Baozha.SetActive(true);
            }
        }

        /// <summary>
        /// Places the bullet where it should be by now, not where it was fired. The gap between
        /// server time and sendTime is in 100 ns ticks and is divided by 10,000,000 to get seconds.
        /// Example: a 0.1 s gap at heading 0 gives start + 130 (muzzle offset) + 150 along x. It
        /// also sets the velocity, sets the z rotation in degrees and seeds oldTime from local time
        /// for updateCurrentPos.
        /// </summary>
        void Start()
        {
            currentBulletType = GameCommon.BulletTypeArray[User.GetInstance(ownerId).CurrBulletType];
            if (!isStop)
            {
                //显示普通状态
                setBulletStateNormal(true);
            }
            speedX = speed * Mathf.Cos(rotationHudu);
            speedY = speed * Mathf.Sin(rotationHudu);
            oldTime = ServerTime.GetOne().GetLocalTimeTick();
            long offsetTickTime = ServerTime.GetOne().GetServerTimeTick() - sendTime;
            float offsetSecTime = (float)offsetTickTime / 10000000;

            Vector3 offsetPos = new Vector3(130f * Mathf.Cos(rotationHudu), 130f * Mathf.Sin(rotationHudu));

            currPos = startPos + offsetPos + new Vector3(speedX * offsetSecTime, speedY * offsetSecTime);
            transform.localEulerAngles = new Vector3(0, 0, rotationHudu * 180 / Mathf.PI);
            angle = transform.localEulerAngles.z;
            transform.localPosition = currPos;
        }

        /// <summary>
        /// Advances currPos by velocity times the local time elapsed since the previous call, so
        /// the movement rate does not depend on frame rate. If the owner is locked on a fish that
        /// is on screen, the heading is turned toward that fish first, every frame. Wall bounces
        /// are tested on the position before this frame's step is added.
        /// </summary>
        public void updateCurrentPos()
        {
			//通过offsetTime的积分即-->时间累加和来确保位置的正确性
			bool isLockedAngle = false;
            if (User.GetInstance(ownerId) != null && User.GetInstance(ownerId).IsLocked && lockFishId != 0 && FishBase.GetOne(lockFishId) != null &&
                PositionUtil.InRange(FishBase.GetOne(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
            {
                float touchPosX = Demo.Buyu.View.FishBase.GetOne(lockFishId).getFishPosX();
                float touchPosY = Demo.Buyu.View.FishBase.GetOne(lockFishId).getFishPosY();

                float dX = touchPosX - this.transform.localPosition.x;
                float dY = touchPosY - this.transform.localPosition.y;

                // Atan alone gives only −90° to 90°, so π is added when the target is to the left.
                // Example: dX = −100, dY = 100 gives atan(−1) = −π/4, plus π = 3π/4, which is
                // 135°.
                rotationHudu = Mathf.Atan(dY / dX);
                if (dX < 0)
                {
                    rotationHudu += Mathf.PI;
                }
                speedX = speed * Mathf.Cos(rotationHudu);
                speedY = speed * Mathf.Sin(rotationHudu);
                angle = rotationHudu * 180 / Mathf.PI;
                divX = divY = 1;

                isLockedAngle = true;
            }

            // Converts 100 ns ticks to seconds. oldTime is reset right after, so the next call
            // measures only its own interval.
            float offsetTime = (ServerTime.GetOne().GetLocalTimeTick() - oldTime) / (float)10000000;

            offsetX = speedX * offsetTime;
            offsetY = speedY * offsetTime;
            oldTime = ServerTime.GetOne().GetLocalTimeTick();

            // Each edge reflects the overshoot back inside and mirrors the motion. Example: x =
            // 1930 becomes 1910, divX flips to −1 and an angle of 30° becomes 150°. Bounces in y
            // negate the angle instead.
            if (currPos.x < 0)
            {
                currPos.x = -currPos.x;
                divX = -1 * divX;
                angle = 180 - angle;
            }
            if (currPos.x > 1920)
            {
                currPos.x = 1920 - (currPos.x - 1920);
                divX = -1 * divX;
                angle = 180 - angle;
            }
            if (currPos.y < 0)
            {
                currPos.y = -currPos.y;
                divY = -1 * divY;
                angle = -angle;
            }
            if (currPos.y > 1080)
            {
                currPos.y = 1080 - (currPos.y - 1080);
                divY = -1 * divY;
                angle = -angle;
            }

            // A homing heading that was just set already points at the fish, so the flipped signs
            // are not applied to it.
            if (!isLockedAngle)
            {
                offsetY *= divY;
                offsetX *= divX;
            }

			//如果不是暂停状态
			if (!isStop) {
				this.currPos.x = this.currPos.x + offsetX;
				this.currPos.y = this.currPos.y + offsetY;
			}

            // A homing bullet that has been stopped gets a fixed world z rotation of 90. Otherwise
            // the tracked angle is applied locally.
            if (isLockedAngle && isStop)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 90);
            }
            else
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
            }
            transform.localPosition = currPos;
        }


        /// <summary>
        /// Returns true when the bullet hits a fish this frame; a stopped bullet never hits. The
        /// loop breaks on the first hit, so at most one fish is taken per call. Only the local
        /// player's bullets (User.Role.Id) send the collision request and call the fish's
        /// OnAttacked. Other players' bullets still return true, so Update kills them.
        /// </summary>
        public bool colliderCheck()
        {
            if (isStop)
            {
                return false;
            }
            List<int> collidFishes = new List<int>();
            FishBase fish;

            Dictionary<int, FishBase> fishMapCache = new Dictionary<int, FishBase>();
            // A locked bullet scans every fish because its target may be in any cell. Otherwise
            // only the fish listed for the bullet's current cell are scanned.
            if (User.GetInstance(ownerId).IsLocked && lockFishId != 0)
            {
                fishMapCache = FishBase.fishMap;
            }
            else
            {
                fishMapCache = FishBase.g_fishQuYuMap[(int)m_curQuYu];
            }

            foreach (KeyValuePair<int, FishBase> val in fishMapCache)
            {
                fish = val.Value;

                if (fish == null)
                {
                    continue;
                }

                // Fish of type 800 are tested regardless of cell. Other fish must share the
                // bullet's cell unless the owner is locked.
                if (fish.fishType != 800 &&
                    !fish.m_curQuYu.Contains(this.m_curQuYu))
                {
                    if (!User.GetInstance(ownerId).IsLocked || lockFishId == 0)
                    {
                        continue;
                    }
                }

                FishBase dd = fish;

                // While the locked target exists and is on screen, the bullet ignores all other
                // fish and can only hit that target.
                if (lockFishId != 0 && User.GetInstance(ownerId) != null && User.GetInstance(ownerId).IsLocked &&
                    FishBase.fishMap.ContainsKey(lockFishId) &&
                    lockFishId != dd.id &&
                    PositionUtil.InRange(FishBase.GetOne(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
                {
                    continue;
                }

                bool isCollid2;
                if (lockFishId != 0 && User.GetInstance(ownerId) != null && User.GetInstance(ownerId).IsLocked &&
                    FishBase.fishMap.ContainsKey(lockFishId) &&
                    lockFishId == dd.id &&
                    PositionUtil.InRange(FishBase.GetOne(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
                {
                    // The target counts as hit when the bullet's position falls inside a 100×100
                    // box centred on the fish. This replaces the rotated-shape test used for other
                    // fish.
                    int specialFishWidth = 100;
                    isCollid2 = PositionUtil.InRange(transform.localPosition,
                        new Rect(dd.getFishPosX() - (int)specialFishWidth / 2, dd.getFishPosY() - (int)specialFishWidth / 2,
                            specialFishWidth, specialFishWidth));
                }
                else
                {
                    // Tests the bullet as a circle of bulletRadius against the fish's position,
                    // width, height and rotation.
                    isCollid2 = Lib.CalcUtil.ComputeCollision(
                       dd.getFishPosX(), dd.getFishPosY(), dd.getFishWidth(), dd.getFishHeight(), dd.getFishRotation(),
                       transform.localPosition.x, transform.localPosition.y, bulletRadius);

                }
                if (isCollid2)
                {

                    if (ownerId == Demo.Buyu.Model.User.Role.Id)
                    {
                        // Fish id 1000000 goes through the world boss collision request instead of
                        // the normal fish request.
                        if (dd.id != 1000000)
                        {
                            RequestSender.Send_CLIENT_SEND_FISH_COLLISION(dd.id, this.id);
                        }
                        else
                        {
                            RequestSender.Send_CLIENT_SEND_WorldBoss_COLLISION(dd.id, this.id);
                        }
                    }

                    // In order to mask the lag for other players, we just break
                    collidFishes.Add(dd.id);
                    break;
                }
            }

            // Hits are handled after the scan. An id that is no longer in fishMap is logged
            // instead.
            for (int i = 0; i < collidFishes.Count; i++)
            {
                if (Demo.Buyu.View.FishBase.fishMap.ContainsKey(collidFishes[i]))
                {
                    Demo.Buyu.View.FishBase fishobject = Demo.Buyu.View.FishBase.fishMap[collidFishes[i]];
                    if (ownerId == Demo.Buyu.Model.User.Role.Id)
                    {
                        fishobject.OnAttacked(transform.localPosition);
                    }
                }
                else
                {
                    YLog.Error("collidFishes[i]  " + collidFishes[i] + " " + id);
                }
            }

            if (collidFishes.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds which of the eight screen cells holds the bullet and stores it in m_curQuYu;
        /// outside the 1920×1080 area it stores QuYuScreen.None. Rect.Contains treats the right and
        /// top edges as outside. So a point exactly at x 1920 or y 1080 matches no cell, which logs
        /// an error and keeps the previous m_curQuYu.
        /// </summary>
        private void CalcQuYu()
        {
            m_forcalc = transform.localPosition;
            int resultIndex = -1;
            if (m_forcalc.x < 0 || m_forcalc.x > 1920 || m_forcalc.y < 0 || m_forcalc.y > 1080)
            {
                m_curQuYu = QuYuScreen.None;               
            }
            else
            {
                for (int i = 1; i < m_QuYuIndex.Length; i++)
                {
                    if (m_QuYuIndex[i].Contains(m_forcalc))
                    {
                        resultIndex = i;
                        break;
                    }
                }

                if (resultIndex == -1)
                {
                    Lib.DebugLog.Error("AA  not found " );
                    return;
                }

                m_curQuYu = (QuYuScreen)resultIndex;
            }
        }

        /// <summary>
        /// Order matters here. The position moves before the cell is recalculated, and the cell is
        /// recalculated before the collision test that filters fish by it. Pooled bullets and
        /// freshly reused ones skip the frame.
        /// </summary>
        void Update()
        {
            if (m_isInpool)
            {
                return;
            }
            if (m_frompool)
            {
                return;
            }

            updateCurrentPos();
            CalcQuYu();

            if (colliderCheck())
            {
                Kill();
            }
        }

        void LateUpdate()
        {
            // Fix bug for The bullet's temp startpos.
            // Have to do this because the renderer will disable next frame.
            if (m_frompool)
            {
                Start();
                m_frompool = false;
            }
        }

        /// <summary>
        /// Clears the flight state left from the previous use. Setting m_frompool makes Update skip
        /// until LateUpdate reruns Start with the startPos, rotationHudu and sendTime that Create
        /// has already written.
        /// </summary>
        public void PoolInitBullet()
        {
            // We can use a function to reset the variable.
            offsetX = offsetY = 0;
            divX = divY = 1;
            need_start = 0;
            isStop = false;
            m_frompool = true;
            speedX = speedY = angle = 0;
            oldTime = 0;
            currentBulletType = 1;//1普通2加农3加特林
            bulletRadius = 40f; //40是普通子弹 70 是加农炮范围

            this.gameObject.transform.localEulerAngles = new Vector3();
        }

        /// <summary>
        /// Removes the bullet from bulletMap at once, so GetOne no longer finds it. It sets isStop
        /// so the bullet stops moving and colliding while the explosion plays, and the object
        /// returns to its pool two seconds later.
        /// </summary>
        public void Kill()
        {
            if (bulletMap.ContainsKey(id))
            {
                bulletMap.Remove(id);
            }
            isStop = true;
            killself();
        }

        //子弹特效
        public void killself()
        {
            iTween.Pause(this.gameObject);
            setBulletStateNormal(false);
            StartCoroutine(lateKillSelf());
        }

        public static void MoveAway(GameObject obj)
        {
            obj.transform.position = m_fixpos;
        }

        /// <summary>
        /// If ClearAll emptied the pools during the wait, the object is not pushed and is only
        /// moved away.
        /// </summary>
        IEnumerator lateKillSelf()
        {
            // Because it may be recycled and be use for other bullet by another pool in 2s;
            string name = m_userBulletName;
			int tem_id = id;
			yield return new WaitForSeconds(2);
            SPoolBullet temp;
            temp = new SPoolBullet();
			temp.id = tem_id;
			temp.obj = this.gameObject;

            if (m_bulletpol.ContainsKey(name))
            {
                m_bulletpol[name].Push(temp);
            }
            MoveAway(temp.obj);
        }

        /// <summary>
        /// Pool entry pairing an object with the id it last used, which Create hands out again on
        /// reuse.
        /// </summary>
        private struct SPoolBullet
        {
            public int id;
            public GameObject obj;
        }

        /// <summary>
        /// Stack of idle bullets for one prefab name. Push and Pop keep each Bullet's m_isInpool in
        /// step, so Update stays idle while a bullet is pooled.
        /// </summary>
        private class SinglePool
        {
            public Stack<SPoolBullet> m_poolBullet = new Stack<SPoolBullet>();

            public int Count()
            {
                return m_poolBullet.Count;
            }

            public SPoolBullet Pop()
            {
                try
                {
                    SPoolBullet val = m_poolBullet.Pop();
                    val.obj.GetComponent<Bullet>().m_isInpool = false;
                    return val;
                }
                catch (Exception)
                {
                    // Any failure, such as popping an empty stack, returns a default entry whose
                    // obj is null.
                    return new SPoolBullet();
                }
            }

            public void Push(SPoolBullet val)
            {
                m_poolBullet.Push(val);
                val.obj.GetComponent<Bullet>().m_isInpool = true;
            }
        }

        /// <summary>
        /// Returns every live bullet of one owner straight to its pool with no explosion and no
        /// delay, then removes those bullets from bulletMap.
        /// </summary>
        public static void KillByOwnerId(uint userId)
        {
            List<int> inner_delect = new List<int>();

            foreach (KeyValuePair<int, GameObject> v in bulletMap)
            {
                if (bulletMap.ContainsKey(v.Key) && v.Value != null && v.Value.GetComponent<Bullet>().ownerId == userId)
                {
                    Bullet bullet = v.Value.GetComponent<Bullet>();
                    SPoolBullet temp;
                    temp = new SPoolBullet();
                    temp.id = bullet.id;
                    temp.obj = v.Value;

                    m_bulletpol[bullet.m_userBulletName].Push(temp);
                    MoveAway(temp.obj);

                    // Do not change map when iteration.
                    inner_delect.Add(v.Key);
                }
            }

            foreach (int id in inner_delect)
            {
                bulletMap.Remove(id); // 同时从bulletMap移除
            }
        }

        /// <summary>
        /// Destroys every object in bulletMap, then empties the map and all pools. The next Create
        /// for any prefab name therefore instantiates a fresh object.
        /// </summary>
        public static void ClearAll()
        {
            // 清除子弹
            foreach (GameObject bullet in bulletMap.Values)
            {
                GameObject.Destroy(bullet);
            }
            m_bulletpol.Clear();
            bulletMap.Clear();
        }

        public static float GetSpeed() { return speed; }

        public static int GetNextId()
        {
            currMaxId++;
            return currMaxId;
        }
    }

}
