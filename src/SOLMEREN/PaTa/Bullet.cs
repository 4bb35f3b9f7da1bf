/*
 * Moves fired bullets across a 1920 by 1080 playfield, bounces them off the edges, tags each with
 * one of eight screen regions and tests it against the fish in FishManager every frame. Create
 * takes the shot from Pao, reuses a pooled object keyed by bullet name or instantiates a prefab,
 * registers it in bulletMap by id and seeds its start data. A hit calls Kill, which drops the id
 * from bulletMap and shows the explosion; two seconds later it pushes the object back into its
 * name's pool, off screen. A pooled object restarts through PoolInitBullet, which defers Start to
 * the next LateUpdate.
 */
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;

namespace SOLMEREN.PaTa
{
    public class Bullet : MonoBehaviour
    {
        /// <summary>
        /// Distance per second of elapsed time; Start splits it into x and y parts, e.g. at
        /// rotation 0 speedX is 1500 and speedY 0.
        /// </summary>
        private static float speed = 1500;

		private static int half_screen_w = 960;
		private static int quarter_screen_w = half_screen_w / 2;
		private static int half_screen_h = 540;

		/// <summary>
		/// Index 0 is a placeholder so indices 1 to 8 can be cast straight to QuYuScreen; they
		/// split the 1920 by 1080 area into four 480-wide columns and two 540-high rows, the y 0 to
		/// 540 row first, e.g. (1000, 600) falls in index 7.
		/// </summary>
		private static Rect[] m_QuYuIndex = new Rect[]{
			new Rect(-1, -1, 0, 0),
			new Rect(0, 00, quarter_screen_w, half_screen_h),
			new Rect(quarter_screen_w, 00, quarter_screen_w, half_screen_h),
			new Rect(half_screen_w, 00, quarter_screen_w, half_screen_h),
			new Rect(half_screen_w + quarter_screen_w, 00, quarter_screen_w, half_screen_h),
			new Rect(0, half_screen_h, quarter_screen_w, half_screen_h),
			new Rect(quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
			new Rect(half_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
			new Rect(half_screen_w + quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),


		};

        public GameObject Tuowei;
        public GameObject Baozha;
        public int id;
        public Vector3 startPos;
        [HideInInspector]
        public long sendTime;
        [HideInInspector]
        public Vector3 currPos;
        [HideInInspector]
        public float rotationHudu;
        /// <summary>
        /// Velocity parts set by Start; divX and divY flip sign on each edge bounce and scale the
        /// per-frame offsets.
        /// </summary>
        private float speedX, speedY;
        /// <summary>
        /// Set by Kill; it freezes movement, collision tests and the flight angle while the
        /// explosion shows.
        /// </summary>
        private bool isStop = false;
        /// <summary>
        /// Z rotation in degrees, mirrored on bounces: 180 minus angle for a side wall, negated for
        /// top or bottom.
        /// </summary>
        private float angle = 0f;
        private float bulletRadius = 40f;

        // ---------------Server Part---------------  
        [HideInInspector]
        public int ownerId;
        private long oldTime;
		[HideInInspector]
		public int lockFishId;
		private float offsetX = 0f, offsetY = 0f;
        private float divX = 1f, divY = 1f;
		[HideInInspector]
		public QuYuScreen m_curQuYu = QuYuScreen.None;
		private Vector3 m_forcalc;
		/// <summary>
		/// One pool per bullet name, shared by all bullets and emptied by ClearAll.
		/// </summary>
		static Dictionary<string, SinglePool> m_bulletpol = new Dictionary<string, SinglePool>();
		/// <summary>
		/// True while the object sits in a pool; Update does nothing then.
		/// </summary>
		private bool m_isInpool = false;
		[HideInInspector]
		public int need_start = 0;
		/// <summary>
		/// Set by PoolInitBullet; Update skips the frame, then LateUpdate reruns Start and clears
		/// it.
		/// </summary>
		[HideInInspector]
		public bool m_frompool = false;
		[HideInInspector]
		public string m_userBulletName = null;

        // ---------------Server Part---------------  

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

        // Use this for initialization  
        void Start()
        {
            // A bullet that is already stopped keeps its explosion visible instead of going back
            // to the trail.
            if (!isStop)
            {   // 子弹即将销毁后禁止更改成普遍状态
                setBulletStateNormal(true);
            }
            speedX = speed * Mathf.Cos(rotationHudu);
            speedY = speed * Mathf.Sin(rotationHudu);

            oldTime = ServerTime.GetOne().GetLocalTimeTick();
            // The spawn point is pushed 130 units along the firing line plus the distance flown
            // since sendTime on the server clock; the tick difference is divided by 10,000,000, so
            // 1,000,000 ticks at rotation 0 add 150 to x on top of the 130.
            long diffTime = ServerTime.GetOne().GetServerTimeTick() - sendTime;
            float biSeteAddTime = diffTime / 10000000.0f;
            Vector3 normPos = new Vector3(130 * Mathf.Cos(rotationHudu), 130 * Mathf.Sin(rotationHudu));
            currPos = startPos + normPos + new Vector3(speedX * biSeteAddTime,speedY * biSeteAddTime);
            // rotationHudu is in radians; this turns it into degrees for the z axis, and angle
            // keeps that value for bounce mirroring.
            transform.localEulerAngles = new Vector3(0, 0, rotationHudu * 180 / 3.1415926f);
            angle = transform.localEulerAngles.z;


            transform.localPosition = currPos;
        }

        public void updateCurrentPos()
        {
            // Elapsed time is measured on the local clock since the previous call, so Start must
            // have set oldTime before the first update.
            float biSeteAddTime = (ServerTime.GetOne().GetLocalTimeTick() - oldTime) / 10000000.0f;
            offsetX = speedX * biSeteAddTime;
            offsetY = speedY * biSeteAddTime;
            oldTime = ServerTime.GetOne().GetLocalTimeTick();
            // Edges are checked before this frame's step is added, so a bullet can sit past an
            // edge for one frame and is then reflected: x of -20 becomes 20, x of 1950 becomes
            // 1890, and the matching direction sign flips.
            if (currPos.x < 0)
            {
                currPos.x = 0 - currPos.x;
                divX *= -1;
                angle = 180 - angle;
            }

            if (currPos.x > 1920)
            {
                currPos.x = 1920 - (currPos.x - 1920f);
                divX *= -1;
				angle = 180 - angle;
            }

            if (currPos.y < 0)
            {
                currPos.y = 0 - currPos.y;
                divY *= -1;
                angle = -1 * angle;
            }

            if (currPos.y > 1080)
            {
                currPos.y = 1080 - (currPos.y - 1080f);
                divY *= -1;
                angle = -1 * angle;
            }

            offsetY *= divY;
            offsetX *= divX;
            if (!isStop)
            {
                currPos.x += offsetX;
                currPos.y += offsetY;
            }
            // A stopped bullet stays in place with its world z rotation fixed at 90.
            if (isStop)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 90);
            }
            else
            {   // 有角度，飞的方向
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
            }
            transform.localPosition = currPos;
        }

