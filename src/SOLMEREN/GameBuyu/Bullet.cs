/*
 * Moves a flying cannon bullet, tests it against fish, and owns the pool and id registry it shares
 * with Bullet_222. Create picks a pooled object or instantiates a prefab, then fills in owner,
 * angle, send time and lock target and registers it in bulletMap. Pooled objects get
 * PoolInitBullet, which makes LateUpdate rerun Start. Each frame Update moves the bullet with wall
 * bounces and lock steering, finds which of eight screen regions it is in and tests it against
 * fish. On a hit, Kill freezes the bullet, shows the explosion and two seconds later returns it to
 * m_bulletpol. KillByOwnerId and ClearAll empty the registry for one user or for all.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using SOLMEREN;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using System.Collections.Generic;
using System.Text;
using SOLMEREN.WorldBoss;
using SOLMEREN.GameBuyu.Model;

namespace SOLMEREN.GameBuyu
{
	public class Bullet : MonoBehaviour
	{
        public int id;
        public Vector3 startPos;
        public long sendTime;
        public Vector3 currPos;
        /// <summary>
        /// Flight angle in radians; updateCurrentPos overwrites it while steering toward a locked
        /// fish.
        /// </summary>
        public float rotationHudu;
        private float speedX;
        private float speedY;
        /// <summary>
        /// Set by Kill; it stops movement and makes colliderCheck report no hit, so a dying bullet
        /// cannot hit twice.
        /// </summary>
        private bool isStop;
        private float angle;
        public GameObject Tuowei;
        public GameObject Baozha;

		/// <summary>
		/// Speed is split by the angle into speedX and speedY, then scaled by the elapsed time each
		/// frame.
		/// </summary>
		static float speed = 1500; 
		private float bulletRadius = 40;// 子弹的碰撞半径,大概是炮弹的半径

		/// <summary>
		/// Sign multipliers on each axis, flipped on every wall bounce. They are reset to 1 when
		/// the bullet re-aims at a locked fish and when a pooled object is reinitialised.
		/// </summary>
		private float divX = 1.0f;
		private float divY = 1.0f; // 这是根据碰撞反弹得到的歌 for X and Y -1.0代表反弹

        public int ownerId;
        private long oldTime;


        static int half_screen_w=960;
        static int quarter_screen_w=480;
        static int half_screen_h=540;


        /// <summary>
        /// Entry 0 is a placeholder, so indices 1 to 8 cast directly to QuYuScreen. Rows with y in
        /// [0, 540) map to 1 to 4 from left to right, and rows with y in [540, 1080) map to 5 to 8,
        /// each 480 units wide.
        /// </summary>
        static Rect[] m_QuYuIndex = new Rect[] {
            new Rect(-1, -1, 0, 0),
            new Rect(0, 0, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w+quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(0, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w+quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h)
        };


        public int lockFishId;
        
        float offsetX;
		float offsetY;
        /// <summary>
        /// Recomputed by CalcQuYu every frame; colliderCheck uses it to choose and filter candidate
        /// fish.
        /// </summary>
        public QuYuScreen m_curQuYu;
        Vector3 m_forcalc;
        
        /// <summary>
        /// Pools keyed by bullet name, shared by Bullet and Bullet_222. Each stack holds parked
        /// objects together with the ids they last had.
        /// </summary>
        public static Dictionary<string,SinglePool> m_bulletpol=new Dictionary<string,SinglePool> ();

        public class SinglePool{
            public Stack<SPoolBullet> m_poolBullet = new Stack<SPoolBullet>();
            public SinglePool(){
            }

            public int Count(){
                return m_poolBullet.Count;
            }

            /// <summary>
            /// Clears the in-pool flag so Update runs again. An empty stack throws inside Pop,
            /// which is caught, and a default entry with null obj and id 0 is returned.
            /// </summary>
            public SPoolBullet Pop(){
                try{
                    var dd=m_poolBullet.Pop();
                    if( dd.obj.GetComponent<Bullet>() ){
                        dd.obj.GetComponent<Bullet>().m_isInpool=false;
                    }
                    return dd;

                }catch( Exception ){
                    return new SPoolBullet();
                }
            }

            /// <summary>
            /// Sets the in-pool flag so the parked bullet's Update does nothing until it is popped.
            /// </summary>
            public void Push(SPoolBullet val){
                m_poolBullet.Push(val);
                if( val.obj.GetComponent<Bullet>() ){
                    val.obj.GetComponent<Bullet>().m_isInpool=true;
                }
            }

            public void Clear(){
                foreach( SPoolBullet a_bullet in m_poolBullet ){
                    Destroy(a_bullet.obj);
                }
            }
        }
        /// <summary>
        /// A parked object plus its id, which Create hands out again on reuse.
        /// </summary>
        public struct SPoolBullet{ 
            public int id; 
            public GameObject obj; 
        }
        /// <summary>
        /// Live bullets of both component types keyed by id. Kill removes single entries;
        /// KillByOwnerId and ClearAll remove many.
        /// </summary>
        public static Dictionary<int, GameObject> bulletMap = new Dictionary<int, GameObject>();
        bool m_isInpool=false;

        public int need_start = 0;
        /// <summary>
        /// Set by PoolInitBullet for one frame. Update skips it, and LateUpdate then reruns Start
        /// with the values Create wrote.
        /// </summary>
        public bool m_frompool = false;

        public string m_userBulletName;
        /// <summary>
        /// True shows the trail and hides the explosion; false does the reverse.
        /// </summary>
        private void setBulletStateNormal(bool isNormal){
            if( isNormal ){
                Baozha.SetActive(false);
                Tuowei.SetActive(true);
            }else{
                Tuowei.SetActive(false);
                Baozha.SetActive(true);
            }
        }
		/// <summary>
		/// Places the bullet where it would be by now. It starts 130 units ahead of the pit and
		/// adds the distance flown since sendTime on the server clock. For example, a tick
		/// difference of 1,000,000 gives sjc = 0.1, and at speed 1500 that adds 150 units, so the
		/// bullet starts 280 units out along its angle.
		/// </summary>
		private void Start ()
        {
            if (!isStop)
            {
                setBulletStateNormal(true);
            }
            speedX = speed * Mathf.Cos(rotationHudu);
            speedY = speed * Mathf.Sin(rotationHudu);
            oldTime = ServerTime.GetOne().GetLocalTimeTick();
           
            long tempDts = ServerTime.GetOne().GetServerTimeTick() - sendTime;
            float sjc = tempDts / 10000000.0f;
            Vector3 temp = new Vector3(130 * Mathf.Cos(rotationHudu), 130 * Mathf.Sin(rotationHudu));
            this.currPos = this.startPos + temp + new Vector3(speedX * sjc, speedY * sjc);
            transform.localEulerAngles = new Vector3(0, 0, rotationHudu * 180 / Mathf.PI);
            // The angle is kept in degrees from here on and mirrored on bounces.
            angle = transform.localEulerAngles.z;
            transform.localPosition = currPos;
        }

    
		/// <summary>
		/// Advances currPos by one frame. It leaves the bullet untouched if the owner has left the
		/// room.
		/// </summary>
		public void updateCurrentPos ()
		{
            if (!UserData.UserMap.ContainsKey((uint)ownerId))
            {
                return;
            }
            
           bool AutoRotation = false;
           // While the owner's locked fish is on screen, the bullet re-aims from its current
           // position every frame. Atan is corrected by π when the fish lies to the left, as in
           // Create.
           if (UserData.UserMap.ContainsKey((uint)ownerId) && UserData.UserMap[(uint)ownerId] != null && UserData.UserMap[(uint)ownerId].IsLocked && lockFishId != 0 && Singleton<FishManager>.Instance.GetFish(lockFishId) != null && PositionUtil.InRange(Singleton<FishManager>.Instance.GetFish(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
            {
                //若子弹在飞行中锁定,则修改子弹的旋转角度,计算的公式
                //a=tan(ABS(y1-y2)\ABS(x1-x2))
                float fishPosX = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosX();
                float fishPosY = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosY();
                float traX = fishPosX - transform.localPosition.x;
                float traY = fishPosY - transform.localPosition.y;
                    rotationHudu = Mathf.Atan( traY / traX );
                if (traX < 0)
                {
                    rotationHudu += Mathf.PI;
                }
                speedX = speed * Mathf.Cos(rotationHudu);
                speedY = speed * Mathf.Sin(rotationHudu);
                angle = rotationHudu * 180 / Mathf.PI;
                // The new direction points straight at the fish, so earlier bounce flips must not
                // apply to it.
                divX = 1.0f;
                divY = 1.0f;
                AutoRotation = true;
           }
            // Elapsed local ticks since the previous frame, scaled by 1/10,000,000. oldTime is
            // then reset so each frame counts only its own interval.
            float sjc = (ServerTime.GetOne().GetLocalTimeTick() - oldTime) / 10000000.0f;
            offsetX = speedX * sjc;
            offsetY = speedY * sjc;
            oldTime = ServerTime.GetOne().GetLocalTimeTick();

            // Bounces mirror the position from the last frame back inside 0..1920 by 0..1080. For
            // example, x = -30 becomes 30, divX flips and the angle becomes 180 - angle; x = 1950
            // becomes 1890.
            if (currPos.x < 0)
            {
                currPos.x = 0 - currPos.x;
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
                currPos.y = 0 - currPos.y;
                divY = -divY;
                angle = -angle;
            }
            if (currPos.y > 1080)
            {
                currPos.y = 1080 - (currPos.y - 1080);
                divY = -divY;
                angle = -angle;
            }

            offsetY *= divY;
            offsetX *= divX;

            // A stopped bullet keeps its position, but its transform is still written below.
            if (!isStop)
            {
                currPos.x += offsetX;
                currPos.y += offsetY;
            }            

            // A stopped bullet steering toward a lock gets a fixed world z rotation of 90; every
            // other case uses the tracked angle.
            if (AutoRotation && isStop)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x , transform.eulerAngles.y, 90 );
                
            }else{
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
            }
            transform.localPosition = currPos;
        }

        /// <summary>
        /// 决定碰撞范围
        /// </summary>
        public bool colliderCheck()
        {
            // Returns true when the bullet hit a fish this frame, and Update then kills it. It
            // reports at most one fish, because the loop stops at the first hit.
            if (isStop)
            {
                return false;
            }
            if (!UserData.UserMap.ContainsKey((uint)ownerId))
            {//有的时候，发射子弹后立即离开房间会报错
                return false;
            }
            List<int> collidFishes = new List<int>();
            Dictionary<int, FishBase> fishMap = new Dictionary<int, FishBase>();
            // With a lock, every fish is scanned; otherwise only the fish registered in the
            // bullet's current region are scanned.
            if (UserData.UserMap.ContainsKey((uint)ownerId) && UserData.UserMap[(uint)ownerId].IsLocked && lockFishId != 0)
            {
                fishMap = Singleton<FishManager>.Instance.fishMap;
            }
            else
            {
                fishMap = FishBase.g_fishQuYuMap[(int)m_curQuYu];
            }

            // If the locked fish has left the screen, the lock is dropped for the user and this
            // bullet. The filters below then treat the bullet as unlocked.
            if (UserData.UserMap.ContainsKey((uint)ownerId) && UserData.UserMap[(uint)ownerId]!=null
                && UserData.UserMap[(uint)ownerId].IsLocked
                && !Singleton<FishManager>.Instance.checkFishInScreen(UserData.UserMap[(uint)ownerId].lockFishId))
            {
                UserData.UserMap[(uint)ownerId].lockFishId = 0;
                lockFishId = 0;
                if (ownerId == User.Role.Id)
                {
                    Singleton<SkillModel>.Instance.selectFishId = 0;
                }
                else
                {
                    //射击别的玩家发射的子弹,自动移除判断
                }
            }
            foreach (KeyValuePair<int, FishBase> kv in fishMap)
            {
                FishBase fish = kv.Value;
                if (fish == null)
                {
                    continue;
                }
                // A non-boss fish outside the bullet's region is skipped unless a lock is active;
                // boss fish are always tested.
                if (fish.Data.config.IsBoss != 1 && (!fish.m_curQuYu.Contains(m_curQuYu)))
                {
                    if( ! (UserData.UserMap[(uint)ownerId].IsLocked && lockFishId != 0)){
                        continue;
                    }
                }

                FishBase nearestFish = fish;

                // While the locked fish exists and is on screen, every other fish is ignored, so
                // the bullet passes through them.
                if (lockFishId != 0 && UserData.UserMap.ContainsKey((uint)ownerId) && UserData.UserMap[(uint)ownerId] != null && UserData.UserMap[(uint)ownerId].IsLocked
                    && Singleton<FishManager>.Instance.fishMap.ContainsKey(lockFishId)
                    && lockFishId != nearestFish.Data.id
                    && PositionUtil.InRange(Singleton<FishManager>.Instance.GetFish(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
                {
                continue;
                }

                bool iscollisionFish;
                // The locked target is tested as a 10x10 box against a 20-unit bullet radius.
                // Other fish use their own width, height and the 40-unit radius.
                if (lockFishId != 0 && UserData.UserMap.ContainsKey((uint)ownerId) 
                    && UserData.UserMap[(uint)ownerId] != null 
                    && UserData.UserMap[(uint)ownerId].IsLocked 
                    && Singleton<FishManager>.Instance.fishMap.ContainsKey(lockFishId)
                    && lockFishId == nearestFish.Data.id
                    && PositionUtil.InRange(Singleton<FishManager>.Instance.GetFish(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
                {
                    iscollisionFish = CalcUtil.ComputeCollision(nearestFish.getFishPosX(),
                                                                 nearestFish.getFishPosY(),
                                                                 10,
                                                                 10,
                                                                 nearestFish.getFishRotation(),
                                                                 transform.localPosition.x, 
                                                                 transform.localPosition.y, 
                                                                 20);
                }
                else
                {
                    iscollisionFish = CalcUtil.ComputeCollision(nearestFish.getFishPosX(),
                        nearestFish.getFishPosY(),
                        nearestFish.getFishWidth(),
                        nearestFish.getFishHeight(),
                        nearestFish.getFishRotation(),
                        transform.localPosition.x,
                        transform.localPosition.y,
                        bulletRadius);
                    // Misses against fish of type 411 are logged with both shapes.
                    if ((fish.Data.config.FishType == 411) && (!iscollisionFish))
                    {
                        Debug.Log("fish.getFishPosX()    " + nearestFish.getFishPosX() + 
                                                "  fish.getFishPosY()    " + nearestFish.getFishPosY() +
                                                "  fish.getFishWidth()   " + nearestFish.getFishWidth() + 
                                                "   fish.getFishHeight()   " + nearestFish.getFishHeight() + 
                                                "   fish.getFishRotation()   " + nearestFish.getFishRotation());
                        Debug.Log("transform.localPosition.x    " + transform.localPosition.x 
                                  + "  transform.localPosition.y    " + transform.localPosition.y
                                  + "  bulletRadius   " + bulletRadius);
                    }
                    }              
                if ( iscollisionFish )
                {
                    // Only the local player's bullet sends the collision request. Fish id 1000000
                    // goes through the world boss channel, and any other id goes through the
                    // normal game channel.
                    if (ownerId == Singleton<UserInfoModel>.Instance.Id && (collidFishes.Count == 0))//只在碰撞列表第一个有效
                    {
                        if (nearestFish.Data.id != 1000000)
                        {
	                        CollisionFishReq msg = new CollisionFishReq();
	                        msg.BulletId = id;
	                        msg.FishId = nearestFish.Data.id;
	                        Singleton<GamePuTongNet>.Instance.SendCollisonFish(msg);
                        }
                        else
                        {
                            CollisionWorldBossReq msg = new CollisionWorldBossReq();
                            msg.BulletId = id;
                            msg.FishId = nearestFish.Data.id;
                            Singleton<WorldBossNet>.Instance.Send_CollisionWorldBossReq(msg);
                        }
                    }
                    collidFishes.Add(nearestFish.Data.id);
                    break;
                }
                
            }
            // The local player's bullet plays the hit reaction on the fish it reported. An id no
            // longer in the fish map is logged as an error.
            for (int i = 0; i < collidFishes.Count; i++)
            {
                if (Singleton<FishManager>.Instance.fishMap.ContainsKey(collidFishes[i]))
                {
                    FishBase fish = Singleton<FishManager>.Instance.fishMap[collidFishes[i]];
                    if (fish != null)
                    {
                        if (ownerId == Singleton<UserInfoModel>.Instance.Id)
                        {
                            fish.OnAttacked(new Vector3());
                        }
                    }
                }
                else {
                    YLog.Error(new object[] { "collidFishes[i]  " + collidFishes[i] + " " + id });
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


        /// <summary>
        /// The position is taken from the transform written by updateCurrentPos. Outside the screen
        /// area the region becomes None. A point exactly on x = 1920 or y == 1080 passes that check
        /// but lies in no rect, because Rect.Contains excludes the far edges. In that case the
        /// error is logged and the previous region is kept.
        /// </summary>
        void CalcQuYu(){
            m_forcalc = this.transform.localPosition;
            int index = -1;
            if( m_forcalc.x < 0 || m_forcalc.x > 1920 || m_forcalc.y < 0 ||  m_forcalc.y > 1080){
                m_curQuYu =QuYuScreen.None;
                return;
            }
            for( int i = 1; i < m_QuYuIndex.Length; i++ ){
                if( m_QuYuIndex[i].Contains(m_forcalc)){
                    index = i;
                    break;
                }
            }
            if(index == -1){
                DebugLog.Error("AA  not found ");
                return;
            }

            m_curQuYu=(QuYuScreen)index;
        }

        public static float GetSpeed(){
            return speed;
        }

		static int currMaxId = 0;
        /// <summary>
        /// Ids start at 1 and only increase. Pooled objects keep theirs, so a reused bullet does
        /// not take a new id.
        /// </summary>
        public static int GetNextId()
        {
            currMaxId++;
            return currMaxId;
        }

        /// <summary>
        /// Order matters: move first, then find the region of the new position, then test
        /// collisions against it.
        /// </summary>
        private void Update()
        {
            if (m_isInpool) {
                return;
            }
            if (m_frompool) {
                return;
            }
            updateCurrentPos();
            CalcQuYu();
            if ( colliderCheck() )
            {
                Kill();
            }
        }
        /// <summary>
        /// Runs after Update skipped the reused bullet. Start recomputes speed, position and
        /// rotation from the fields Create just wrote, and then clears the flag.
        /// </summary>
        private void LateUpdate()
        {
            if ( m_frompool )
            {
                this.Start();
                m_frompool=false;
            }
        }
        /// <summary>
        /// Resets movement state left over from the bullet's previous flight, so the rerun of Start
        /// begins from a clean state.
        /// </summary>
        public void PoolInitBullet(){
            offsetX=0;
            offsetY=0;

            divX = 1.0f;
            divY = 1.0f;
            need_start=0;
            m_frompool=true;
            isStop=false;

            speedX=0;
            speedY=0;
            angle=0;
            oldTime=0;

            bulletRadius=40;

            this.gameObject.transform.localEulerAngles = new Vector3(0,0,0);
        }

        /// <summary>
        /// Returns -1 without a cannon or with bullet name "0", and 0 if a pooled entry has no
        /// object; otherwise it returns the bullet id. Angle correction, pooling and registration
        /// follow the same steps as Bullet_222.Create, but no coroutine is started. A new object's
        /// Start is run by Unity, while a reused one relies on PoolInitBullet.
        /// </summary>
        public static int Create(int userId, float rotation, long time){
            if (Cannon.GetUserPao((uint)userId) == null)
            {
                return -1;
            }
            int retID;
			GameObject go;

			Cannon pao = Cannon.GetUserPao((uint)userId);

            string bulletName = pao.GetCurrentBulletName();
            if (bulletName.Trim() == "0")
            {
                return -1;
            }
            
            Vector3 pitPos = new Vector3(pao.PitX, pao.PitY, 0);

            int lockFishId=-1;
            if (UserData.UserMap.ContainsKey((uint)userId) && UserData.UserMap[(uint)userId] != null && UserData.UserMap[(uint)userId].IsLocked)
            {
                lockFishId = UserData.UserMap[(uint)userId].lockFishId;
            }

            if (lockFishId!= 0 && Singleton<FishManager>.Instance.GetFish(lockFishId) != null && PositionUtil.InRange(Singleton<FishManager>.Instance.GetFish(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
            {
                float fishPosX = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosX();
                float fishPosY = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosY();
                float traX = fishPosX - pitPos.x;
                float traY = fishPosY - pitPos.y;
                    rotation = Mathf.Atan( traY / traX );
                if (traX < 0)
                {
                    rotation += Mathf.PI;
                }
            }
            pao.Fire(rotation);
			
			StringBuilder blName=new StringBuilder(bulletName);

            bool needInit = false;

            SinglePool single_pool = null;

            // A newly created pool is empty, so this call instantiates.
            if( ! m_bulletpol.ContainsKey(blName.ToString()) ){
                m_bulletpol[blName.ToString()]=new SinglePool();
            }else{
                single_pool =m_bulletpol[blName.ToString()];
            }

            if(single_pool!= null && single_pool.Count() > 0 ){
                SPoolBullet onebullet = new SPoolBullet();
                onebullet=single_pool.Pop();
                go=onebullet.obj;
                retID=onebullet.id;
                if(onebullet.obj == null){
                    return 0;
                }
                needInit = true;
            }else{
                var bulletres=ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), "Bullet_" + blName));
                string path = "UI Root/Resolution/3DGameObject/Water/BulletPanel";
                Transform parent = GameObject.Find(path).transform;
                go = Object.Instantiate(
                    bulletres,
                    new Vector3(-10000, -1000),
                    new Quaternion()
                ) as GameObject;
                retID=Bullet.GetNextId();

			    go.transform.parent = parent;
            }
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = pitPos;
			go.transform.name = "bullet_" + retID;
			Bullet bullet = go.GetComponent<Bullet>();
            bullet.m_userBulletName = blName.ToString();
            bullet.startPos = pitPos;
            bullet.rotationHudu = rotation;
            bullet.sendTime = time;
            bullet.ownerId = userId;
            bullet.id = retID;
            bullet.lockFishId = lockFishId;
            // A duplicate id is only logged, and the existing object stays mapped.
            if (!bulletMap.ContainsKey(retID))
            {
                bulletMap[retID] = go;
            }else{
				YLog.Log(new object[]{"-=-=-@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ " + retID});
			}

            if( needInit ){
                go.GetComponent<Bullet>().PoolInitBullet();
            }
            return retID;
        }

        /// <summary>
        /// Returns null for unknown ids, and also for an id held by a Bullet_222 object, since
        /// GetComponent finds no Bullet there.
        /// </summary>
        public static Bullet GetOne( int id)
        {
            if (bulletMap.ContainsKey(id))
            {
                return bulletMap[id].GetComponent<Bullet>();
            }
            return null;
        }

        /// <summary>
        /// Unregisters the bullet at once and stops it. Recycling happens later in lateKillSelf.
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

        /// <summary>
        /// Switches to the explosion effect and defers the return to the pool.
        /// </summary>
        public void killself()
        {
            setBulletStateNormal( false );
            StartCoroutine(lateKillSelf());
        }

        static Vector3 m_fixpos=new Vector3(-1000,-1000,-1000);
        public static void MoveAway( GameObject obj){
            obj.transform.position = m_fixpos;
        }

        /// <summary>
        /// Name and id are captured before the two-second wait that lets the explosion play. The
        /// object is then pushed back only if a pool exists under that name, and is moved off
        /// screen in either case.
        /// </summary>
        System.Collections.IEnumerator lateKillSelf(){
            var name = m_userBulletName;
            var tem_id = id;
            yield return new WaitForSeconds(2.0f);
            SPoolBullet tem = new SPoolBullet();
            tem.id= tem_id;
            tem.obj =gameObject;

			if( m_bulletpol.ContainsKey( name ) ){
                m_bulletpol[name].Push(tem);
			}
			MoveAway( tem.obj ); 

        }

        /// <summary>
        /// Recycles every live bullet of one user without any effect or delay. Objects without a
        /// Bullet component are handled as Bullet_222.
        /// </summary>
        public static void KillByOwnerId(int userId)
        {
            List<int> kill = new List<int>();
            foreach (KeyValuePair<int, GameObject> kv in bulletMap)
            {
                if (bulletMap.ContainsKey(kv.Key) && kv.Value!=null)
                {
                    if(kv.Value.GetComponent<Bullet>() == null)
                    {
                        if (kv.Value.GetComponent<Bullet_222>().ownerId != userId)
                        {
                            continue;
                        }
                        Bullet_222 oldB = kv.Value.GetComponent<Bullet_222>();
                        SPoolBullet tem = new SPoolBullet();
                        tem.id = oldB.id;
                        tem.obj = kv.Value;
                        m_bulletpol[oldB.m_userBulletName].Push(tem);
                        MoveAway( tem.obj ); 
                    }else{
                        if (kv.Value.GetComponent<Bullet>().ownerId != userId)
                        {
                            continue;
                        }
                        Bullet oldB = kv.Value.GetComponent<Bullet>();
                        SPoolBullet tem = new SPoolBullet();
                        tem.id = oldB.id;
                        tem.obj = kv.Value;
                        m_bulletpol[oldB.m_userBulletName].Push(tem);
                        MoveAway( tem.obj ); 
                    }
                    kill.Add(kv.Key);
                }
            }

            // Keys are removed only after the loop, because changing a Dictionary while
            // enumerating it throws.
            foreach (int key in kill)
            {
                bulletMap.Remove(key);
            }
        }

        /// <summary>
        /// Destroys live and parked objects of both types, then empties the pool table and the
        /// registry.
        /// </summary>
        public static void ClearAll()
        {
            foreach (GameObject item in bulletMap.Values)
            {
                Destroy(item);
            }
            foreach( var single_pool in m_bulletpol.Values ){
                foreach( SPoolBullet a_bullet in single_pool.m_poolBullet ){
                    Destroy(a_bullet.obj);
                }
            }
            m_bulletpol.Clear();

            bulletMap.Clear();
        }
    }
}
