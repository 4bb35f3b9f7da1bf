/*
 * Fires, moves and recycles cannon bullets in a 1920x1080 space. Create takes a pooled object for
 * the cannon's current bullet name or instantiates a new one, fills in its launch data and
 * registers it in the static bulletMap by id. Each frame, Update advances the position by elapsed
 * wall-clock time and reflects it off the edges. It then tests the bullet against every fish in
 * FishBase.fishMap, and a hit calls Kill. Kill plays the explosion, and two seconds later the
 * object is pushed into its name's pool. A reused object is marked m_frompool, so LateUpdate
 * re-runs Start with the new launch data.
 */
using System;
using System.Collections.Generic;
using Demo.Buyu.View;
using UnityEngine;
using Demo.PaTa.Network;
using Demo.Lib;
using Demo.PaTa.Model;
using QuYuScreen = SOLMEREN.GameBuyu.QuYuScreen;

namespace Demo.PaTa.View
{
    public class Bullet : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Trail and explosion children; setBulletStateNormal shows exactly one of them.
        /// </summary>
        public GameObject Tuowei;
        public GameObject Baozha;

        public int id;
        /// <summary>
        /// Cannon pit position copied from Pao by Create.
        /// </summary>
        public Vector3 startPos;
        [HideInInspector]
        public long sendTime;
        [HideInInspector]
        public Vector3 currPos;
        /// <summary>
        /// Direction in radians; Start converts it to degrees for the rotation.
        /// </summary>
        [HideInInspector]
        public float rotationHudu;
        private float speedX = 0;
        private float speedY = 0;
        /// <summary>
        /// Units per second, because updateCurrentPos multiplies it by elapsed seconds.
        /// </summary>
        private const float speed = 2000;
        private bool isStop;
        private float angle;
        private float bulletRadius = 40;
        /// <summary>
        /// Half and quarter of the 1920x1080 play area, used to build the region grid.
        /// </summary>
        private const int half_screen_w = 960;
        private const int quarter_screen_w = 480;
        private const int half_screen_h = 540;
        /// <summary>
        /// Each is +1 or -1 and flips on every bounce off the matching edge.
        /// </summary>
        private float divX = 1;
        private float divY = 1;
        [HideInInspector]
        public uint ownerId;
        private long oldTime;
        [HideInInspector]
        public int lockFishId;
        private float offsetX;
        private float offsetY;
        [HideInInspector]
        public QuYuScreen m_curQuYu = QuYuScreen.None;
        private Vector3 m_forcalc = new Vector3();
        private bool m_isInpool = false;
        /// <summary>
        /// Entry 0 is a placeholder that CalcQuYu never tests, because its loop starts at 1.
        /// Entries 1-4 cover y 0-540 and entries 5-8 cover y 540-1080, each 480 wide. For example,
        /// (1000, 600) falls in x 960-1440, y 540-1080, which is index 7. Rect.Contains excludes
        /// the max edge, so x = 1920 matches none.
        /// </summary>
        static private Rect[] m_QuYuIndex = new Rect[]{
            new Rect(-1, -1, 0, 0),
            new Rect(0, 0, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(0, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),            
        };

        /// <summary>
        /// One pool per bullet name, so a reused object always has the prefab of the cannon's
        /// current bullet type.
        /// </summary>
        private static Dictionary<string, SinglePool> m_bulletpol = new Dictionary<string, SinglePool>();
        [HideInInspector]
        public int need_start = 0;
        [HideInInspector]
        public bool m_frompool = false;
        [HideInInspector]
        public string m_userBulletName;

        private void setBulletStateNormal(bool isNormal)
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

        void Start()
        {
            // A bullet already stopped keeps its explosion shown instead of the trail.
            if (!isStop)
            {
                setBulletStateNormal(true);
            }
            speedX = speed * Mathf.Cos(rotationHudu);
            speedY = speed * Mathf.Sin(rotationHudu);
            // Sets the reference time so the first updateCurrentPos measures only from now.
            oldTime = DateTime.Now.Ticks;
            long timeOffset = oldTime - sendTime;
            float timeOffsetSec = timeOffset / 1e7f;
            // The 130-unit offset along the direction places the bullet at the muzzle. For
            // example, with rotation 0 and 0.05 s since sendTime, the bullet starts at startPos +
            // (130, 0) + (100, 0).
            Vector3 paoTmp = new Vector3(130 * Mathf.Cos(rotationHudu), 130 * Mathf.Sin(rotationHudu));
            currPos = startPos + paoTmp + new Vector3(speedX * timeOffsetSec, speedY * timeOffsetSec);                        
            transform.localEulerAngles = new Vector3(0, 0, rotationHudu * 180 / 3.1415926f);
            angle = transform.localEulerAngles.z;
            transform.localPosition = currPos;
        }

        public void updateCurrentPos()
        {
            bool deltaIsShenBian = false;
            // Ticks are 100 ns, so dividing by 1e7 gives seconds since the last update.
            float time = (DateTime.Now.Ticks - oldTime) / 1E7f;
            offsetX = speedX * time;
            offsetY = speedY * time;
            oldTime = DateTime.Now.Ticks;
            // The position is reflected before moving. For example, x = -15 becomes 15, divX flips
            // to -1 and angle becomes 180 - angle; x = 1930 becomes 1910.
            if (currPos.x < 0)
            {
                currPos.x = -currPos.x;
                divX = -divX;
                angle = 180 - angle;
            }
            if (currPos.x > 1920)
            {
                currPos.x = 1920 - (currPos.x - 1920);
                divX = -divX;
                angle = 180 - angle;
            }
            if (currPos.y < 0)
            {
                currPos.y = -currPos.y;
                divY = -divY;
                angle = -angle;
            }
            if (currPos.y > 1080)
            {
                currPos.y = 1080 - (currPos.y - 1080);
                divY = -divY;
                angle = -angle;
            }
            // Multiplying by the signs keeps the motion going in the reflected direction after a
            // bounce.
            offsetY *= divY;
            offsetX *= divX;
            // Stopped bullets still get their rotation and position written, but do not move.
            if (!isStop)
            {
                currPos.x += offsetX;
                currPos.y += offsetY;
            }
            if (deltaIsShenBian && isStop)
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
        /// Returns true on a hit so Update calls Kill. A stopped bullet never collides, which keeps
        /// an exploding bullet from hitting again.
        /// </summary>
        public bool colliderCheck()
        {
            if (isStop)
            {
                return false;
            }
            List<int> collidFishes = new List<int>();
            FishBase tmpFish;
            FishBase tmpFish2;
            bool coll;

            Dictionary<int, FishBase> map = new Dictionary<int, FishBase>();
            map = FishBase.fishMap;
            // Walks the shared FishBase.fishMap, skipping null entries.
            foreach (var fishPair in map)
            {
                tmpFish = fishPair.Value;
                if (tmpFish == null)
                {
                    continue;
                }
                tmpFish2 = tmpFish;
                coll = CalcUtil.ComputeCollision(tmpFish2.getFishPosX(), tmpFish2.getFishPosY(), tmpFish2.getFishWidth(), tmpFish2.getFishHeight(), tmpFish2.getFishRotation(), transform.localPosition.x, transform.localPosition.y, bulletRadius);
                if (coll)
                {                        
                    collidFishes.Add(tmpFish2.id);
                    // Stops at the first overlapping fish, so one bullet hits at most one fish.
                    break;
                }
            }
            for (int i = 0; i < collidFishes.Count; i++)
            {
                // Rechecks the map before use, and logs the fish id and bullet id when the fish is
                // gone.
                if (FishBase.fishMap.ContainsKey(collidFishes[i]))
                {

                    FishBase fishObj = FishBase.fishMap[collidFishes[i]];
                    fishObj.OnAttacked(new Vector3());
                    fishDead(fishObj);
                }
                else
                {
                    SOLMEREN.Lib.YLog.Error("collidFishes[i]  " + collidFishes[i] + " " + id);
                }
            }

            if (collidFishes.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        void fishDead(FishBase fishObj)
        {
            // CanKill(0) gates only the kill and the task count; the bullet still reports a hit
            // and explodes when it returns false.
            if(PaTaConfigModel.Instance.CanKill(0))
            {
                fishObj.Kill();
                PaTaGameModel.Instance.AddTaskNum();
            }
        }

        /// <summary>
        /// Records which of the eight screen regions holds the bullet, or None when it is outside
        /// 0-1920 by 0-1080.
        /// </summary>
        void CalcQuYu()
        {
            m_forcalc = transform.localPosition;
            int isId = -1;
            if (m_forcalc.x < 0 || m_forcalc.x > 1920 || m_forcalc.y < 0 || m_forcalc.y > 1080)
            {
                m_curQuYu = QuYuScreen.None;
                return;
            }            

            for (int i = 1; i < m_QuYuIndex.Length; ++i)
            {
                if (m_QuYuIndex[i].Contains(m_forcalc))
                {
                    isId = i;
                    break;
                }
            }
            // When no rect matches, for example at x = 1920, an error is logged and m_curQuYu
            // keeps its previous value.
            if (isId == -1)
            {
                DebugLog.Error("AA  not found ");
                return;
            }
            m_curQuYu = (QuYuScreen)isId;
        }

        private void Update()
        {            
            // Pooled bullets do nothing. A reused bullet skips this frame until LateUpdate has
            // re-run Start.
            if (m_isInpool)
            {
                return;
            }
            if (m_frompool == true)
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

        private void LateUpdate()
        {
            if (m_frompool == true)
            {
                // Unity calls Start only once per component, so a reused bullet runs it by hand to
                // recompute speed, position and rotation from the data Create just set.
                Start();
                m_frompool = false;
            }
        }

        /// <summary>
        /// Resets motion state to fresh values and sets m_frompool, which hands re-initialization
        /// to LateUpdate.
        /// </summary>
        public void PoolInitBullet()
        {
            offsetX = 0;
            offsetY = 0;
            divX = 1;
            divY = 1;
            need_start = 0;
            isStop = false;
            m_frompool = true;            
            speedX = 0;
            speedY = 0;
            angle = 0;
            oldTime = 0;
            bulletRadius = 40;
            gameObject.transform.localEulerAngles = new Vector3();
        }

        /// <summary>
        /// Stack of idle bullets for one name; Push and Pop keep each Bullet's m_isInpool flag in
        /// step with stack membership.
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
                // Stack.Pop throws on an empty stack. The catch returns a default entry with a
                // null obj, which Create checks.
                try
                {
                    SPoolBullet tmp = m_poolBullet.Pop();
                    tmp.obj.GetComponent<Bullet>().m_isInpool = false;
                    return tmp;
                }
                catch (Exception)
                {
                    return new SPoolBullet();
                }
            }
            public void Push(SPoolBullet val)
            {                
                m_poolBullet.Push(val);
                val.obj.GetComponent<Bullet>().m_isInpool = true;
            }
        }

        private struct SPoolBullet
        {
            public int id;
            public GameObject obj;
        }
        
        /// <summary>
        /// Returns the id actually used, or 0 when a pooled entry has no object; GetNextId never
        /// issues 0. The id argument is replaced either by the pooled bullet's old id or by a new
        /// one.
        /// </summary>
        public static int Create(int id, uint userId, float rotation, long time)
        {
            Pao paoTmp = Pao.Instance;
            string curr_bulletname = paoTmp.GetCurrentBulletName();
            Vector3 startPos = new Vector3(paoTmp.PitX, paoTmp.PitY);
            paoTmp.Fire(rotation);
            GameObject go;
            bool from_pool = false;
            SinglePool tmp_pool = null;
            // The first time a name is seen, its pool is created but tmp_pool stays null, so a new
            // object is instantiated.
            if (!m_bulletpol.ContainsKey(curr_bulletname))
            {
                m_bulletpol[curr_bulletname] = new SinglePool();
            }
            else
            {
                tmp_pool = m_bulletpol[curr_bulletname];
            }
            if (tmp_pool != null && tmp_pool.Count() > 0)
            {
                SPoolBullet tmp = new SPoolBullet();
                tmp = tmp_pool.Pop();
                go = tmp.obj; id = tmp.id;
                if (tmp.obj == null)
                {
                    return 0;
                }
                from_pool = true;
            }
            else
            {
                GameObject bulletPrefab = ResManager.getOne().Load("PaTa/BulletPrefab_PaTa/Bullet_" + curr_bulletname) as GameObject;
                Transform fish_root = GOManager.getOne().Get("UI Root/Resolution/PaTa/3DGameObject/Water/BulletPanel").transform;
                // Instantiated far off-screen, then parented to the bullet panel and placed at
                // startPos.
                go = GameObject.Instantiate(bulletPrefab, new Vector3(-10000, -1000), new Quaternion()) as GameObject;
                id = GetNextId();
                go.transform.parent = fish_root;
            }
            
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = startPos;
            go.name = "bullet_" + id;
            Bullet bulletScript = go.GetComponent<Bullet>();
            bulletScript.m_userBulletName = curr_bulletname;
            bulletScript.startPos = startPos;
            bulletScript.rotationHudu = rotation;
            bulletScript.sendTime = time;
            bulletScript.ownerId = userId;            
            bulletScript.id = id;
            // Stores the player's locked fish id, or -1 when the player has no lock.
            bulletScript.lockFishId = User.Role.IsLocked ? User.Role.lockFishId : -1;
            
            // When the id is already registered, the existing entry is kept and the id is logged.
            if (!bulletMap.ContainsKey(id))
            {
                bulletMap[id] = go;
            }
            else
            {
                DebugLog.Info("-=-=-@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ " + id);
            }
            
            // Only reused bullets need PoolInitBullet; new instances run Start on their own.
            if(from_pool)
            {                
                go.GetComponent<Bullet>().PoolInitBullet();
            }
            return id;
        }

        public static Bullet GetOne(int id)
        {
            if (bulletMap.ContainsKey(id))
            {
                return bulletMap[id].GetComponent<Bullet>();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unregisters, stops and explodes the bullet; it reaches its pool two seconds later in
        /// lateKillSelf.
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

        public void killself()
        {
            iTween.Pause(gameObject);
            setBulletStateNormal(false);
            StartCoroutine(lateKillSelf());            
        }

        static private Vector3 m_fixpos = new Vector3(-1000f, -1000f, -1000f);
        /// <summary>
        /// Sets the world position, not the local one, to park idle bullets out of view.
        /// </summary>
        public static void MoveAway(GameObject obj)
        {
            obj.transform.position = m_fixpos;
        }

        IEnumerator<WaitForSeconds> lateKillSelf()
        {
            // Name and id are read before the wait, and the pool is re-checked after it. ClearAll
            // empties m_bulletpol, so a bullet killed before a ClearAll is not pushed back.
            string name = m_userBulletName;
            int tem_id = id;
            yield return new WaitForSeconds(2f);
            SPoolBullet tem = new SPoolBullet();
            tem.id = tem_id; tem.obj = gameObject;
            if (m_bulletpol.ContainsKey(name))
            {                
                m_bulletpol[name].Push(tem);
            }
            MoveAway(tem.obj);
        }

        /// <summary>
        /// Sends a player's bullets straight to their pools without an explosion. Keys are
        /// collected first because a Dictionary cannot be changed while it is enumerated.
        /// </summary>
        public static void KillByOwnerId(uint userId)
        {
            List<int> temKeys = new List<int>();
            foreach (var item in bulletMap)
            {
                if (bulletMap.ContainsKey(item.Key) && item.Value != null && item.Value.GetComponent<Bullet>().ownerId == userId)
                {
                    Bullet tmp = item.Value.GetComponent<Bullet>();
                    SPoolBullet poolBar = new SPoolBullet();
                    poolBar.id = tmp.id; poolBar.obj = item.Value;
                    m_bulletpol[tmp.m_userBulletName].Push(poolBar);
                    MoveAway(poolBar.obj);
                    temKeys.Add(item.Key);
                }
            }
            foreach (var item in temKeys)
            {
                bulletMap.Remove(item);
            }
        }

        /// <summary>
        /// Destroys every registered bullet and forgets all pools; ids keep counting from
        /// currMaxId.
        /// </summary>
        public static void ClearAll()
        {
            foreach (GameObject go in bulletMap.Values)
            {
                GameObject.Destroy(go);
            }
            m_bulletpol.Clear();
            bulletMap.Clear();
        }

        public static float GetSpeed()
        {
            return speed;
        }

        /// <summary>
        /// Live bullets by id; Create adds, and Kill and KillByOwnerId remove.
        /// </summary>
        public static Dictionary<int, GameObject> bulletMap = new Dictionary<int, GameObject>();

        private static int currMaxId = 0;
        public static int GetNextId()
        {
            // Ids start at 1 and only grow, including across ClearAll.
            currMaxId++;
            return currMaxId;
        }
    }
}