        public bool colliderCheck()
        {
            if (isStop)
            {
                return false;
            }
            // The loop stops at the first fish hit, so each call handles at most one fish; its id
            // is looked up in fishMap again before acting on it.
            List<int> collidFishes = new List<int>();
            foreach (KeyValuePair<int, FishBase> pair in Singleton<FishManager>.Instance.fishMap)
            {
                FishBase fish = pair.Value;
                if (fish == null)
                {
                    continue;
                }

                bool isCollid = CalcUtil.ComputeCollision(fish.getFishPosX(), fish.getFishPosY(), fish.getFishWidth(), fish.getFishHeight(), fish.getFishRotation(), transform.localPosition.x, transform.localPosition.y, bulletRadius);
                if (isCollid)
                {
					collidFishes.Add(fish.Data.id);
                    break;
                }
            }

            for (int i = 0; i < collidFishes.Count; i++)
            {
                

				if (Singleton<FishManager>.Instance.fishMap.ContainsKey(collidFishes[i]))
                {
					FishBase fish = Singleton<FishManager>.Instance.fishMap[collidFishes[i]];
                    if (fish)
                    {
                        fish.OnAttacked(Vector3.zero);
                        this.fishDead(fish);
                    }
                } else
                {
                    YLog.Error("collidFishes[i]  " + collidFishes[i] +" "+id);
                }
            }

            if (collidFishes.Count > 0)
            {
                return true;
			}
            return false;
        }

