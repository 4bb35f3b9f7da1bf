/*
 * Spawns a cannon shot whose object is placed once, resolves its hits immediately and is recycled
 * when its effect ends. Create takes an object from the pool shared with Bullet or instantiates a
 * prefab. It fills in owner, angle, level and lock target, registers the object in
 * Bullet.bulletMap and starts Bullet_222Run. That coroutine queues a collision request with
 * FishManager, shows the effect for the level, plays hit reactions and waits out the particles. It
 * then calls Kill, which unregisters the bullet and pushes it back into the pool. Meanwhile Update
 * keeps dropping the owner's lock once the locked fish leaves the screen.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using SOLMEREN;
using System;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;

public class Bullet_222 : MonoBehaviour
{
    public string m_userBulletName;
    public Vector3 startPos;
    /// <summary>
    /// Firing angle in radians; Bullet_222Run turns it into degrees for the z rotation.
    /// </summary>
    public float rotationHudu;
    public long sendTime;
    public int ownerId;
    public int id;
    /// <summary>
    /// Holds -1 when the owner had no lock at firing time, otherwise the owner's lock target;
    /// colliderCheck sets it to 0 once that fish is off screen.
    /// </summary>
    public int lockFishId;
    private int bulletLevel;
    public GameObject Putong;
    public GameObject Suoding;
    public GameObject Kuangbao;
    /// <summary>
    /// Parking position for objects handed back to the pool.
    /// </summary>
    static Vector3 m_fixpos = new Vector3(-1000, -1000, -1000);
    private void Start()
    {
    }

    private void Update()
    {
        colliderCheck();
    }

    // 锁定的鱼不在界面上时移除锁定
    public void colliderCheck()
    {
        // The lock is cleared on the owner's user entry as well as on this bullet, so later shots
        // by that user aim freely; for the local player the skill selection is reset too.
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
    }

    /// <summary>
    /// 创建子弹
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="rotation"></param>
    /// <param name="time"></param>
    /// <param name="level">子弹等级，1-3</param>
    /// <returns></returns>
    public static int Create(int userId, float rotation, long time, int level)
    {
        // Returns -1 when the user has no cannon or the cannon's bullet name is "0", and 0 when a
        // pooled entry no longer has an object. Otherwise it returns the bullet id.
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

        int lockFishId = -1;
        if (UserData.UserMap.ContainsKey((uint)userId) && UserData.UserMap[(uint)userId] != null && UserData.UserMap[(uint)userId].IsLocked)
        {
            lockFishId = UserData.UserMap[(uint)userId].lockFishId;
        }

        // With a lock target inside the 1920x1080 area, the caller's angle is replaced by the
        // angle from the cannon pit to the fish. Atan only yields -π/2..π/2, so π is added when
        // the fish lies left of the pit. For example, traX = -100 and traY = 100 give Atan = -π/4,
        // corrected to 3π/4.
        if (lockFishId != 0 && Singleton<FishManager>.Instance.GetFish(lockFishId) != null && PositionUtil.InRange(Singleton<FishManager>.Instance.GetFish(lockFishId).GetFishPos(), new Rect(0, 0, 1920, 1080)))
        {
            float fishPosX = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosX();
            float fishPosY = Singleton<FishManager>.Instance.GetFish(lockFishId).getFishPosY();
            float traX = fishPosX - pitPos.x;
            float traY = fishPosY - pitPos.y;
            rotation = Mathf.Atan(traY / traX);
            if (traX < 0)
            {
                rotation += Mathf.PI;
            }
        }
        pao.Fire(rotation);

        System.Text.StringBuilder blName = new System.Text.StringBuilder(bulletName);

        bool needInit = false;

        Bullet.SinglePool single_pool = null;

        // A pool that does not exist yet is created empty, so the first bullet of each name is
        // always instantiated.
        if (!Bullet.m_bulletpol.ContainsKey(blName.ToString()))
        {
            Bullet.m_bulletpol[blName.ToString()] = new Bullet.SinglePool();
        }
        else
        {
            single_pool = Bullet.m_bulletpol[blName.ToString()];
        }

        // A reused object keeps the id it had when it was pooled, so ids repeat across reuses.
        if (single_pool != null && single_pool.Count() > 0)
        {
            Bullet.SPoolBullet onebullet = new Bullet.SPoolBullet();
            onebullet = single_pool.Pop();
            go = onebullet.obj;
            retID = onebullet.id;
            if (onebullet.obj == null)
            {
                return 0;
            }
            needInit = true;
        }
        else
        {
            // The prefab is looked up by the enum member named "Bullet_" plus the bullet name;
            // Enum.Parse throws if no such member exists.
            var bulletres = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), "Bullet_" + blName));
            string path = "UI Root/Resolution/3DGameObject/Water/BulletPanel";
            Transform parent = GameObject.Find(path).transform;
            go = Object.Instantiate(
                bulletres,
                new Vector3(-10000, -1000),
                new Quaternion()
            ) as GameObject;
            retID = Bullet.GetNextId();

            go.transform.parent = parent;
        }
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = pitPos;
        go.transform.name = "bullet_" + retID;
        Bullet_222 bullet_222 = go.GetComponent<Bullet_222>();
        bullet_222.m_userBulletName = blName.ToString();
        bullet_222.startPos = pitPos;
        bullet_222.rotationHudu = rotation;
        bullet_222.sendTime = time;
        bullet_222.ownerId = userId;
        bullet_222.id = retID;
        bullet_222.bulletLevel = level;
        bullet_222.lockFishId = lockFishId;

        // The effect sits 35*5 = 175 units from the pit along the firing direction. For example,
        // angle 0 places it at pit + (175, 0).
        Vector3 temp = new Vector3(35 * 5 * Mathf.Cos(bullet_222.rotationHudu), 35 * 5 * Mathf.Sin(bullet_222.rotationHudu));
        Vector3 res = pitPos + temp;
        bullet_222.transform.localPosition = res;

        // An id already in the map is only logged, and the earlier object stays registered.
        if (!Bullet.bulletMap.ContainsKey(retID))
        {
            Bullet.bulletMap[retID] = go;
        }
        else
        {
            YLog.Log(new object[] { "-=-=-@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ " + retID });
        }

        if (needInit)
        {
            go.GetComponent<Bullet_222>().PoolInitBullet();
        }

        if (pao != null)
        {
            bullet_222.StartCoroutine(bullet_222.Bullet_222Run(level, pao, rotation));
        }

        return retID;
    }

    /// <summary>
    /// Hits are resolved here in one pass rather than by per-frame collision tests. An unlocked
    /// shot collects every fish PositionUtil.FishInRect finds along the cannon's line, while a
    /// locked shot names only its target.
    /// </summary>
    private System.Collections.IEnumerator Bullet_222Run(int bulletLevel, Cannon pao, float huDu)
    {
        List<int> colliderFishList = new List<int>();
        if (lockFishId <= 0)
        {
            colliderFishList = PositionUtil.FishInRect(pao, huDu);
            string fishIds = string.Empty;
            if (colliderFishList.Count > 0)
            {
                for (int i = 0; i < colliderFishList.Count; i++)
                {
                    // Ids are joined with "|", e.g. fish 5, 9 and 12 give "5|9|12"; no fish gives
                    // an empty string.
                    fishIds += i == 0 ? string.Empty + (colliderFishList[i]) : "|" + colliderFishList[i];
                }
            }
            Msg.CollisionFishReq msg = new Msg.CollisionFishReq();
            msg.BulletId = id;
            msg.FishIds = fishIds;
            msg.FishId = 0;
            // Requests are queued with FishManager and not sent from here. In the locked case
            // colliderFishList stays empty, so no hit reaction is played below.
            Singleton<FishManager>.Instance.AddCollisionFish(msg);
        }
        else
        {
            Msg.CollisionFishReq msg = new Msg.CollisionFishReq();
            msg.BulletId = id;
            msg.FishId = lockFishId;
            Singleton<FishManager>.Instance.AddCollisionFish(msg);
        }
        transform.localEulerAngles = new Vector3(0, 0, rotationHudu * 180 / Mathf.PI);
        // Exactly one effect child is shown for levels 1 to 3; any other level hides all three.
        Putong.SetActive(bulletLevel == 1);
        Suoding.SetActive(bulletLevel == 2);
        Kuangbao.SetActive(bulletLevel == 3);
        for (int i = 0; i < colliderFishList.Count; i++)
        {
            if (Singleton<FishManager>.Instance.fishMap.ContainsKey(colliderFishList[i]))
            {
                FishBase fish = Singleton<FishManager>.Instance.fishMap[colliderFishList[i]];
                if (fish != null)
                {
                    // Only the local player's bullets make fish play their hit reaction.
                    if (ownerId == Singleton<UserInfoModel>.Instance.Id)
                    {
                        fish.OnAttacked(new Vector3());
                    }
                }
            }
        }

        // Waits as long as the active effect's particles last. Any level other than 1 or 2 uses
        // the Kuangbao length.
        yield return new WaitForSeconds((bulletLevel == 1 ? FxUtil.ParticleSystemLength(Putong) : (bulletLevel == 2 ? FxUtil.ParticleSystemLength(Suoding) : FxUtil.ParticleSystemLength(Kuangbao))));
        Kill();
    }

    /// <summary>
    /// Removes the bullet from the live map and from FishManager's collision table, then recycles
    /// it.
    /// </summary>
    public void Kill()
    {
        if (Bullet.bulletMap.ContainsKey(id))
        {
            Bullet.bulletMap.Remove(id);
        }
        if (Singleton<FishManager>.Instance.CollisionFishDir.ContainsKey(id))
        {
            Singleton<FishManager>.Instance.CollisionFishDir.Remove(id);
        }
        killself();
    }


    /// <summary>
    /// Unlike Bullet, the object is pushed back at once with no delay. If no pool exists under the
    /// name, it is only moved away.
    /// </summary>
    public void killself()
    {
        Putong.SetActive(false);
        Suoding.SetActive(false);
        Kuangbao.SetActive(false);
        string name = m_userBulletName;
        int tem_id = id;
        Bullet.SPoolBullet tem = new Bullet.SPoolBullet();
        tem.id = tem_id;
        tem.obj = gameObject;

        if (Bullet.m_bulletpol.ContainsKey(name))
        {
            Bullet.m_bulletpol[name].Push(tem);
        }
        MoveAway(tem.obj);
    }

    public void MoveAway(GameObject obj)
    {
        obj.transform.position = m_fixpos;
    }
    private void PoolInitBullet()
    {

    }
}
