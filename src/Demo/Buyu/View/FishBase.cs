/*
 * Runs the lifecycle of each fish object in the buyu scene. The static Create either reuses a
 * pooled object or builds a prefab named in FishTypeMap, and SetFishInfo resets the per-spawn
 * state. Start then turns the server path into local points and plays them as a LeanTween spline,
 * catching up on the time already passed since sendTime. While a fish lives, Update keeps it
 * listed in the static g_fishQuYuMap screen-cell dictionaries and switches the lock effect on or
 * off. A kill goes through FishDead, LateFishDead, Kill, Dead and lateDead, which returns the
 * object to fishPool or destroys it. A global coroutine, late_late_late, then plays gold, panel
 * and drop effects from a snapshot kept in fishDeadDataMap. The static fishMap, fishMapList,
 * fishPool and cell dictionaries are shared by all fish, and Disapear, Kill and RemoveMapList keep
 * them in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Logic;
using Demo.Common.Model;
using Demo.Buyu.view;
using Demo.Lib;
using Demo.Buyu.Network;
using SOLMEREN.Lib;
using QuYuScreen = SOLMEREN.GameBuyu.QuYuScreen;
using BaoFuLa = SOLMEREN.GameBuyu.BaoFuLa;
using BaoFuLa_Xiao = SOLMEREN.GameBuyu.BaoFuLa_Xiao;
using CalcUtil = Demo.Lib.CalcUtil;

namespace Demo.Buyu.View
{
    public class FishBase : MonoBehaviour
    {
        /// <summary>
        /// Start applies it as a uniform localScale, so a change affects only fish started after
        /// it.
        /// </summary>
        public static int FishScale = 15;							// 全局统一 鱼的缩放大小
        public static uint lastCallFishUserId = 0;					// 最后一个召唤鱼的玩家ID
        private float currentScale = 0.1f;

        public GameObject spriteShadow;							// 鱼的光影特效 图片
        public GameObject fxLock;									// 鱼的锁定特效
        /// <summary>
        /// Holds the state last applied to fxLock, so Update calls SetActive only when the wanted
        /// state changes and not every frame.
        /// </summary>
        protected bool isFxLockShow = false; 								// 需要锁定特效

        /// <summary>
        /// OnAttacked tints every material of these renderers and recoverNormal restores them; each
        /// entry is dereferenced without a null check.
        /// </summary>
        public Renderer[] needChangeRenderer;							// 需要改变颜色的Renderer
        public int deadAnimateFrame;
        /// <summary>
        /// Set by SetDanTouDead; a value above 1 suppresses the score panel in LateFishDead and
        /// triggers DaoDanFanBei in late_late_late.
        /// </summary>
        protected int dantouMulti = 1;									// 击中断头台附带倍数

        /// <summary>
        /// Base size before depth scaling; CalcQuYu uses it raw and getFishWidth/getFishHeight
        /// scale it by depth. It stays -1 unless assigned elsewhere.
        /// </summary>
        protected int fishWidth = -1;
        protected int fishHeight = -1;
        /// <summary>
        /// Recomputed in Start from deadAnimateFrame, and used as the extra wait in lateDead and
        /// late_late_late.
        /// </summary>
        protected float deadAnimateTime = 1f;

        public Animation m_animation;
        public GameObject rendererObj;

        /* -----		内部参数		-----*/
        [NonSerialized]
        public int id;												// 鱼ID
        /// <summary>
        /// Raw server path; Start derives pathPos_offset and rotationList from it, skipping the
        /// points that should already have been passed.
        /// </summary>
        protected List<FishPathPoint> pathPoint;
        protected Vector3 offset;
        /// <summary>
        /// Server tick at which the fish was sent; the code treats 10,000,000 ticks as one second.
        /// </summary>
        protected long sendTime;
        /// <summary>
        /// Seconds to wait before moving; Start shrinks it by the time already elapsed, and the
        /// path-index methods subtract the shrunk value.
        /// </summary>
        protected float delay;
        protected float serverDelay;
        protected List<Vector3> pathPos_offset;
        protected List<float> rotationList;

        /// <summary>
        /// The code sets this to true while the fish is frozen (FreezeSelf) and false after
        /// UnfreezeSelf or a respawn.
        /// </summary>
        protected bool freezeState = false;							// false = 静止   true = 冰冻
        /// <summary>
        /// Overwritten each Update while frozen with local ticks since freezeStart, and subtracted
        /// from elapsed time in GetFishCalcPos, GetFishCalcRotation and GetFishFuturePos.
        /// </summary>
        protected long freezeDelay = 0;								// 累计冰冻时间
        protected long freezeStart = 0;								// 冰冻 开始时间

        /// <summary>
        /// These death-cause flags are set through SetZhaDanDead, SetDianManDead and SetDanTouDead,
        /// cleared by SetFishInfo, and read by LateFishDead, FishSound and the snapshot.
        /// </summary>
        protected bool isZhaDanDead = false;							// 炸弹死 为 true
        protected bool isDianManDead = false;							// 电鳗死 为 true
        protected bool isDanTouDead = false;							// 断头台死 为 true
        protected long dantouDeadGold = 0;							// 断头台击杀 掉落金币
        [NonSerialized]
        public int fishType;											// 鱼的种类		取自 FishType
        [NonSerialized]
        public int fishPathType = 0;									// 鱼的路径类型
        [NonSerialized]
        public int fishPathId = 0;									// 鱼的路径配置ID

        /// <summary>
        /// Depth slot chosen by GetFishLayer; each slot pushes path points back by layerZ on z, and
        /// getFishPosZ removes that push again. Dead resets it to 0.
        /// </summary>
        public int layer = 0;
        private const int layerZ = 300;
        /// <summary>
        /// Used both as the highest layer and as the cap on pooled objects per fish type in
        /// GoToPool.
        /// </summary>
        private const int maxLayer = 30;
        [NonSerialized]
        public List<QuYuScreen> m_curQuYu = new List<QuYuScreen>();
        /// <summary>
        /// These scratch lists are reused each frame so CalcQuYu allocates no new lists.
        /// </summary>
        private List<QuYuScreen> need_del_tem = new List<QuYuScreen>();
        private List<QuYuScreen> need_add_tem = new List<QuYuScreen>();
        private Rect tem_pos = new Rect();
        /// <summary>
        /// Screen area in the 1920x1080 design space that fish positions are measured in.
        /// </summary>
        private Rect Screen_rt = new Rect(0, 0, 1920, 1080);

        /// <summary>
        /// Handle to the path tween; MoreSpeed retimes it and GoToPool cancels it so its onComplete
        /// (Disapear) cannot fire after pooling.
        /// </summary>
        private LTDescr leanTweenDescr;
        [NonSerialized]
        public int fishItem;											// 鱼死后 可以产出的道具 ID  血球、钻石等
        /// <summary>
        /// Adds up through AddDeadDelayTime, and LateFishDead waits this long before calling Kill;
        /// SetFishInfo resets it.
        /// </summary>
        protected float DeadDelay = 0f;									//死亡延迟特效，用于断头台同时死亡假命中

        public Transform fishModelObj;
        /// <summary>
        /// Awake records the prefab pose of the model child, and Start restores it, so a reused
        /// fish starts from the same model pose each time.
        /// </summary>
        private Vector3 fishModelObjP;
        private Vector3 fishModelObjR;
        private Vector3 fishModelObjS;

        //屏幕平分
        private static int half_screen_w = 960;
        /// <summary>
        /// Cell size of the screen grid: 1920 split into four columns of 480 and 1080 into two rows
        /// of 540.
        /// </summary>
        private static int quarter_screen_w = 480;
        private static int half_screen_h = 540;
        private Vector3 m_forcalc = new Vector3();
        private Color normalColor = new Color();

        /// <summary>
        /// Index 0 is a zero-size placeholder; indexes 1 to 8 form a 4x2 grid, found as row*4 +
        /// column + 1. Example: (1000, 600) is row 1 and column 2, so 1*4+2+1 = 7, the rect at
        /// (960, 540).
        /// </summary>
        private static Rect[] m_QuYuIndex = { new Rect(-1, -1, 0, 0),
            new Rect(0, 0, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w+quarter_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(0, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w, half_screen_h, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w+quarter_screen_w, half_screen_h, quarter_screen_w, half_screen_h)
        };

        /// <summary>
        /// Set by Kill to stop per-frame CalcQuYu; Create clears it when it reuses a pooled object.
        /// </summary>
        public bool m_dead;

        /// <summary>
        /// Hook run by Start after the model pose is restored and before the path is built.
        /// </summary>
        protected virtual void _init()
        {

        }
        private void Awake()
        {
            // Skipped when no model child is assigned; Start then restores nothing either.
            if (fishModelObj != null)
            {
                fishModelObjP = fishModelObj.localPosition;
                fishModelObjR = fishModelObj.localEulerAngles;
                fishModelObjS = fishModelObj.localScale;
            }
        }

        /// <summary>
        /// Unity calls Start once per component, so Create calls it directly for reused objects;
        /// for both paths SetFishInfo and fishType must be set first.
        /// </summary>
        private void Start()
        {
            if(fxLock!=null)
                fxLock.SetActive(false);

            if(spriteShadow!=null)
                spriteShadow.SetActive(true);

            // Converts a frame count at 30 fps and shortens it by 20%: 30 frames gives 30/30*0.8 =
            // 0.8 s.
            deadAnimateTime = deadAnimateFrame / 30f * 0.8f;
            if (m_animation == null)
            {
                // Needs a child named "Fish" when no animation is assigned in the inspector.
                m_animation = transform.Find("Fish").GetComponent<Animation>();
            }

            if (fishModelObj != null)
            {
                fishModelObj.localPosition = fishModelObjP;
                fishModelObj.localEulerAngles = fishModelObjR;
                fishModelObj.localScale = fishModelObjS;
            }
            _init();
			// Ticks elapsed since the server sent the fish, to be split between the start delay
			// and skipped path.
			long diff = ServerTime.GetOne().GetServerTimeTick() - sendTime;
			long sendDelay = (long)(delay * 10000000);
            // When more time has passed than the start delay, the delay is used up and the rest
            // becomes skipped path; otherwise the delay is shortened. Example: delay 2 s and 3 s
            // elapsed gives diff 1 s, delay 0, and 1/0.065 = 15 points skipped.
            if (diff > sendDelay)//补删除时间差内多出的路径
            {
                diff -= sendDelay;
                sendDelay = 0;
            }
            else//补删除时间差内多出的路径
            {
                sendDelay -= diff;
                diff = 0;
			}
			delay  = (float)(sendDelay / 10000000.0);
            // Each path point stands for 0.065 s of travel, and the cast truncates, so a partial
            // step is not skipped.
            int pathdiff = (int)(diff / 10000000.0 / 0.065f);
            layer = GetFishLayer();
            if(pathPoint != null)
            {
                for (int i = pathdiff; i < pathPoint.Count; i++)
                {
                    // Pushes the point back by layer*300 on z, so higher layers draw behind lower
                    // ones while x and y stay the same.
                    Vector3 offset_layer = new Vector3(0, 0, layer * layerZ);
                    Vector3 tem = new Vector3();
                    // The server point plus the spawn offset and layer push goes through
                    // PositionUtil.PositionTransform into local space.
                    tem = Lib.PositionUtil.PositionTransform(new Vector3(pathPoint[i].pos.x, pathPoint[i].pos.y, pathPoint[i].pos.z) + offset + offset_layer);
                    pathPos_offset.Add(tem);
                    rotationList.Add(pathPoint[i].rotation);
                }
                // With fewer than four points left the fish is killed at once and no tween is
                // made; a LeanTween spline needs at least four points.
                if (pathPos_offset.Count < 4)
                {
                    Kill();
                    return;
                }
            }
            // Type 403 tilts its model child by 10 degrees on z, with the sign set by whether the
            // path ends to the right or the left of its start.
            if (fishType == 403)
            {
                int value = 0;
                if (fishType == 403)
                {
                    value = 10;
                }
                Transform transModel = transform.Find("Fish");
                if (pathPos_offset[0].x < pathPos_offset[pathPos_offset.Count - 1].x)
                {
                    transModel.localEulerAngles = new Vector3(0, 0, value);
                }
                else
                {
                    transModel.localEulerAngles = new Vector3(0, 0, -value);
                }
            }
            // Renames the object after the server id each spawn, and puts it on the first
            // remaining point at the global scale.
            gameObject.name = "fish_" + id;
            gameObject.transform.localPosition = pathPos_offset[0];
            gameObject.transform.localScale = Vector3.one * FishScale;
            // The types listed here follow the path without turning and keep zero rotation; all
            // others use setOrientToPath to face along it. Either way the duration is 0.065 s per
            // point, for example 100 points give 6.5 s, and completion calls Disapear.
            if (fishType == 500 || fishType == 214 ||
                fishType == 203 || fishType == 603 ||
                fishType == 210 || fishType == 610 ||
                fishType == 501 || fishType == 502 || fishType == 503 || fishType == 504)
            {
                leanTweenDescr =
                    LeanTween.moveSplineLocal(gameObject, pathPos_offset.ToArray(), 0.065f * pathPos_offset.Count)
                             .setDelay(delay)
                             .setEase(LeanTweenType.linear)
                             .setOnComplete(Disapear);
                transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                leanTweenDescr =
                    LeanTween.moveSplineLocal(gameObject, pathPos_offset.ToArray(), 0.065f * pathPos_offset.Count)
                             .setOrientToPath(true)
                             .setDelay(delay)
                             .setEase(LeanTweenType.linear)
                             .setOnComplete(Disapear);
            }
        }

        /* 加速鱼移动 */
        public void MoreSpeed()     //彩蛋电炮加速
        {
            // Sets the total tween time to 3 s whatever path is left, so fish with long remaining
            // paths speed up the most.
            if (leanTweenDescr != null)
            {
                leanTweenDescr.setTime(3);
            }
        }

        /* 屏幕外的鱼加速飞走 */
        public static void Kuaidianpao()
        {
            // Fish whose position lies in the 1920x1080 area are sped up; the rest are collected
            // first and removed afterwards, because Disapear removes entries from fishMap, which
            // cannot change during the foreach.
            Rect local_rect = new Rect(0, 0, 1920, 1080);
            List<FishBase> tem_list = new List<FishBase>();
            foreach (var val in fishMap.Values)
            {
                if (local_rect.Contains(val.GetFishPos()))
                {
                    val.MoreSpeed();
                }
                else
                {
                    tem_list.Add(val);
                }
            }
            foreach (var val in tem_list)
            {
                val.Disapear();
            }
        }

        /* 返回对象池 */
        private IEnumerator LateGoToPool()
        {
            // Parks the fish at x=3000 and checks once a second until the position holds there.
            Vector3 tem = new Vector3(3000, 0, 0);
            while (tem != transform.localPosition)
            {
                transform.localPosition = tem;
                yield return new WaitForSeconds(1);
            }

            // At x=3000 the fish rect lies outside Screen_rt, so this CalcQuYu removes it from
            // every cell and empties m_curQuYu.
            CalcQuYu();
            // Adds the object to the pool only if GoToPool made the list for its type, then hides
            // it until Create takes it out again.
            if (fishPool.ContainsKey(fishType))
            {
                fishPool[fishType].Add(this);
            }
            gameObject.SetActive(false);
        }

        public void GoToPool()
        {
            if (m_animation != null)
                m_animation.Stop();
            // Fish with id -1 are never pooled, only destroyed.
            if (id == -1)
            {
                Destroy(gameObject);
                return;
            }

            if (!fishPool.ContainsKey(fishType))
            {
                fishPool[fishType] = new List<FishBase>();
            }
            // The tween is cancelled before pooling so its onComplete cannot call Disapear on an
            // object that has been reused.
            if (leanTweenDescr != null)
            {
                LeanTween.cancel(gameObject);
                leanTweenDescr = null;
            }

            // Types 450, 451 and 452 are always destroyed. Other types pool only while their list
            // holds fewer than 30; the count is read before the coroutine adds the object.
            if (fishType != 450 && fishType != 452 && fishType != 451 &&
                fishPool[fishType].Count < maxLayer)
            {
                StartCoroutine(LateGoToPool());

            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Reached when the path tween ends or from Kuaidianpao. It removes the id from fishMap,
        /// fishMapList and all cells, and calls BossLaiXi.Go with the type before pooling.
        /// </summary>
        public void Disapear()
        {
            fishMap.Remove(id);
            RemoveMapList(id);
            BossLaiXi.Go(fishType);
            GoToPool();
        }

        /* 计算当前鱼所在屏幕的象限 */
        private void CalcQuYu()
        {
            // Starts by treating every cell held before as one to leave; cells found again below
            // are kept.
            need_del_tem.Clear();
            need_del_tem.InsertRange(0, m_curQuYu);
            need_add_tem.Clear();
            m_forcalc = transform.localPosition;
            // The rect starts at the fish position and uses the unscaled width and height.
            tem_pos.Set(m_forcalc.x, m_forcalc.y, fishWidth, fishHeight);
            if (Screen_rt.Overlaps(tem_pos))
            {
                // Cell that holds the position itself, added only when its rect contains the
                // point.
                int mid_index = (int)(m_forcalc.y / half_screen_h) * 4 + (int)(m_forcalc.x / quarter_screen_w) + 1;
                if (m_QuYuIndex[mid_index].Contains(m_forcalc))
                {
                    need_add_tem.Add((QuYuScreen)mid_index);
                }

                // Steps left one column at a time from x-480 while it stays above 0, adding each
                // cell the fish rect overlaps and stopping at the first that does not.
                int left = (int)(m_forcalc.x - quarter_screen_w);
                while (left > 0)
                {
                    mid_index = (int)(m_forcalc.y / half_screen_h) * 4 + (int)(left / quarter_screen_w) + 1;
                    if (m_QuYuIndex[mid_index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)mid_index);
                    }
                    else
                    {
                        break;
                    }
                    left -= quarter_screen_w;
                }

                // Steps right the same way. Example: x=1000 and width 500 give right=1480, column
                // 3, cell 8 at (1440, 540) when y is 600; the rect spans 1000 to 1500 and
                // overlaps, so cell 8 is added.
                int right = (int)(m_forcalc.x + quarter_screen_w);
                while (right < 1920)
                {
                    mid_index = (int)(m_forcalc.y / half_screen_h) * 4 + (int)(right / quarter_screen_w) + 1;
                    if (m_QuYuIndex[mid_index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)mid_index);
                    }
                    else
                    {
                        break;
                    }
                    right += quarter_screen_w;
                }

                // Only when y is below 540 does this reach the second row, checking the cell above
                // in the same column.
                int up = (int)(m_forcalc.y + half_screen_h);
                while (up < 1080)
                {
                    mid_index = (int)(up / half_screen_h) * 4 + (int)(m_forcalc.x / quarter_screen_w) + 1;
                    if (m_QuYuIndex[mid_index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)mid_index);
                    }
                    else
                    {
                        break;
                    }
                    up += half_screen_h;
                }

                // Only when y is above 540 does this reach the first row, checking the cell below.
                int down = (int)(m_forcalc.y - half_screen_h);
                while (down > 0)
                {
                    mid_index = (int)(down / half_screen_h) * 4 + (int)(m_forcalc.x / quarter_screen_w) + 1;
                    if (m_QuYuIndex[mid_index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)mid_index);
                    }
                    else
                    {
                        break;
                    }
                    down -= half_screen_h;
                }
            }

            // Removes this id from cells it no longer covers; cells still covered are left alone,
            // and the loop below rewrites them.
            QuYuScreen index;
            for (int i = 0; i < need_del_tem.Count; i++)
            {
                index = need_del_tem[i];
                if (!need_add_tem.Contains(index) && g_fishQuYuMap[(int)index].ContainsKey(id))
                {
                    g_fishQuYuMap[(int)index].Remove(id);
                }
            }
            // Fish with id -1 are never entered into a cell dictionary.
            if (id != -1)
            {
                for (int i = 0; i < need_add_tem.Count; i++)
                {
                    g_fishQuYuMap[(int)need_add_tem[i]][id] = this;
                }
            }
            // The new set becomes the baseline for the next call.
            m_curQuYu.Clear();
            m_curQuYu.InsertRange(0, need_add_tem);
        }

        public GameObject GetFishObj()
        {
            // Caches the "Fish" child when no render object is assigned.
            if (rendererObj == null)
                rendererObj = transform.Find("Fish").gameObject;

            return rendererObj;
        }

        private void Update()
        {
            // During isPlayingPaTa the lock effect is left in whatever state it had.
            if (!Game.GetOne().isPlayingPaTa())
            {
                // The lock effect shows on every fish while the role has a readyDanTouType above
                // 0, or is locked with no target (lockFishId -1).
                if (User.Role != null &&
                    (User.Role.readyDanTouType > 0 || (User.Role.IsLocked && User.Role.lockFishId == -1)))
                {
                    if (!isFxLockShow)
                    {
                        isFxLockShow = true;
                        if (fxLock != null)
                        {
                            fxLock.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (isFxLockShow)
                    {
                        isFxLockShow = false;
                        if (fxLock != null)
                        {
                            fxLock.SetActive(false);
                        }
                    }
                }
            }

            // Cells update each frame only while alive; after Kill the fish keeps its last cells
            // until RemoveMapList or LateGoToPool clears them.
            if (!m_dead)
            {
                CalcQuYu();
            }
            if (freezeState)
            {
                // Recomputed from freezeStart each frame, so it holds the length of the current
                // freeze, not a total of all freezes.
                freezeDelay = ServerTime.GetOne().GetLocalTimeTick() - freezeStart;
            }
            SubClassUpdate();
        }

        /// <summary>
        /// Hook run at the end of each Update, after the cell and freeze bookkeeping.
        /// </summary>
        protected virtual void SubClassUpdate()
        {
        }

        /// <summary>
        /// Hook run first in Dead, before the tween is paused.
        /// </summary>
        protected virtual void BeforeDead()
        {
        }

        /// <summary>
        /// Stops the path tween, drops the fish to layer 0 and z=200 so the dying fish draws at a
        /// fixed depth, and plays the dying clip before the delayed pooling.
        /// </summary>
        public void Dead()
        {
            BeforeDead();
            LeanTween.pause(gameObject);
            layer = 0;
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,200);
            animateDying();
            StartCoroutine(lateDead());
        }

        private IEnumerator lateDead()
        {
            // The 0.5 s wait is longer than the 0.1 s LateFishDead waits after Kill, so that
            // coroutine ends before this one deactivates the object.
            yield return new WaitForSeconds(0.5f);
            // Frozen fish, or any fish while Scene.getPastTime() is below 2, skip the
            // death-animation wait and pool at once.
            if (freezeState || Scene.getPastTime() < 2)
            {
                yield return new WaitForSeconds(0);
            }
            else
            {
                yield return new WaitForSeconds(deadAnimateTime);
            }

            // Repeats the unregistering that Kill already did; Dictionary.Remove on a missing key
            // just returns false.
            BossLaiXi.Go(fishType);
            fishMap.Remove(id);
            RemoveMapList(id);
            GoToPool();
        }
        public void AddDeadDelayTime(float time)
        {
            // Delays add up, so two 0.2 s calls hold the kill back 0.4 s.
            DeadDelay += time;
        }
        public Rect GetFishRect()
        {
            // The rect is built from the depth-scaled width and height.
            return new Rect(transform.localPosition.x, transform.localPosition.y, getFishWidth(), getFishHeight());
        }
        public Vector3 GetFishPos()
        {
            return transform.localPosition;
        }
        public Vector3 GetFishCalcPos()
        {
            // Path index from server time: elapsed ticks minus the remaining start delay and the
            // current freeze, at 0.065 s per point.
            long diff = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
            // The division by 10000000 is integer division on long, so elapsed time is cut to
            // whole seconds first: 1.3 s gives 1, then 1/0.065 = 15.
            int pathdiff = (int)(diff / 10000000 /  0.065f);
            if (pathdiff < pathPos_offset.Count && pathdiff >= 0)
            {
                return pathPos_offset[pathdiff];
            }
            else
            {
                // Out-of-range indexes are logged and a far-off point (-10000, -10000, 0) is
                // returned, which callers get as a normal position.
                YLog.Error("点越界了" + id + " 点下标 " + pathdiff + "  " + pathPos_offset.Count);
                return new Vector3(-10000, -10000, 0);
            }
        }
        public float GetFishCalcRotation()
        {
            // Same index as GetFishCalcPos; returns 0 when there is no list or the index is
            // outside it.
            long diff = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
            int pathdiff = (int)(diff / 10000000 / 0.065f);
            if (rotationList != null && pathdiff < rotationList.Count && pathdiff >= 0)
            {
                return rotationList[pathdiff];
            }
            else
            {
                return 0;
            }
        }
        public Vector3 GetFishFuturePos(User fisher)
        {
            // Leads the target: the bullet flight time from the shooter's cannon pit to the fish
            // becomes extra path steps.
            long diff = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
            int pathdiff = (int)(diff / 10000000/0.065f);
            Pao my = Pao.GetUserPao(fisher.Id);
            Vector3 fishPos = GetFishPos();
            int count = 0;
            // Two passes: the second measures from the point the first predicted, refining the
            // lead. A frozen fish makes no pass and returns its current position.
            int cha = 2;
            if (freezeState)
            {
                cha = 0;
            }
            for (int i = 0; i < cha; i++)
            {
                count = pathdiff;
                float x = fishPos.x - my.PitX;
                float y = fishPos.y - my.PitY;
                float dis = Mathf.Sqrt(x * x + y * y);
                // Example: 650 units at bullet speed 1000 is 0.65 s, so 0.65/0.065 = 10 steps past
                // the current index.
                float allTime = dis / Bullet.GetSpeed();
                count += (int)(allTime / 0.065f);
                // Capped at the last path point so the lead never goes past the end of the path.
                if (count > pathPos_offset.Count - 1)
                {
                    count = pathPos_offset.Count - 1;
                }
                fishPos = pathPos_offset[count];
            }
            return fishPos;
        }
        public int GetFishType()
        {
            return fishType;
        }
        public void Kill()
        {
            // m_dead is set before Dead so Update stops CalcQuYu at once. The maps are cleared
            // here while lateDead later pools the object.
            m_dead = true;
            Dead();
            fishMap.Remove(id);
            RemoveMapList(id);
        }
        public bool GetIsDantouDead()
        {
            return isDanTouDead;
        }
        public long GetDantouDeadGold()
        {
            return dantouDeadGold;
        }
        public void SetFishInfo(int fishId, long sendTime, List<FishPathPoint> pathList, Vector3 offset, float delay)
        {
            // Resets the freeze, death-cause and path state left by an earlier spawn of a pooled
            // object; fishType is set by Create afterwards.
            freezeState = false;
            freezeDelay = 0;
            freezeStart = 0;
            isZhaDanDead = false;
            isDianManDead = false;
            isDanTouDead = false;
            fishPathType = 0;
            fishPathId = 0;
            DeadDelay = 0;
            // New lists each spawn, because Start appends to them and must not keep points from an
            // earlier path.
            pathPos_offset = new List<Vector3>();
            rotationList = new List<float>();
            this.id = fishId;
            pathPoint = pathList;
            this.offset = offset;
            this.sendTime = sendTime;
            this.delay = delay;
        }
        /// <summary>
        /// Inactive fish keyed by fish type; Create takes from the front, and LateGoToPool adds to
        /// the end.
        /// </summary>
        public static Dictionary<int, List<FishBase>> fishPool = new Dictionary<int, List<FishBase>>();					// 新OBJ 以及消失 OBJ 储存在这里
        /// <summary>
        /// Live fish keyed by server id; id -1 fish are never stored.
        /// </summary>
        public static Dictionary<int, FishBase> fishMap = new Dictionary<int, FishBase>();
        /// <summary>
        /// Ids in insertion order, used as the iteration order by GetFishByPos and FreezeAllFishes.
        /// Those index fishMap directly, so every id here must also be in fishMap.
        /// </summary>
        public static List<int> fishMapList = new List<int>();

        /// <summary>
        /// Seventeen dictionaries indexed by a QuYuScreen value cast to int; CalcQuYu writes
        /// indexes 1 to 8, one for each grid cell.
        /// </summary>
        public static Dictionary<int, FishBase>[] g_fishQuYuMap = new Dictionary<int, FishBase>[] {
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
        };

        /// <summary>
        /// Prefab name per type that Create loads; Create rejects types with no entry. Some types
        /// share a prefab, such as Fish_HanBingYanLong with Fish_BingLong.
        /// </summary>
        public static Dictionary<FishType, string> FishTypeMap = new Dictionary<FishType, string>{
            {FishType.Fish_XiaoHuangYu,"Fish_XiaoHuangYu"},
            {FishType.Fish_XiaoZiYu,"Fish_XiaoZiYu"},
            {FishType.Fish_XiaoLvYu,"Fish_XiaoLvYu"},
            {FishType.Fish_XiaoHongYu,"Fish_XiaoHongYu"},
            {FishType.Fish_XiaoChouYu,"Fish_XiaoChouYu"},
            {FishType.Fish_XiaoCaoYu,"Fish_XiaoCaoYu"},
            {FishType.Fish_JinYu,"Fish_JinYu"},
            {FishType.Fish_HeTun,"Fish_HeTun"},
            {FishType.Fish_DengLongYu,"Fish_DengLongYu"},
            {FishType.Fish_HaiGui,"Fish_HaiGui"},
            {FishType.Fish_HaiTun,"Fish_HaiTun"},
            {FishType.Fish_JianYu,"Fish_JianYu"},
            {FishType.Fish_BianFuYu,"Fish_BianFuYu"},
            {FishType.Fish_BeiKe,"Fish_BeiKe"},
            {FishType.Fish_DianMan,"Fish_DianMan"},
            {FishType.Fish_XiaoHuangYu_Teshu,"Fish_XiaoHuangYu_Teshu"},
            {FishType.Fish_XiaoZiYu_Teshu,"Fish_XiaoZiYu_Teshu"},
            {FishType.Fish_XiaoLvYu_Teshu,"Fish_XiaoLvYu_Teshu"},
            {FishType.Fish_XiaoHongYu_Teshu,"Fish_XiaoHongYu_Teshu"},
            {FishType.Fish_ShaYuHuang,"Fish_ShaYuHuang"},
            {FishType.Fish_ShaYu,"Fish_ShaYu"},
            {FishType.Fish_MeiRenYu,"Fish_MeiRenYu"},
            {FishType.Fish_HaiMa,"Fish_HaiMa"},
            {FishType.Fish_JinGui,"Fish_JinGui"},
            {FishType.Fish_BaoXiang,"Fish_BaoXiang"},
            {FishType.Fish_ShuiMuJin,"Fish_ShuiMuJin"},
            {FishType.Fish_Hou,"Fish_Hou"},
            {FishType.Fish_WuZei,"Fish_WuZei"},
            {FishType.Fish_PangXie,"Fish_PangXie"},
            {FishType.Fish_ShiRenYu,"Fish_ShiRenYu"},
            {FishType.Fish_JixieBoss,"Fish_JixieBoss"},
            {FishType.Fish_BingLong,"Fish_BingLong"},
            {FishType.Fish_AnYeZhuZai,"Fish_AnYeZhuZai"},
            {FishType.Fish_HanBingYanLong,"Fish_BingLong"},
            {FishType.Fish_HuDieYu,"Fish_HuDieYu"},
            {FishType.Fish_ChuiTouSha,"Fish_ChuiTouSha"},
            {FishType.Fish_BianFuYuJin, "Fish_BianFuYuJin"},
            {FishType.Fish_xiaojixie, "Fish_xiaojixie"},
            {FishType.Fish_jinxiaojixie, "Fish_xiaojixie"},
            {FishType.Fish_ChuiTouShaJin, "Fish_ChuiTouShaJin"},
            {FishType.Fish_ZhangYu, "Fish_zhangyu"},
            {FishType.Fish_BianFuYuJin_Zhao, "Fish_BianFuYuJin_Zhao"},
            {FishType.Fish_HaiMa_Zhao, "Fish_HaiMa_Zhao"},
            {FishType.Fish_ShuiMuJin_Zhao, "Fish_ShuiMuJin_Zhao"},
            {FishType.Fish_ChuiTouShaJin_Zhao, "Fish_ChuiTouShaJin_Zhao"},
            {FishType.Fish_ShaYuHuang_Zhao, "Fish_ShaYuHuang_Zhao"},
            {FishType.Fish_MeiRenYu_Zhao, "Fish_MeiRenYu_Zhao"},
            {FishType.Fish_JinChan, "Fish_jinchan"},
            {FishType.Fish_CaiShen, "Fish_caishen"},
            {FishType.Fish_JuBaoPen, "Fish_jubaopen"},
            {FishType.Fish_QianTing, "Fish_qianting"},

            {FishType.Fish_JinChan_Zhao, "Fish_jinchan_Zhao"},
            {FishType.Fish_HeTunJin, "Fish_HeTunJin"},
            {FishType.Fish_HeTunJin_Zhao, "Fish_HeTunJin_Zhao"},
            {FishType.Fish_ZiJinHuLu, "Fish_ZiJinHuLu"},
            {FishType.Fish_ZiJinHuLu_Zhao, "Fish_ZiJinHuLu_Zhao"},
            {FishType.Fish_DengLongYuJin, "Fish_DengLongYuJin"},
            {FishType.Fish_DengLongYuJin_Zhao, "Fish_DengLongYuJin_Zhao"},
            {FishType.Fish_JianYuJin, "Fish_JianYuJin"},
            {FishType.Fish_JianYuJin_Zhao, "Fish_JianYuJin_Zhao"},
            {FishType.Fish_ShenXianYu, "Fish_ShenXianYu"},
            {FishType.Fish_ShenXianYu_Zhao, "Fish_ShenXianYu_Zhao"},

            {FishType.Fish_JiangQuan1, "Fish_JiangQuan1"},
            {FishType.Fish_JiangQuan2, "Fish_JiangQuan2"},
            {FishType.Fish_RenYuWangHouBoss, "Fish_RenYuWangHou"}

        };
        //鱼的中文名称
        public static Dictionary<FishType, string> FishNameMap = new Dictionary<FishType, string>{
             {FishType.Fish_XiaoHuangYu,"小黄鱼"},
            {FishType.Fish_XiaoZiYu,"小紫鱼"},
            {FishType.Fish_XiaoLvYu,"小绿鱼"},
            {FishType.Fish_XiaoHongYu,"小红鱼"},
            {FishType.Fish_XiaoChouYu,"亲嘴鱼"},
            {FishType.Fish_XiaoCaoYu,"小草鱼"},
            {FishType.Fish_JinYu,"长嘴鱼"},
            {FishType.Fish_HeTun,"河豚"},
            {FishType.Fish_DengLongYu,"灯笼鱼"},
            {FishType.Fish_HaiGui,"海龟"},
            {FishType.Fish_HaiTun,"海豚"},
            {FishType.Fish_JianYu,"剑鱼"},
            {FishType.Fish_BianFuYu,"蝙蝠鱼"},
            {FishType.Fish_BeiKe,"贝壳"},
            {FishType.Fish_BaoXiang,"宝箱"},
            {FishType.Fish_DianMan,"电鳗"},
            {FishType.Fish_XiaoHuangYu_Teshu,"小黄鱼"},
            {FishType.Fish_XiaoZiYu_Teshu,"小紫鱼"},
            {FishType.Fish_XiaoLvYu_Teshu,"小绿鱼"},
            {FishType.Fish_XiaoHongYu_Teshu,"小红鱼"},
            {FishType.Fish_JinGui,"金龟"},
            {FishType.Fish_ShaYuHuang,"奖金鲨鱼"},
            {FishType.Fish_ShaYu,"鲨鱼"},
            {FishType.Fish_MeiRenYu,"奖金美人鱼"},
            {FishType.Fish_HaiMa,"海马"},
            {FishType.Fish_ShuiMuJin,"奖金水母"},
            {FishType.Fish_Hou,"钢盔鱼"},
            {FishType.Fish_WuZei,"乌贼"},
            {FishType.Fish_PangXie,"螃蟹"},
            {FishType.Fish_ShiRenYu,"赤焰龙"},
            {FishType.Fish_BingLong,"寒冰龙"},
            {FishType.Fish_AnYeZhuZai,"暗夜魔龙"},
            {FishType.Fish_HanBingYanLong,"寒冰焰龙"},
            {FishType.Fish_ZhangYu,"章鱼"},
            {FishType.Fish_HuDieYu,"蝴蝶鱼"},
            {FishType.Fish_ChuiTouSha,"锤头鲨"},
            {FishType.Fish_JixieBoss,"深渊机甲兽"},
            {FishType.Fish_xiaojixie, "机甲兽"},
            {FishType.Fish_jinxiaojixie, "奖金机甲兽"},
            {FishType.Fish_BianFuYuJin, "奖金蝙蝠鱼"},
            {FishType.Fish_JinChan, "金蟾"},
            {FishType.Fish_ChuiTouShaJin, "奖金锤头鲨"},
            {FishType.Fish_BianFuYuJin_Zhao, "奖金蝙蝠鱼"},
            {FishType.Fish_ShuiMuJin_Zhao, "奖金水母"},
            {FishType.Fish_ChuiTouShaJin_Zhao, "奖金锤头鲨"},
            {FishType.Fish_ShaYuHuang_Zhao, "奖金鲨鱼"},
            {FishType.Fish_MeiRenYu_Zhao, "奖金美人鱼"},
            {FishType.Fish_QianTing, "潜艇"},
            {FishType.Fish_CaiShen, "财神"},
            {FishType.Fish_JuBaoPen, "聚宝盆"},

            {FishType.Fish_JinChan_Zhao, "金蟾"},
            {FishType.Fish_HaiMa_Zhao, "海马"},
            {FishType.Fish_HeTunJin, "奖金河豚"},
            {FishType.Fish_HeTunJin_Zhao, "奖金河豚"},
            {FishType.Fish_ZiJinHuLu, "紫金葫芦"},
            {FishType.Fish_ZiJinHuLu_Zhao, "紫金葫芦"},
            {FishType.Fish_DengLongYuJin, "奖金灯笼鱼"},
            {FishType.Fish_DengLongYuJin_Zhao, "奖金灯笼鱼"},
            {FishType.Fish_JianYuJin, "奖金剑鱼"},
            {FishType.Fish_JianYuJin_Zhao, "奖金剑鱼"},
            {FishType.Fish_ShenXianYu, "神仙鱼"},
            {FishType.Fish_ShenXianYu_Zhao, "神仙鱼"},

            {FishType.Fish_JiangQuan1, "奖券1"},
            {FishType.Fish_JiangQuan2, "奖券2"},
            {FishType.Fish_JiangQuan3, "奖券3"},
            {FishType.Fish_JiangQuan4, "奖券4"},
            {FishType.Fish_RenYuWangHouBoss, "人鱼王后"}
        };
        //鱼的图片名称
        public static Dictionary<FishType, string> FishImg = new Dictionary<FishType, string>{
            {FishType.Fish_XiaoHuangYu,"xiaohuangyu"},
            {FishType.Fish_XiaoZiYu,"xiaoziyu"},
            {FishType.Fish_XiaoLvYu,"xiaolvyu"},
            {FishType.Fish_XiaoHongYu,"xiaohongyu2"},
            {FishType.Fish_XiaoChouYu,"xiaochouyu"},
            {FishType.Fish_XiaoCaoYu,"xiaocaoyu"},
            {FishType.Fish_JinYu,"jinyu"},
            {FishType.Fish_HeTun,"hetun"},
            {FishType.Fish_DengLongYu,"denglongyu"},
            {FishType.Fish_HaiGui,"renzhegui"},
            {FishType.Fish_HaiTun,"haitun"},
            {FishType.Fish_JianYu,"qiangyu"},
            {FishType.Fish_BianFuYu,"bianfuyu"},
            {FishType.Fish_BeiKe,"zhenzhu"},
            {FishType.Fish_DianMan,"dianman"},
            {FishType.Fish_XiaoHuangYu_Teshu,"xiaohuangyu"},
            {FishType.Fish_XiaoZiYu_Teshu,"xiaoziyu"},
            {FishType.Fish_XiaoLvYu_Teshu,"xiaolvyu"},
            {FishType.Fish_XiaoHongYu_Teshu,"xiaohongyu2"},
            {FishType.Fish_ShaYuHuang,"jinshayu"},
            {FishType.Fish_ShaYu,"shayu"},
            {FishType.Fish_MeiRenYu,"meirenyv"},
            {FishType.Fish_HaiMa,"haima"},
            {FishType.Fish_JinGui,"jingui"},
            {FishType.Fish_ShuiMuJin,"jinshuimu"},
            {FishType.Fish_Hou,"jingyv"},
            {FishType.Fish_ShenXianYu,"shenxianyu"},
            {FishType.Fish_WuZei,"wuzei"},
            {FishType.Fish_PangXie,"pangxie"},
            {FishType.Fish_ShiRenYu,"huolong"},
            {FishType.Fish_BingLong,"binglong"},
            {FishType.Fish_HanBingYanLong,"binglong"},
            {FishType.Fish_ZhangYu,"zhangyu"},
            {FishType.Fish_HuDieYu,"hdy"},
            {FishType.Fish_ChuiTouSha,"chuitousha"},
            {FishType.Fish_JixieBoss,"jijiashou"},
            {FishType.Fish_xiaojixie, "xiaojixieyu"},
            {FishType.Fish_jinxiaojixie, "jinxiaojixieyu"},
            {FishType.Fish_BianFuYuJin, "jinbianfuyu"},
            {FishType.Fish_ChuiTouShaJin, "jinchuitousha"},
            {FishType.Fish_BianFuYuJin_Zhao, "jinbianfuyu"},
            {FishType.Fish_ShuiMuJin_Zhao, "jinshuimu"},
            {FishType.Fish_ChuiTouShaJin_Zhao, "jinchuitousha"},
            {FishType.Fish_ShaYuHuang_Zhao, "jinshayu"},
            {FishType.Fish_MeiRenYu_Zhao, "meirenyv"},
            {FishType.Fish_QianTing, "qianting"},
            {FishType.Fish_CaiShen, "caishen"},
            {FishType.Fish_JuBaoPen, "jubaopen"},
            {FishType.Fish_JinChan, "hama"},
            {FishType.Fish_JinChan_Zhao, "hama"},
            {FishType.Fish_BaoXiang,"baoxiang"},

            {FishType.Fish_JiangQuan1, "jiangquan1"},
            {FishType.Fish_JiangQuan2, "jiangquan2"},
            {FishType.Fish_JiangQuan3, "jiangquan3"},
            {FishType.Fish_JiangQuan4, "jiangquan4"},

            {FishType.Fish_AnYeZhuZai,"anyemolong"},
            {FishType.Fish_RenYuWangHouBoss,"renyuwanghou"},
        };

        /// <summary>
        /// Values taken at the moment of death, so late_late_late does not read fields from an
        /// object that may already be pooled and reused.
        /// </summary>
        private struct FishDeadData
        {
            public CatchFish fishInfo;
            public uint userId;
            public long scoreNum;
            public Pao pao;
            public long mainFishTotalGold;
            public Dictionary<int, int> dropsItemNum;
            public Vector3 deadPos;

            public bool isZhaDanDead;
            public bool isDianManDead;
            public bool isDanTouDead;
            public int DanTouDeadMulti;
        }
        /// <summary>
        /// One pending snapshot per fish id; a second death with the same id before the first is
        /// consumed is logged and dropped.
        /// </summary>
        private static Dictionary<int, FishDeadData> fishDeadDataMap = new Dictionary<int, FishDeadData>();
        /// <summary>
        /// Set through SetMainFishTotalGold; when not 0 it replaces scoreNum in the type-300
        /// BaoFuLa display.
        /// </summary>
        private long mainFishTotalGold;


        public static void ClearFishMapList()
        {
            // Clears the id list and all cell dictionaries but leaves fishMap and fishPool
            // untouched.
            fishMapList.Clear();

            for (int i = 0; i < g_fishQuYuMap.Length; i++)
            {
                g_fishQuYuMap[i].Clear();
            }
        }

        public static void AddFishMapList(int id)
        {
            // No duplicate check here; Create adds only ids not yet in fishMap.
            fishMapList.Add(id);
        }

        //是否存在此鱼ID
        public static bool ExistIDFishMapList(int id)
        {
            // Linear scan of fishMapList; it does not look at fishMap.
            bool ret = false;

            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        public static void RemoveMapList(int id)
        {
            // Removes only the first match, then removes the id from every cell dictionary.
            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    fishMapList.RemoveAt(i);
                    break;
                }
            }

            for (int i = 0; i < g_fishQuYuMap.Length; i++)
            {
                if (g_fishQuYuMap[i].ContainsKey(id))
                {
                    g_fishQuYuMap[i].Remove(id);
                }
            }
        }

        /* 清空鱼 */
        public static void ClearAll()
        {
            // Only fish in fishMap are destroyed; pooled objects are just dropped from fishPool. A
            // failed Destroy is logged and the loop goes on.
            foreach (var val in fishMap.Values)
            {
                try
                {
                    Destroy(val.gameObject);
                }
                catch (Exception e)
                {
                    YLog.Error("  e " + e.Message);
                }
            }
            fishPool.Clear();
            fishMap.Clear();
            ClearFishMapList();
        }

        /* 检测当前鱼列表中是否含有此鱼 */
        public static bool ContainsFishType(FishType type)
        {
            // Linear scan over live fish; pooled objects are not checked.
            foreach (var val in fishMap.Values)
            {
                if (val.fishType == (int)type)
                {
                    return true;
                }
            }
            return false;
        }

        public static void Create(int fishId, int fishType, long sendTime, List<FishPathPoint> pathList, Vector3 offset,
                                  float delay, int fishItem, int fishPathType, int fishPathId, string root= "UI Root/Resolution")
        {
            // Types without a prefab name in FishTypeMap are logged and no fish is made.
            if (!FishTypeMap.ContainsKey((FishType)fishType))
            {
                YLog.Error("============BUG  fishType 不存在 " + fishType);
                return;
            }
            // Type 405 ignores the given offset and always uses (20, 50) on x and y.
            if (fishType == 405)
            {
                offset.y = 50;
                offset.x = 20;
            }
            FishBase obj = null;

            bool is_new = false;
            // Only real fish (id not -1) are taken from the pool; id -1 fish are always made fresh
            // and are destroyed by GoToPool.
            if (fishId != -1 && fishPool.ContainsKey(fishType) && fishPool[fishType].Count > 0)
            {
                obj = fishPool[fishType][0];
                fishPool[fishType].RemoveAt(0);
                obj.gameObject.SetActive(true);
            }
            else
            {
                try
                {
                    // Loads the prefab by its FishTypeMap name and puts it under the UnderWater
                    // object found below root; if that parent is missing, nothing is made.
                    GameObject local_go = ResManager.getOne().Load(ResKey.Buyu_Fish_Pic_With_Id, FishTypeMap[(FishType)fishType]) as GameObject;
                    GameObject fish_parent = Lib.GOManager.getOne().Get(root + "/3DGameObject/Water/UnderWater");
                    if (fish_parent == null)
                    {
                        return;
                    }
                    GameObject obj_ = Instantiate(local_go, fish_parent.transform);
                    obj_.transform.localScale = Vector3.one;
                    obj = obj_.GetComponent<FishBase>();
                    is_new = true;
                }
                catch (Exception e)
                {
                    YLog.Error("  (FishType)fishType  " + (FishType)fishType);
                    YLog.Error("  (FishType)e.Message  " + e.Message);
                }
            }
            // SetFishInfo must run before fishType and the path fields are used by Start; pathList
            // must have at least one point for the position set below.
            obj.SetFishInfo(fishId, sendTime, pathList, offset, delay);
            obj.fishPathId = fishPathId;
            obj.fishPathType = fishPathType;
            obj.fishItem = fishItem;
            obj.transform.localPosition = pathList[0].pos;
            obj.fishType = fishType;

            // Reused objects need Start called by hand, since Unity runs Start only once per
            // component; then the normal clip and the shadow frame sequence restart.
            if (!is_new)
            {
                obj.Start();
                obj.m_dead = false;
                if (obj.m_animation != null)
                {
                    string animateName = "normal";
                    AnimationClip ac = obj.m_animation.GetClip(animateName);

                    if (ac != null)
                    {
                        obj.m_animation.CrossFade(animateName);
                        if (obj.spriteShadow != null)
                        {
                            obj.spriteShadow.SetActive(true);

                            PlaySequenceFrameOld pl = obj.spriteShadow.GetComponent<PlaySequenceFrameOld>();
                            if (pl != null)
                            {
                                pl.Reset();
                                pl.Continue();
                            }
                        }
                    }
                }
            }

            // Ids -1 and ids already live are not entered, so a repeated Create for the same id
            // leaves the first object mapped.
            if (fishId != -1 && !fishMap.ContainsKey(fishId))
            {
                fishMap[fishId] = obj;
                AddFishMapList(fishId);
            }


            // For the types listed here the model is hidden and ShenDeng.Show is called with the
            // fish object.
            if (fishType == 600
                || fishType == 601
                || fishType == 602
                || fishType == 603
                || fishType == 604
                || fishType == 605
                || fishType == 606
                || fishType == 609
                || fishType == 610
                || fishType == 611
                || fishType == 612
                || fishType == 615)
            {
                //特殊道具
                obj.GetFishObj().SetActive(false);
                ShenDeng.Show(obj.gameObject);
            }
        }

        public static FishBase GetOne(int id)
        {
            // Returns null for id -1 or unknown ids, including fish already removed by Kill or
            // Disapear.
            if (id != -1 && fishMap.ContainsKey(id))
            {
                return fishMap[id];
            }
            return null;
        }

        public static FishBase GetFishByPos(Vector3 pos)
        {
            // First pass: the first fish in fishMapList order whose rotated, depth-scaled rect
            // hits the point in CalcUtil.ComputeCollision, with 20 passed as the last argument.
            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]];
                FishBase tmpFish = fish;
                if (CalcUtil.ComputeCollision(tmpFish.GetFishPos().x,
                                              tmpFish.GetFishPos().y,
                                              tmpFish.getFishWidth(),
                                              tmpFish.getFishHeight(),
                                              tmpFish.getFishRotation(), pos.x, pos.y, 20))
                {
                    return tmpFish;
                }
            }

            //碰撞别找最近的鱼
            float minDis = 200 * 200;
            // Fallback: the fish centre nearest the point within 200 units, compared as squared
            // distance against 40000; null when none is that close.
            FishBase distanceFish = null;
            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]];
                FishBase tmpFish = fish;
                float x = tmpFish.GetFishPos().x - pos.x;
                float y = tmpFish.GetFishPos().y - pos.y;
                float calcDis = x * x + y * y;
                if (calcDis < minDis)
                {
                    minDis = calcDis;
                    distanceFish = tmpFish;
                }
            }

            if (distanceFish != null)
            {
                return distanceFish;
            }
            return null;
        }

        /* 解冻自身 */
        public void UnfreezeSelf()
        {
            // freezeState is cleared before animate because animate does nothing while frozen. The
            // this check skips resuming the tween on a destroyed object.
            freezeState = false;
            animate("normal");

            if (spriteShadow != null && spriteShadow.GetComponent<PlaySequenceFrameOld>() != null)
            {
                spriteShadow.GetComponent<PlaySequenceFrameOld>().Continue();
            }
            if (this)
            {
                LeanTween.resume(gameObject);
            }
        }

        /* 冰冻自身 */
		public virtual void FreezeSelf()
        {
            // Pauses the tween, shadow sequence and clip, then records freezeStart in local ticks,
            // which Update uses to grow freezeDelay.
            if (this)
            {
                LeanTween.pause(gameObject);
            }
            if (spriteShadow != null && spriteShadow.GetComponent<PlaySequenceFrameOld>() != null)
            {
                try
                {
                    spriteShadow.GetComponent<PlaySequenceFrameOld>().Pause();
                }
                catch (Exception e)
                {
                    YLog.Error("e  " + e.Message);
                    YLog.Error("e  " + id);
                }
            }

            if (m_animation != null)
            {
                m_animation.Stop();
            }
            freezeState = true;
            freezeStart = ServerTime.GetOne().GetLocalTimeTick();
        }

        /* 冻结所有鱼 */
        public static void FreezeAllFishes(bool isFreeze)
        {
            // Applies to every id in fishMapList and logs the ids it touched.
            string str = String.Empty;
            if (isFreeze)
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]];
                    str += fish.id + "; ";
                    fish.FreezeSelf();
                }
                Lib.DebugLog.Info("冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼 " + str);
            }
            else
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]];
                    fish.UnfreezeSelf();
                    str += fish.id + "; ";
                }
                Lib.DebugLog.Info("解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼 " + str);
            }
        }

        public void FishDead(CatchFish fishInfo, uint userId)
        {
            // Counts the kill toward the beginner task only when the local role made it.
            if (userId == UserInfo.Role.Id)
            {
                Window_BeginnersXuanShang.UpdateTask(Window_BeginnersXuanShang.taskType.killFish, (FishType)fishInfo.fishType);
            }

            // The death sequence runs only for an active object, while the boss countdown below
            // resets for types 404, 405 and 406 in any case.
            if (gameObject.activeSelf)
            {
                StartCoroutine(LateFishDead(fishInfo, userId));
            }
            if (fishInfo.fishType == 405 ||
                fishInfo.fishType == 404 ||
                fishInfo.fishType == 406)
            {
                BossCountDownPanel.GetOne().SetEndTime(0);
            }
        }

        private IEnumerator LateFishDead(CatchFish fishInfo, uint userId)
        {
            int panelItemId = 0;
            long scoreNum = 0;
            Dictionary<int, int> dropsItemNum = new Dictionary<int, int>();
            scoreNum = fishInfo.catchGold;
            bool isShake = false;
            bool bigFish = false;//除了钻头死，别的都大于0.3秒，传递false否则true
            bool isZhuanPan = false;//鱼黑屏时间。转盘
            int deadFxType = 0;

            // Adds up drop counts per item id and skips id 0. If more than one of 99 to 102 drops,
            // the last one read becomes the panel item.
            foreach (CatchFishDrop drop in fishInfo.drops)
            {
                if (drop.dropId == 0)
                {
                    continue;
                }
                if (dropsItemNum.ContainsKey(drop.dropId))
                {
                    dropsItemNum[drop.dropId] += drop.dropCount;
                }
                else
                {
                    dropsItemNum[drop.dropId] = drop.dropCount;
                }
                if (drop.dropId == 99 || drop.dropId == 100 || drop.dropId == 101 || drop.dropId == 102)
                {
                    panelItemId = drop.dropId;
                }
            }
            Pao pao = Pao.GetUserPao(userId);

            // The type checks run in order and later matches overwrite earlier ones; 405 matches
            // both this block and the next, so it ends with deadFxType 1.
            if (fishType == 405)
            {
                isShake = true;
                deadFxType = 4;
                // The score panel is skipped when a guillotine kill carries a multiplier above 1;
                // the multiplier effect in late_late_late shows instead.
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);//鱼黑屏时间。转盘
                bigFish = true;
            }

            if (fishType == 401 || fishType == 402 || fishType == 403 || fishType == 404 || fishType == 405 ||
                fishType == 205 || fishType == 605 || fishType == 213 || fishType == 214 ||
                fishInfo.fishType == 406)
            {
                isShake = true;
                deadFxType = 1;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);//鱼黑屏时间。转盘
                bigFish = true;
            }

            if (fishType == 451 || fishType == 452 || fishType == 209 || fishType == 609 ||
                fishType == 207 || fishType == 208 || fishType == 210 || fishType == 610 ||
                fishType == 202 || fishType == 602 || fishType == 206 || fishType == 606 ||
                fishType == 201 || fishType == 601 || fishType == 204 || fishType == 604)
            {
                isShake = true;
                deadFxType = 2;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);//鱼黑屏时间。转盘
                bigFish = true;
            }

            // These types shake and show effect 3 but are marked not big, so ZhuanPan passes 0 for
            // the size.
            if (fishType == 211 || fishType == 611 || fishType == 212 || fishType == 612 ||
                fishType == 200 || fishType == 600 || fishType == 215 || fishType == 615 ||
                fishType == 203 || fishType == 603 || fishType == 501 || fishType == 502)
            {
                isShake = true;
                deadFxType = 3;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);//鱼黑屏时间。转盘
                bigFish = false;
            }

            // Guillotine kills show the gold given in SetDanTouDead instead of the catchGold from
            // the server.
            if (isDanTouDead)
            {
                scoreNum = dantouDeadGold;
            }
            yield return new WaitForSeconds(DeadDelay);
            // Kill starts lateDead, which deactivates the object after at least 0.5 s; the rest of
            // this coroutine waits only 0.1 s more, so it finishes first.
            Kill();
            if (deadFxType > 0)
            {
                BossDead.Show(this.transform.localPosition, deadFxType, (userId == UserInfo.Role.Id));
            }
            ZhenPing(isShake, userId);
            yield return new WaitForSeconds(0.1f);
            // Bomb kills and types 501 and 502 show no score or item panel.
            if (!isZhaDanDead && fishType != 501 && fishType != 502)
            {
                ZhuanPan(userId, scoreNum, pao, isZhuanPan, bigFish, panelItemId, isDanTouDead);
            }

            FishSound(userId);

            // Snapshot of everything late_late_late needs, taken before the object can be pooled
            // and reused.
            FishDeadData needData = new FishDeadData();
            needData.userId = userId;
            needData.fishInfo = fishInfo;
            needData.mainFishTotalGold = mainFishTotalGold;
            needData.pao = pao;
            needData.scoreNum = scoreNum;
            needData.dropsItemNum = dropsItemNum;
            needData.deadPos = GetFishPos();

            needData.isZhaDanDead = isZhaDanDead;
            needData.isDianManDead = isDianManDead;
            needData.isDanTouDead = isDanTouDead;
            needData.DanTouDeadMulti = dantouMulti;
            if (!fishDeadDataMap.ContainsKey(id))
            {
                fishDeadDataMap.Add(id, needData);
            }
            else
            {
                YLog.Error(" fishDeadDataMap.ContainsKey id重复 " + id);
            }
            // Runs on the global MonoBehaviour so the delayed effects survive this object being
            // deactivated.
            Lib.GOManager.GetGlobalMono().StartCoroutine(late_late_late(id, deadAnimateTime));
        }
        private static IEnumerator late_late_late(int fishId, float delayTime = 0)
        {
            // Outside the buyu game the coroutine stops at once, without playing effects or
            // reading the snapshot.
            if (!Main.IsBuyuGaming())
            {
                yield break;
            }
            yield return new WaitForSeconds(delayTime);
            // Reads and removes the snapshot, so each death's effects play once.
            FishDeadData data = fishDeadDataMap[fishId];
            fishDeadDataMap.Remove(fishId);

            if (!data.isZhaDanDead)
            {
                BaoFuLa_YiWangDaJin(data.fishInfo, data.userId, data.scoreNum, data.pao, data.mainFishTotalGold);
            }

            if (data.isDanTouDead && data.DanTouDeadMulti > 1)
            {
                DaoDanFanBei.Show(data.DanTouDeadMulti, data.scoreNum, Pao.GetUserPao(data.userId).GetPaoNearUpPos());
            }

            // Bomb and eel kills are passed as one flag, and both take the single-burst coin path
            // in JinBi_Zi.
            JinBi_Zi(data.fishInfo.fishType, data.userId, data.scoreNum, data.pao, data.deadPos, data.isZhaDanDead || data.isDianManDead);
            FishDropItems(data.userId, data.dropsItemNum, data.pao, data.deadPos, data.fishInfo);
        }

        /* 鱼死后掉落物品 */
        private static void FishDropItems(uint userId, Dictionary<int, int> dropsItemNum, Pao pao, Vector3 pos, CatchFish fishInfo)
        {
            // Positions are in the 1920x1080 design space, and subtracting (960, 540) moves them
            // to centre-origin coordinates. Drops for the local role get a zero target; drops for
            // others fly to that player's cannon.
            foreach (int item in dropsItemNum.Keys)
            {
                if (dropsItemNum[item] == 0)
                {
                    continue;
                }
                // Item 2 plays a gold animation and pearl drops; for the local role the pearl
                // panel opens 4 s later.
                if (item == 2)
                {
                    GoldAnimation.GetOne(pos, dropsItemNum[item], true);
                    if (userId == User.Role.Id)
                    {
                        ItemDrops.PearlDrops(pos, new Vector3());
                        
                        Lib.GlobalTaskQueue.AddTask(delegate {
                            ZhenZhuPanel.Show();
                        }, 4f);
                    }
                    else
                    {
                        ItemDrops.PearlDrops(pos, pao.GetCoinPositon() - new Vector3(960, 540));
                    }
                }
                else if (item == 3)//钻石
                {
                    // Diamonds from type 450 kills are not animated.
                    if (fishInfo.fishType != 450)
                    {
                        ZuanShiDrops(pos, userId, pao, dropsItemNum[item]);
                    }
                }
                else if (item == 96)//锁定
                {
                    if (userId == User.Role.Id)
                    {
                        ItemDrops.SuoDingDrops(pos, new Vector3());
                    }
                    else
                    {
                        ItemDrops.SuoDingDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (item == 97)//冰冻
                {
                    if (userId == User.Role.Id)
                    {
                        ItemDrops.BingDongDrops(pos, new Vector3());
                    }
                    else
                    {
                        ItemDrops.BingDongDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (item == 98)//召唤
                {
                    if (userId == User.Role.Id)
                    {
                        ItemDrops.ZhaoHuanDrops(pos, new Vector3());
                    }
                    else
                    {
                        ItemDrops.ZhaoHuanDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (item == 95)//炸弹
                {
                    if (userId == User.Role.Id)
                    {
                        ItemDrops.ZhaDanDrops(pos, new Vector3());
                    }
                    else
                    {
                        ItemDrops.ZhaDanDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }

                //99 = 断头台
                //100 = 电鳗闪电
                //101 = 地震虫洞
                //102 = 超新星爆炸
                else if (item == 99
                    || item == 100
                    || item == 101
                    || item == 102)
                {
                    DaoDanDrops(item, pos, userId, pao, dropsItemNum[item]);
                }
                else if (item == 20)//奖券
                {
                    // Adds the ticket count to the local role and animates the tickets; the ticket
                    // panel opens 4 s later only for the local role's kills.
                    UserInfo.Role.jiangQuan += dropsItemNum[item];

                    jiangQuanDrops(item, pos, userId, pao, dropsItemNum[item]);
                    if (userId == UserInfo.Role.Id)
                    {
                        Lib.GlobalTaskQueue.AddTask(delegate { ZhenZhuPanel.Show(); }, 4f);
                    }
                }
                else if (userId == User.Role.Id)
                {
                    ItemDrops.ThingDrops(item, pos - new Vector3(960, 540), Vector3.zero, ItemDrops.UpdateAll, dropsItemNum[item]);
                }
                else
                {
                    ItemDrops.ThingDrops(item, pos - new Vector3(960, 540), pao.GetCoinPositon() - new Vector3(960, 540), null, dropsItemNum[item]);
                }
            }
        }

        /* 钻石掉落动画 */
        private static void ZuanShiDrops(Vector3 pos, uint userId, Pao pao, int num)
        {
            // One diamond icon per unit, each scattered by a random whole offset from -200 to 199
            // on x and y around the death point.
            if (!Main.IsBuyuGaming())
            {
                return;
            }
            for (int n = 0; n < num; n++)
            {
                int random_x = UnityEngine.Random.Range(-200, 200);
                int random_y = UnityEngine.Random.Range(-200, 200);
                Vector3 vect = pos + new Vector3(random_x, random_y) - new Vector3(960, 540);
                vect = new Vector3(vect.x, vect.y, 0);
                if (userId == User.Role.Id)
                {
                    ItemDrops.ShellDropsVector(vect, 2f, new Vector3());
                }
                else
                {
                    ItemDrops.ShellDropsVector(vect, 2f, pao.GetCoinPositon() - new Vector3(960, 540));
                }
            }
        }

        /* 炸弹道具 */
        public static void DaoDanDrops(int itemId, Vector3 pos, uint userId, Pao pao, int num)
        {
            // Same scatter as ZuanShiDrops, one icon per unit; every icon calls
            // ItemDrops.UpdateAll when it lands.
            if (!Main.IsBuyuGaming())
            {
                return;
            }
            for (int n = 0; n < num; n++)
            {
                int random_x = UnityEngine.Random.Range(-200, 200);
                int random_y = UnityEngine.Random.Range(-200, 200);
                Vector3 vect = pos + new Vector3(random_x, random_y) - new Vector3(960, 540);
                vect = new Vector3(vect.x, vect.y, 0);
                if (userId == User.Role.Id)
                {
                    ItemDrops.ThingDrops(itemId, vect, new Vector3(), delegate
                    {
                        ItemDrops.UpdateAll();
                    }, 0);
                }
                else
                {
                    ItemDrops.ThingDrops(itemId, vect, pao.GetCoinPositon() - new Vector3(960, 540), delegate
                    {
                        ItemDrops.UpdateAll();
                    }, 0);
                }
            }
        }

        public static void jiangQuanDrops(int itemId, Vector3 pos, uint userId, Pao pao, int num)
        {
            if (!Main.IsBuyuGaming())
            {
                return;
            }

            // The icon count does not track the amount: 5 icons for fewer than 500 tickets, 10
            // from 500 up.
            int _jinbinum = 0;
            if (num <= 10)
            {
                _jinbinum = 5;
            }
            else if (num > 10 && num < 500)
            {
                _jinbinum = 5;
            }
            else
            {
                _jinbinum = 10;
            }


            for (int n = 0; n < _jinbinum; n++)
            {
                // Random.Range with ints excludes the upper bound, so offsets run from -120 to
                // 119.
                int random_x = UnityEngine.Random.Range(-120, 120);
                int random_y = UnityEngine.Random.Range(-120, 120);
                Vector3 vect = pos + new Vector3(random_x, random_y) - new Vector3(960, 540);
                vect = new Vector3(vect.x, vect.y, 0);
                if (userId == User.Role.Id)
                {
                    ItemDrops.JiangQuanDropsVector(vect, 1, new Vector3());
                }
                else
                {
                    ItemDrops.JiangQuanDropsVector(vect, 1, pao.GetCoinPositon() - new Vector3(960, 540));
                }
            }

            // After 3 s the exact ticket count shows 50 units left of the cannon pit, even though
            // fewer icons flew.
            if (num > 0)
            {
                Lib.GlobalTaskQueue.AddTask(delegate
                {
                    GainCoinAnimation.GetOne(new Vector3(pao.PitX - 50, pao.PitY, 0), num, false, "奖券");
                }, 3f);
            }
        }

        /* 产出动画 */
        public static void ThingsDrops(Vector3 pos, int site, int itemId, int num, EventDelegate.Callback callback = null)
        {
            // The first icon lands exactly at pos and alone gets the callback; the others scatter
            // within -200 to 199.
            if (!Main.IsBuyuGaming())
            {
                return;
            }
            for (int n = 0; n < num; n++)
            {
                Vector3 vect = new Vector3();
                if (n > 0)
                {
                    vect = new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200));
                }
                // site picks the target corner: 0 gives (470, -400), 1 gives (470, 400), 2 gives
                // (-470, 400), any other value gives (-470, -400).
                var new_x = site == 0 || site == 1 ? 470 : -470;
                var new_y = site == 1 || site == 2 ? 400 : -400;
                ItemDrops.ThingDrops(itemId, pos + vect, new Vector3(new_x, new_y), n == 0 ? callback : null, 0);
            }
        }

        /* 鱼死后，产出的 金币 不 */
        private void FishSound(uint userId)
        {
            // Eel and bomb kills play no death sound; otherwise the first matching branch wins,
            // and types matching none fall to the small-fish sound.
            if (isDianManDead || isZhaDanDead)
            {
                return;
            }
            if (fishType <= 104)
            {
                SoundCommon.PlayXiaoYu();
            }
            else if (fishType == 105 || fishType == 107 || fishType == 106)
            {
                SoundCommon.PlayChuiTouSha();
            }
            else if (fishType == 200 || fishType == 600 ||
                fishType == 451 || fishType == 452)
            {
                SoundCommon.PlayBianfuyuJin();
            }
            else if (fishType == 201 || fishType == 601)
            {
                SoundCommon.PlayChuitoushaJin();
            }
            else if (fishType == 202 ||
                fishType == 209 ||
                fishType == 609 ||
                fishType == 206 ||
                fishType == 207 ||
                fishType == 602)
            {
                SoundCommon.PlayShayuHuang();
            }
            else if (fishType == 206 ||
                fishType == 606 ||
                fishType == 203 ||
                fishType == 603)
            {
                SoundCommon.PlayJinShuiMu();
            }
            else if (fishType == 205 || fishType == 605)
            {
                SoundCommon.PlayMeirenyu();
            }
            else if (fishType == 401 || fishType == 402 ||
                fishType == 404 || fishType == 403 ||
                fishType == 450 ||
                fishType == 405 ||
                fishType == 406 ||
                fishType == 800)
            {
                SoundCommon.PlayBoss();
            }
            else
            {
                //小鱼但未达到小黄鱼的编号
                SoundCommon.PlayXiaoYu();
            }
        }

        /* 金币金子动画 */
        private static void JinBi_Zi(int fishType, uint userId, long scoreNum, Pao pao, Vector3 pos, bool isZhaDanDead)
        {
            // These four checks together reduce to fishType >= 501, so those types show no coins
            // and no gold number.
            if (fishType >= 501 ||
                fishType >= 502 ||
                fishType >= 503 ||
                fishType >= 504)
            {
                return;
            }
            bool showJinZi = true;
            // Bomb or eel kills show one burst with a count of 0 and the score, and no per-type
            // coin count.
            if (isZhaDanDead)
            {
                JinbiFrame.showCoin(pos, pao.GetCoinPositon(), 0, false, userId == User.Role.Id, 1, scoreNum);
            }
            else
            {
                // Coin count by type band: 401 and above give 20, 300 to 400 give 5, 200 to 299
                // give 10, 100 to 199 give 5, and below 100 give 3 without the gold text.
                int count = 3;
                if (fishType >= 600)
                {
                    count = 10;
                }
                else if (fishType >= 401)
                {
                    count = 20;
                }
                else if (fishType >= 300)
                {
                    count = 5;
                }
                else if (fishType >= 200)
                {
                    count = 10;
                }
                else if (fishType >= 100)
                {
                    count = 5;
                }
                else
                {
                    showJinZi = false;
                    count = 3;
                }

                // Counts of 10 or more become two bursts of 5, the first 100 units lower with no
                // score, so the score is shown once.
                if (count >= 10)
                {
                    JinbiFrame.showCoin(pos + new Vector3(0, -100), pao.GetCoinPositon(), 5, true, userId == User.Role.Id, 0, 0);
                    JinbiFrame.showCoin(pos, pao.GetCoinPositon(), 5, true, userId == User.Role.Id, 0, scoreNum);
                }
                else
                {
                    JinbiFrame.showCoin(pos, pao.GetCoinPositon(), count, showJinZi, userId == User.Role.Id, 0, scoreNum);
                }
            }

            // The gold number appears 0.5 s after the coins, and only for a positive score.
            if (scoreNum > 0)
            {
                Lib.GlobalTaskQueue.AddTask(delegate 
                {
                    GoldAnimation.GetOne(pos, scoreNum, userId == User.Role.Id);
                }, 0.5f);
            }
        }
        /* 抱腹拉/亿万大金/发专... */
        public static void BaoFuLa_YiWangDaJin(CatchFish fishInfo, uint userId, long scoreNum, Pao pao, long mainFishTotalGold)
        {
            // Only type 300 shows this effect. A non-zero mainFishTotalGold takes priority over
            // scoreNum. The local role sees the full effect, other players a small one at their
            // cannon, and nothing when both values are 0.
            if (fishInfo.fishType == 300)
            {
                if (userId == User.Role.Id)
                {
                    if (mainFishTotalGold != 0)
                    {
                        BaoFuLa.Show(mainFishTotalGold);
                    }
                    else
                    {
                        BaoFuLa.Show(scoreNum);
                    }
                }
                else
                {
                    if (mainFishTotalGold != 0)
                    {
                        BaoFuLa_Xiao.Show(mainFishTotalGold, pao.GetFxPos());
                    }
                    else if (scoreNum != 0)
                    {
                        BaoFuLa_Xiao.Show(scoreNum, pao.GetFxPos());
                    }
                }
            }
        }

        private void ZhuanPan(uint userId, long scoreNum, Pao pao, bool isZhuanPan, bool bigFish, int panelItemId = 0, bool isDanTouDead = false)
        {
            // An item panel id takes priority over the score panel. FishNameMap is indexed
            // directly, so a type missing there throws here.
            if (isZhuanPan)
            {
                int bigFish1 = 0;
                if (bigFish)
                {
                    bigFish1 = 1;
                }
                if (panelItemId != 0)
                {
                    Pao.GetUserPao(userId).ShowItemPanel(FishNameMap[(FishType)fishType], panelItemId);
                }
                else
                {
                    Pao.GetUserPao(userId).ShowScorePanel(scoreNum, FishNameMap[(FishType)fishType], bigFish1);
                }
            }
        }

        private void ZhenPing(bool isShake, uint userId)
        {
            // Shakes the background for 1.5 s by 20 units, only for the local role's kills and
            // only when the shake setting is on.
            if (isShake && userId == UserInfo.Role.Id && Window_Setting.GetZhenpingSwith())
            {
                iTween.ShakePosition(Lib.GOManager.getOne().Get("backgroundParent").gameObject,
                                     iTween.Hash("isLocal", true, "x", 20, "y", 20, "time", 1.5f));
            }
        }

        public void SetMainFishTotalGold(long totalGold)
        {
            this.mainFishTotalGold = totalGold;
        }

        /* 设置电鳗死亡 */
        public void SetDianManDead(bool isDianMan = true)
        {
            // These setters must run before FishDead, because LateFishDead reads the flags and
            // guillotine values before its first wait.
            isDianManDead = isDianMan;
        }
        public void SetZhaDanDead(bool isZhaDan = true)
        {
            isZhaDanDead = isZhaDan;
        }
        public void SetDanTouDead(bool isDanTou = true, long totalGold = 0, int multi = 1)
        {
            isDanTouDead = isDanTou;
            dantouDeadGold = totalGold;
            dantouMulti = multi;
        }
        protected void animate(string action)
        {
            // No clip change while frozen, with no Animation, when the clip is already playing, or
            // while "dying" plays, so a dying fish cannot be switched back to another clip.
            if (freezeState)
            {
                return;
            }
            if (m_animation == null)
            {
                return;
            }
            bool isPlayingNormal = m_animation.IsPlaying(action) || m_animation.IsPlaying("dying");
            if (isPlayingNormal)
            {
                return;
            }
            // A clip name missing from the Animation is ignored.
            AnimationClip ac = m_animation.GetClip(action);

            if (ac != null)
            {
                m_animation.CrossFade(action);
            }
        }
        public float getFishWidth()
        {
            // Width grows or shrinks with CalcUtil.ScaleSizeByZDeep of the depth without the layer
            // push.
            return fishWidth*CalcUtil.ScaleSizeByZDeep(getFishPosZ());
        }

        public float getFishHeight()
        {
            return fishHeight*CalcUtil.ScaleSizeByZDeep(getFishPosZ());
        }
        public float getFishPosX()
        {
            return GetFishPos().x;
        }

        public float getFishPosY()
        {
            return GetFishPos().y;
        }
        public float getFishPosZ()
        {
            // Removes the layer push added in Start, so depth scaling sees the path depth.
            // Example: layer 5 at z=1600 gives 1600-1500 = 100.
            return GetFishPos().z - layer*layerZ;
        }

        public float getFishRotation()
        {
            // Comes from the path timing in GetFishCalcRotation, not from the transform, so it
            // returns 0 when the index is out of range.
            return GetFishCalcRotation();
        }

        protected void recoverNormal()
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    // Restores the colour OnAttacked saved before tinting.
                    needChangeRenderer[i].materials[j].SetColor("_Color", normalColor);
                }
            }
        }
        public virtual void OnAttacked(Vector3 vect = new Vector3())
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    // The hit tint is parsed from a colour string on every material.
                    Color color = Lib.ColorUtil.GetColorByString("FF8B8BFF");
                    Color normal = needChangeRenderer[i].materials[j].GetColor("_Color");
                    // The current colour is saved only when it is not already the tint, so a
                    // second hit within 0.5 s does not save the tint as normal.
                    if (normal != color)
                    {
                        normalColor = normal;
                    }
                    needChangeRenderer[i].materials[j].SetColor("_Color", color);
                }
            }
            // Cancelling the pending restore restarts the timer, so the colour comes back 0.5 s
            // after the last hit.
            CancelInvoke("recoverNormal");
            Invoke("recoverNormal", 0.5f);
        }

        private int GetFishLayer()
        {
            // Fixed layers go from 1 to 7 for certain types, 30 for type 109, random 8 to 14 for
            // 209 and 609, and random 16 to 29 for all others, since int Random.Range excludes the
            // maximum. A lower layer means a smaller z push: layer 2 adds 600.
            int l = 0;
            if (fishType == 401 || fishType == 501 || fishType == 502)
            {
                l = 1;
            }
            else if (fishType == 402 || fishType == 403
                || fishType == 404 || fishType == 450 ||
                fishType == 405 || fishType == 406 ||
                fishType == 800)
            {
                l = 2;
            }
            else if (fishType == 203 || fishType == 603)
            {
                l = 2;
            }
            else if (fishType == 202 || fishType == 602)
            {
                l = 3;
            }
            else if (fishType == 201 || fishType == 601)
            {
                l = 4;
            }
            else if (fishType == 208 || fishType == 207
                || fishType == 200 || fishType == 600)
            {
                l = 5;
            }
            else if (fishType == 206 || fishType == 606)
            {
                l = 5;
            }
            else if (fishType == 205 || fishType == 605)
            {
                l = 6;
            }
            else if (fishType == 100)
            {
                l = 7;
            }
            else if (fishType == 109)
            {
                l = maxLayer;
            }
            else if (fishType == 209 || fishType == 609)
            {
                l = UnityEngine.Random.Range(8, 15);
            }
            else
            {
                l = UnityEngine.Random.Range(16, maxLayer);
            }
            return l;
        }
        public virtual void animateAttacked()
        {
            // A hit clip plays only when CalcUtil.isRandomDo(50) passes; a second isRandomDo(65)
            // chooses "attacked" over "attacked1". The normal clip is asked for 1 s later either
            // way.
            if (CalcUtil.isRandomDo(50))
            {
                if (CalcUtil.isRandomDo(65))
                {
                    animate("attacked");
                }
                else
                {
                    animate("attacked1");
                }
            }
            StartCoroutine(lateAnimateNormal(1f));
        }

        public virtual IEnumerator lateAnimateNormal(float a)
        {
            
            // The normal clip may be refused by animate if the fish is frozen or dying by then.
            yield return new WaitForSeconds(a);
           animate("normal");
            
        }

        public virtual void animateDying()
        {
            // The shadow is hidden for the death; Create turns it back on when a pooled fish is
            // reused.
            if (spriteShadow != null) spriteShadow.SetActive(false);
            animate("dying");
        }

        public virtual void animateCute()
        {
            // Plays the cute clip, then asks for the normal clip 1.5 s later.
            animate("cute");
            StartCoroutine(lateAnimateNormal(1.5f));
        }
    }
}