        private void fishDead(FishBase fishObj)
        {
            // The fish is destroyed and the task count raised only when CanKill(0) allows;
            // otherwise the hit only triggers OnAttacked.
            if (Singleton<PaTaConfigModel>.Instance.CanKill(0))
            {
                fishObj.DestroyFishObject(true);
                Singleton<PaTaGameModel>.Instance.AddTaskNum();
            }
		}

		private void CalcQuYu()
		{
			m_forcalc = transform.localPosition;
			int _index = -1;
			// Positions outside 0..1920 by 0..1080 get QuYuScreen.None; inside, the first matching
			// rect from index 1 on sets the region, and if none matches the old region is kept.
			if (m_forcalc.x < 0 || m_forcalc.x > 1920 || m_forcalc.y < 0 || m_forcalc.y > 1080)
			{
				m_curQuYu = QuYuScreen.None;
				return;
			}
			for (int i = 1; i < m_QuYuIndex.Length; i++)
			{
				var tr = m_QuYuIndex[i];
				if (tr.Contains(m_forcalc))
				{
					_index = i;
					break;
				}
			}
			if (_index == -1)
			{
				DebugLog.Error("AA  not found ");
				return;
			}
			m_curQuYu = (QuYuScreen)_index;
		}



		void Update()
        {
			// Order matters: move first, then set the region and test collisions at the new
			// position, and Kill on a hit.
			if (m_isInpool)
				return;
			if (m_frompool)
				return;

			updateCurrentPos();
			CalcQuYu();
			if (colliderCheck())
            {
                Kill();
            }
        }

		/// <summary>
		/// A pooled bullet restarts here, after Create has set startPos, rotationHudu and sendTime,
		/// so Start rebuilds velocity and spawn position from this shot's data.
		/// </summary>
		void LateUpdate()
		{
			if (m_frompool)
			{
				Start();
				m_frompool = false;
			}
		}

		/// <summary>
		/// Resets motion state to match a fresh bullet; startPos, rotation, sendTime and ids are
		/// left as Create set them.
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
			angle = 0f;
			oldTime = 0;
			bulletRadius = 40f;
			gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		struct SPoolBullet
		{
			public int id;
			public GameObject obj;
		}

		class SinglePool
		{
			public Stack<SPoolBullet> m_poolBullet = new Stack<SPoolBullet>();
			public int Count()
			{
				return m_poolBullet.Count;
			}
			/// <summary>
			/// Clears the in-pool flag on the object it hands out; if popping throws, a default
			/// entry with a null obj comes back, and Create then returns 0.
			/// </summary>
			public SPoolBullet Pop()
			{
				try
				{
					var _res = m_poolBullet.Pop();
					_res.obj.GetComponent<Bullet>().m_isInpool = false;
					
					return _res;
				}
				catch (Exception)
				{
					return new SPoolBullet();
				}
			}
			/// <summary>
			/// Marks the object as pooled so its Update stops.
			/// </summary>
			public void Push(SPoolBullet val)
			{
				m_poolBullet.Push(val);
				val.obj.GetComponent<Bullet>().m_isInpool = true;
			}
			public void Clear()
			{
				foreach (var item in m_poolBullet)
				{
					GameObject.Destroy(item.obj);
				}
			}
		}

		/// <summary>
		/// Returns the bullet id, or 0 when a popped pool entry has no object; GetNextId starts at
		/// 1, so 0 never names a new bullet. The first bullet of a name only creates its empty pool
		/// and instantiates, because _pol stays null on that path; pooled objects keep their
		/// earlier id.
		/// </summary>
		public static int Create(int userId, float rotation, long time)
		{
			int _id;
			//  获取当前使用炮弹颜色 
			Pao pao = Pao.Instance;
			string name = pao.GetCurrentBulletName();
			Vector3 calpos = new Vector3(pao.PitX, pao.PitY, 0);
			pao.Fire(rotation);
			GameObject go;
			bool _ispool = false;
			SinglePool _pol = null;
			if (!m_bulletpol.ContainsKey(name))
				m_bulletpol[name] = new SinglePool();
			else
				_pol = m_bulletpol[name];
			if (_pol != null && _pol.Count() > 0)
			{
				SPoolBullet _poolbullet = new SPoolBullet();
				_poolbullet = _pol.Pop();
				go = _poolbullet.obj;
				_id = _poolbullet.id;
				if (_poolbullet.obj == null)
					return 0;
				_ispool = true;
			}
			else
			{
				// The prefab enum value is built from the bullet name, so Enum.Parse throws for a
				// name with no matching PaTa_Bullet_ value.
				var temprefab = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), "PaTa_Bullet_"+name));
				var _parent = GameObject.Find("UI Root/Resolution/PaTa/3DGameObject/Water/BulletPanel").transform;
				go = GameObject.Instantiate(temprefab, new Vector3(-10000, -1000), new Quaternion());
				_id = GetNextId();
				go.transform.parent = _parent;
			}
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = calpos;
			go.name = "bullet_" + _id;

			Bullet script = go.GetComponent<Bullet>();
			script.m_userBulletName = name;
            script.startPos = calpos;
            script.rotationHudu = rotation;
            script.sendTime = time;
            script.ownerId = userId;
            script.id = _id;

            // An id already in bulletMap keeps its old entry, and the clash is only logged.
            if (!bulletMap.ContainsKey(_id))
            {
                bulletMap[_id] = go;
            }else
            {
				YLog.Log(new object[] { "-=-=-@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ " + _id });
            }

			// Runs after the fields above are set, so the LateUpdate restart sees this shot's
			// data.
			if (_ispool)
				go.GetComponent<Bullet>().PoolInitBullet();
			return _id;
		}

		public static Bullet GetOne(int id)
        {
            if (bulletMap.ContainsKey(id))
            {
                return bulletMap[id].GetComponent<Bullet>();
            }
            return null;
        }

		public static Dictionary<int, GameObject> bulletMap = new Dictionary<int, GameObject>();
		// 页面外
		private static Vector3 m_fixpos = new Vector3(-1000, -1000, -1000);
		/// <summary>
		/// 2 秒后才移除，可以给子弹变成爆炸动画, 停止移动和碰撞检测，这里才能移除子弹
		/// </summary>
		public void Kill()
		{
			// Removing the id first means GetOne no longer finds this bullet; isStop halts
			// movement and collisions for the two-second delay before pooling.
			if (bulletMap.ContainsKey(id))
			{
				bulletMap.Remove(id);
			}

			isStop = true;
			killself();
		}

		public void killself()
        {
            setBulletStateNormal(false);
            StartCoroutine(lateKillSelf());
        }
        /// <summary>
        /// Name and id are copied before the wait. Afterwards the object is pushed onto its name's
        /// pool only if that pool exists, and it is moved off screen either way.
        /// </summary>
        private IEnumerator lateKillSelf()
		{
			string _name = m_userBulletName;
			var tem_id = id;
			yield return new WaitForSeconds(2);

			SPoolBullet _tem = new SPoolBullet();
			_tem.id = tem_id;
			_tem.obj = this.gameObject;
			if (m_bulletpol.ContainsKey(_name))
				m_bulletpol[_name].Push(_tem);
			MoveAway(_tem.obj);
		}

		/// <summary>
		/// 移出页面
		/// </summary>
		/// <param name="obj"></param>
		public static void MoveAway(GameObject obj)
		{
			obj.transform.position = m_fixpos;
		}

		/// <summary>
		/// Destroys every live bullet and every pooled one, then drops all pools and ids; later
		/// Create calls rebuild the pools.
		/// </summary>
		public static void ClearAll()
		{
			foreach (var item in bulletMap.Values)
			{
				GameObject.Destroy(item);
			}
			foreach (var item in m_bulletpol.Values)
			{
				foreach (var i in item.m_poolBullet)
				{
					GameObject.Destroy(i.obj);
				}
			}
			m_bulletpol.Clear();
			bulletMap.Clear();
		}

        /// <summary>
        /// Ids rise from 1 and are never reset, not even by ClearAll.
        /// </summary>
        private static int currMaxId = 0;
        public static int GetNextId()
        {
            currMaxId++;
            return currMaxId;
        }
	}
}
