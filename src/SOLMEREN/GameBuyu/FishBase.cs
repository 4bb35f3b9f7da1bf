/*
 * Runs one fish on the play field from spawn to reuse. Create takes a server NewFishInfo and
 * reuses a pooled instance of the same type or instantiates a prefab under the UnderWater node.
 * _init then resets the model, and SetFishPath turns the path points into a LeanTween spline that
 * starts partway along if the spawn message arrived late. While the fish is alive, Update works
 * out which screen regions it overlaps and records them in the static g_fishQuYuMap lookup.
 * FishDead and ProcessFishDead play death effects, coins and drops, and DestroyFishObject,
 * lateDestroy and GoToPool move the object off screen and either return it to FishManager's pool
 * or destroy it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using System.Xml.Serialization;
using Msg;
using GalveDor;
using SOLMEREN.Set;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;
using SOLMEREN.Newbie;
using SOLMEREN.NewPaTa;

namespace SOLMEREN.GameBuyu 
{
    public class FishBase : MonoBehaviour
    {
        /// <summary>
        /// Create replaces this with a freshly filled FishModel before calling _init, so a pooled
        /// instance never keeps the previous fish's path lists or death info.
        /// </summary>
        public FishModel Data = new FishModel();
        public GameObject     spriteShadow;
        public Animation      m_animation;
		public GameObject     rendererObj;
        /// <summary>
        /// OnAttacked tints these renderers and recoverNormal restores them. GetFishPos also reads
        /// element 0 in BaiGuiYeXing mode, so that mode expects at least one entry.
        /// </summary>
        public Renderer[]     needChangeRenderer;

        public Transform      fishModelObj;
        /// <summary>
        /// These hold the model's local position, rotation and scale as they were in Awake, so
        /// _init can put a reused pooled fish back into its prefab pose.
        /// </summary>
        private Vector3       fishModelObjP;
        private Vector3       fishModelObjR;
        private Vector3       fishModelObjS;
        public Transform      FxParenTransform;
        [HideInInspector]
        public GameObject     HuDun;
        [HideInInspector]
        public GameObject     DoubleAttackBuff;
        public bool           IsTurnTo = true;

        /// <summary>
        ///这个变量现在专门给Game.SortFish()用，用来快速获取引用
        /// </summary>
        [System.NonSerialized]
        public List<QuYuScreen> m_curQuYu = new List<QuYuScreen>();
         
        // 用于临时存放用
        private List<QuYuScreen> need_del_tem = new List<QuYuScreen>();

        // 用于临时存放用
        private List<QuYuScreen> need_add_tem = new List<QuYuScreen>();

        // 用于临时存放用
        private UnityEngine.Rect tem_pos = new UnityEngine.Rect();
        /// <summary>
        /// This is the 1920x1080 screen space in which CalcQuYu tests fish positions. The region
        /// grid below is derived from the same width and height.
        /// </summary>
        private Rect  Screen_rt = new Rect(0, 0, 1920, 1080);
  
        public static uint lastCallFishUserId = 0;
        /// <summary>
        /// This is a static lookup from region index (a QuYuScreen cast to int) to the fish that
        /// overlap that region, keyed by fish id. CalcQuYu keeps it in step with m_curQuYu. Create
        /// also puts some boss types into every dictionary so that the boss is found from any
        /// region.
        /// </summary>
        public static Dictionary<int,FishBase> []g_fishQuYuMap = 
            new Dictionary<int, FishBase> []{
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
        /// Here half_screen_w is 960, quarter_screen_w is 480 and half_screen_h is 540, so the
        /// screen splits into 4 columns of 480 and 2 rows of 540.
        /// </summary>
        private static int half_screen_w = 1920 / 2;
        private static int quarter_screen_w =  1920 / 2 / 2;
        private static int half_screen_h = 1080 / 2;

        /// <summary>
        /// Index 0 is an empty rect at (-1,-1) that contains no point. Indices 1 to 4 are the
        /// bottom row from left to right and 5 to 8 the top row, matching the formula row*4 +
        /// column + 1 used in CalcQuYu.
        /// </summary>
        public static Rect[] m_QuYuIndex = new Rect[]
        {
            new Rect(-1, -1, 0, 0),
            new Rect(0,                    0,                 quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w,     0,                 quarter_screen_w, half_screen_h),
            new Rect(half_screen_w,        0,                 quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w,  0,    quarter_screen_w, half_screen_h),
            new Rect(0,                    half_screen_h,    quarter_screen_w, half_screen_h),
            new Rect(quarter_screen_w,     half_screen_h,    quarter_screen_w, half_screen_h),
            new Rect(half_screen_w,        half_screen_h,    quarter_screen_w, half_screen_h),
            new Rect(half_screen_w + quarter_screen_w,    half_screen_h,    quarter_screen_w, half_screen_h),
        };

        /// <summary>
        /// 用于计算相对位置的。不要在外面使用 否则可能会导致莫名的问题 优先使用m_curQuYu变量
        /// </summary>
        public LTDescr leanTweenDescr;
        /// <summary>
        /// Holds the position for CalcQuYu and is overwritten on every call.
        /// </summary>
        private Vector3 m_forcalc;
        public bool m_dead = false;
        /// <summary>
        /// 用来控制是否显示boss护盾
        /// </summary>
        [HideInInspector]
        public bool IsBossHD = false;
        /// <summary>
        /// boss护盾对象
        /// </summary>
        public GameObject BossHD;
        private DG.Tweening.Core.TweenerCore<Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> doLocalPath;
        private long mainFishTotalGold = 0;

        /// <summary>
        /// This runs once per GameObject, before any pooled reuse, so the saved pose is the
        /// prefab's own pose and not one left over from an earlier fish's death animation.
        /// </summary>
        void Awake()
        {
            if (fishModelObj != null)
            {
                fishModelObjP = fishModelObj.localPosition;
                fishModelObjR = fishModelObj.localEulerAngles;
                fishModelObjS = fishModelObj.localScale;
            }
        }

		/// <summary>
		/// Prepares the fish for a new life, whether it was just instantiated or taken from the
		/// pool. Create calls it after Data has been assigned, because the code reads Data.type,
		/// Data.config and the path data.
		/// </summary>
		protected virtual void _init()
        {
            //NPC鱼类 无力保护，屏蔽碰撞
            if (GetComponent<CharacterMotor>())
            {
                GetComponent<CharacterMotor>().isMove = false;
                GetComponent<CharacterMotor>().isTurn = false;
            }
            this.m_dead = false;
            this.IsTurnTo = true;

            // The animation is looked up only once, on the child named "Fish", and type 1202 is
            // left out of that lookup. Later calls keep whatever was found first.
            if (m_animation == null)
            {
                if (Data.type != 1202 && transform.Find("Fish"))
                {
                    m_animation = transform.Find("Fish").GetComponent<Animation>();
                }
            }

            // A reused fish may still carry the vortex child that addZhaoHuanXuanWo parented to
            // it, so it is destroyed here.
            if (transform.Find("ZhaoHuanXuanWo(Clone)"))
            {
                GameObject.Destroy(transform.Find("ZhaoHuanXuanWo(Clone)").gameObject);
            }

            if (m_animation != null)
            {
                string clipName = "normal";
                AnimationClip clip = m_animation.GetClip(clipName);
                if (clip != null)
                {
                    m_animation.CrossFade(clipName);
                    if (spriteShadow != null)
                    {
                        spriteShadow.SetActive(true);
                        PlaySequenceFrame p = spriteShadow.GetComponent<PlaySequenceFrame>();
                        if (p != null)
                        {
                            // If the config gives no shadow prefix, the sequence keeps the prefix
                            // it already has. Reset and Continue restart the shadow frames from
                            // the beginning either way.
                            string fishShadow = Data.config.FishShadow;
                            if (fishShadow != string.Empty)
                                p.spriteNamePrefix = fishShadow;
                            p.Reset();
                            p.Continue();
                        }
                    }
                }
            }
			// This puts back the pose captured in Awake, so a model that was moved or scaled
			// during an earlier death or effect starts clean.
			if (fishModelObj != null)
			{
                fishModelObj.localPosition = fishModelObjP;
                fishModelObj.localEulerAngles = fishModelObjR;
                fishModelObj.localScale = fishModelObjS;
			}
            // SetFishPath must run first because it creates leanTweenDescr. UnfreezeSelf then
            // clears any freeze state carried over from a pooled life and resumes tweens on this
            // object.
            SetFishPath();
            UnfreezeSelf();
        }
        /// <summary>
        /// Builds the on-screen path from Data.pathPoint and starts the spline tween. Catch-up for
        /// network lag is split between the remaining spawn delay and the path steps to skip.
        /// </summary>
        protected virtual void SetFishPath()
        {
            // Ticks elapsed since the server sent the fish. The code treats 10,000,000 ticks as
            // one second.
            long fishUseTime = ServerTime.GetOne().GetServerTimeTick() - Data.sendTime;

            // 计算鱼预计生成后移动到哪个点. 如果没有卡
            long dif = (long)(Data.delay * 10000000);
            // The elapsed time first uses up the delay. For example, with a delay of 2 s and 3 s
            // elapsed, dif is 20,000,000 and fishUseTime is 30,000,000, so fishUseTime becomes
            // 10,000,000 (1 s into the path) and the delay drops to 0. With only 0.5 s elapsed,
            // the delay becomes 1.5 s and no path step is skipped.
            if (fishUseTime > dif)
            {
                fishUseTime -= dif; dif = 0;
            }
            else
            {
                dif -= fishUseTime; fishUseTime = 0;
            }
			Data.delay = (float)(dif / 10000000d);

            // This is the number of whole path steps already travelled, where each step lasts
            // CfgFishModel.PATH_DELAY seconds. The loop starts from there so the fish appears
            // where it would be without the lag.
            int index = (int)((fishUseTime / 10000000d) / CfgFishModel.PATH_DELAY);
            
            // Each kept point gets the fish offset and a Z depth of layer*layerZ before the screen
            // transform, and its rotation is stored in parallel. rotationList and pathPos_offset
            // therefore have the same length and order.
            for (int i = index; i < Data.pathPoint.Count; i++)
            {
                Vector3 layerPos = new Vector3(0, 0, Data.layer * CfgFishModel.layerZ);
                Vector3 finalPos, pathPos;
                pathPos  = new Vector3();
                finalPos = new Vector3(Data.pathPoint[i].pos.x, Data.pathPoint[i].pos.y, Data.pathPoint[i].pos.z) + this.Data.offset + layerPos;
                pathPos  = PositionUtil.PositionTransform(finalPos);
                Data.pathPos_offset.Add(pathPos);
                Data.rotationList.Add(Data.pathPoint[i].rotation);
             
            }
               
            // When fewer than four points remain after skipping, no spline tween is built and the
            // fish goes straight to DestroyFishObject.
            if (Data.pathPos_offset.Count < 4)
			{
                DestroyFishObject(true);
				return;
			}

            // The first remaining point is the start position. The tween lasts 0.065 s per point,
            // so 100 points give 6.5 s, and Disapear runs when it completes.
            this.gameObject.name = "fish_" + Data.id;
            gameObject.transform.localPosition = Data.pathPos_offset[0];
            gameObject.transform.localScale = Vector3.one * CfgFishModel.FishScale;
			// Fish with a fixed angle move along the spline without orienting to it. All other
			// fish use setOrientToPath so they face along the path.
			if(Data.isSolideAngle())
			{	
				transform.localEulerAngles = Vector3.zero;

                leanTweenDescr = LeanTween.moveSplineLocal(this.gameObject, Data.pathPos_offset.ToArray(), 0.065f * Data.pathPos_offset.Count).setDelay(Data.delay).setEase(LeanTweenType.linear).setOnComplete(Disapear);
				if(Data.config.SkillId == SkillType.ZhuanPanYu)
				{
					// A ZhuanPanYu fish whose first point is to the right of its second gets a
					// fixed tilted angle in place of the zero rotation.
					if(Data.pathPos_offset[0].x > Data.pathPos_offset[1].x)
					{
                        //下方环游
                        transform.localEulerAngles = new Vector3(49.5f, 93.8f, -40);
                    }
				}		
			}
			else
            {
                leanTweenDescr = LeanTween.moveSplineLocal(this.gameObject, Data.pathPos_offset.ToArray(), 0.065f * Data.pathPos_offset.Count).setOrientToPath(true).setDelay(Data.delay).setEase(LeanTweenType.linear).setOnComplete(Disapear);
            }

            // Subclasses can override BossAppearance to play an entrance. The base version only
            // yields one frame.
            StartCoroutine(BossAppearance());
        }

        /// <summary>
        /// Sets the whole tween duration to 3 seconds, which speeds up the rest of the path when
        /// the original duration was longer.
        /// </summary>
        public void MoreSpeed()
        {
            if(null != this.leanTweenDescr){
                leanTweenDescr.setTime(3f);
            }
        }

        /// <summary>
        /// Parks the fish at x=3000, off the 1920-wide screen, and checks once a second until the
        /// position holds, so that nothing else is still moving it. Only then is it pooled.
        /// </summary>
        IEnumerator MoveOutThenToPool()
        {
            Vector3 tem = new Vector3(3000, 0, 0);
            while (tem != transform.localPosition)
            {
                transform.localPosition = tem;
                yield return new WaitForSeconds(1);
            }
            // Now that the fish is off screen, CalcQuYu finds no region and removes this fish from
            // every g_fishQuYuMap entry it was in. This matters because m_dead stopped Update from
            // doing so.
            CalcQuYu(); 
            if (Singleton<FishManager>.Instance.fishPool.ContainsKey(Data.type))
            {
                Singleton<FishManager>.Instance.fishPool[Data.type].Add(this);
            }
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns the fish to FishManager's pool for its type, or destroys it. The `!this` check
        /// catches a Unity object that was already destroyed when a delayed task calls in.
        /// </summary>
        public void GoToPool()
        {
            if (!this)
            {
                return;
            }
            // A fish with id -1 is never pooled and is destroyed outright.
            if (this.Data.id == -1)
            {
                Destroy(this.gameObject); 
                return;
            }
            if (HuDun)
            {
                HuDun.SetActive(false);
            }
            if (DoubleAttackBuff)
            {
                DoubleAttackBuff.SetActive(false);
            }
            // Makes sure a pool list exists for this type, so the Count check below cannot throw
            // KeyNotFoundException.
            if (!Singleton<FishManager>.Instance.fishPool.ContainsKey(Data.type))
            {
                Singleton<FishManager>.Instance.fishPool[Data.type] = new List<FishBase>();
            }
            // Types 405 to 408 are always destroyed rather than pooled, and each pool holds at
            // most 30 instances. An inactive object under that limit is neither pooled nor
            // destroyed here.
            if (Data.type != 407 && Data.type != 408 && Data.type != 405 && Data.type != 406 && Singleton<FishManager>.Instance.fishPool[Data.type].Count < 30)
            {
                if (this.gameObject && this.gameObject.activeInHierarchy)
                    // 回收池之前，先和屏幕移动之后回收 优化掉屏幕边缘突然消失bug
                    StartCoroutine(MoveOutThenToPool());
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// This is the completion callback of the path tween.
        /// </summary>
        public void Disapear()
        {
            // A fish marked isLeave starts the same path again from its first point, which makes a
            // loop. Here the delay is Data.delay divided by 1000, and SetFishPath already
            // converted Data.delay to seconds.
            if (this.Data.isLeave)
            {
                this.gameObject.transform.localPosition = this.Data.pathPos_offset[0];
                this.gameObject.transform.localScale = Vector3.one * CfgFishModel.FishScale;
                if (this.Data.isSolideAngle())
                {
                    transform.localEulerAngles = UnityEngine.Vector3.zero;
                    leanTweenDescr = LeanTween.moveSplineLocal(this.gameObject, this.Data.pathPos_offset.ToArray(), 0.065f * this.Data.pathPos_offset.Count).setDelay(Data.delay/ 1000f).setEase(LeanTweenType.linear).setOnComplete(Disapear);
                }
                else
                {
                    leanTweenDescr = LeanTween.moveSplineLocal(this.gameObject, this.Data.pathPos_offset.ToArray(), 0.065f * this.Data.pathPos_offset.Count).setOrientToPath(true).setDelay(Data.delay/ 1000f).setEase(LeanTweenType.linear).setOnComplete(Disapear);
                }

            }
            else
            {
                // The fish is removed from the manager's lists, BossLaiXi is given the data,
                // tweens on this object are cancelled, and the fish goes to the pool.
                Singleton<FishManager>.Instance.RemoveFish(Data.id);
                Singleton<FishManager>.Instance.RemoveMapList(Data.id);
                BossLaiXi.Go(Data);
                if (this.leanTweenDescr != null)
                {
                    LeanTween.cancel(this.gameObject);
                    this.leanTweenDescr = null;
                }
                this.GoToPool();
            }
        }

        /// <summary> 
        /// LTWork_init 里面计算象限属于哪里
        /// </summary>
        private void CalcQuYu()
        {
            // The previous regions become the removal candidates, and any region that is found
            // again below is kept rather than removed.
            need_del_tem.Clear();
            need_del_tem.InsertRange(0, m_curQuYu);
            need_add_tem.Clear();
            // The fish rect is taken with the position as its min corner and the config width and
            // height as its size. Everything below tests overlaps against this rect.
            m_forcalc = transform.localPosition;

            // 加入所属象限
            tem_pos.Set(m_forcalc.x, m_forcalc.y, Data.config.FishWidth , Data.config.FishHeight);

            // 这个if 先判断鱼的坐标在不在 屏幕 在的话，然后判断所属的象限
            // 比较耗时 如果没有boss或者大体积鱼 其实可以不要这一步，省下这些计算时间
            if (Screen_rt.Overlaps(tem_pos))
            {
                // This is the region that holds the position itself. For (600, 700): row 700/540 =
                // 1 and column 600/480 = 1, giving index 1*4 + 1 + 1 = 6, whose rect
                // (480,540,480,540) contains the point.
                int index = ((int)m_forcalc.y / half_screen_h) * 4 + ((int)m_forcalc.x / quarter_screen_w) + 1;
                if (m_QuYuIndex[index].Contains(m_forcalc))
                {
                    need_add_tem.Add((QuYuScreen)index);
                }
                //  大于0时，判断是否和前一区域相交   
                // 比较耗时 如果没有boss或者大体积鱼 其实可以不要这一步，省下这些计算时间
                int left = (int)(m_forcalc.x - quarter_screen_w);
                // Walks one column to the left at a time while the fish rect still overlaps that
                // column's region. For x=600, left is 120, which gives column 0 and index 5. The
                // walk stops at the first region without an overlap.
                while (left > 0)
                {
                    index = ((int)m_forcalc.y / half_screen_h) * 4 + (left / quarter_screen_w) + 1;
				    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);
                    }
                    else
                    {
                        break;
                    }
                    left -= quarter_screen_w;
                }

                // 小于屏幕时，判断是否和后一区域相交
                int right = (int)(m_forcalc.x + quarter_screen_w);
                // This is the same walk toward the right, one column at a time while below 1920.
                // For x=600, right is 1080, which gives column 2 and index 7 if the rect reaches
                // it.
                while (right < 1920)
                {
                    index = ((int)m_forcalc.y / half_screen_h) * 4 + (right / quarter_screen_w) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);
                    }
                    else
                    {
                        break;
                    }
                    right += quarter_screen_w;
                }
                
                // 竖方向同上面
                int up = (int)(m_forcalc.y + half_screen_h);
                // Steps up through the rows. With only two rows of 540, this applies only when y
                // is below 540, and the index then moves from the bottom row to the top row.
                while (up < 1080)
                {
                    index = (up / half_screen_h) * 4 + ((int)m_forcalc.x / quarter_screen_w) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);
                    }
                    else
                    {
                        break;
                    }
                    up += half_screen_h;
                }

                int down = (int)(m_forcalc.y - half_screen_h);
                // Steps down through the rows. For y=700, down is 160, which gives row 0 and index
                // 2 in the same column.
                while (down > 0)
                {
                    index = (down / half_screen_h) * 4 + ((int)m_forcalc.x / quarter_screen_w) + 1;

                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);
                    }
                    else
                    {
                        break;
                    }
                    down -= half_screen_h;
                }
            }
            // Drops this fish only from regions it no longer overlaps, so maps it stays in are
            // never removed and re-added.
            for (int i = 0; i < need_del_tem.Count; i++)
            {
                QuYuScreen delQuYu = need_del_tem[i];
                if (!need_add_tem.Contains(delQuYu))
                {
                    if (g_fishQuYuMap[(int)delQuYu].ContainsKey(Data.id))
                    {
                        g_fishQuYuMap[(int)delQuYu].Remove(Data.id);
                    }
                }
            }
            // 加入到的象限
            if (Data.id != -1)
            {
                // Fish with id -1 are kept out of the shared map. Indexing with [] rather than Add
                // makes a region that was found twice, or is already present, harmless.
                for (int i = 0; i < need_add_tem.Count;i++ )
                {
                    g_fishQuYuMap[(int)need_add_tem[i]][Data.id] = this;
                }
            }
            // m_curQuYu now matches the regions this fish was just written into. The next call
            // compares against this list.
            m_curQuYu.Clear();
            m_curQuYu.InsertRange(0, need_add_tem);
        }
        /// <summary>
        /// Finds the child named "Fish" on the first call when nothing is set in the inspector,
        /// then reuses that object.
        /// </summary>
        public GameObject GetFishObj()
        {
            if (rendererObj == null)
            {
                rendererObj = transform.Find("Fish").gameObject;
            }
            return rendererObj;
        }
        /// <summary>
        /// Region tracking stops once DestroyFishObject sets m_dead. Entries are cleared later,
        /// when MoveOutThenToPool calls CalcQuYu.
        /// </summary>
        void Update()
        {
            // 当死亡时，不再计算所属象限
            if (!m_dead)
            {
                CalcQuYu();
            }

            // freezeDelay holds the length of the current or latest freeze, measured from
            // freezeStart. UnfreezeSelf does not reset it, and GetFishCalcRotation subtracts it.
            if (Data.freezeState)
            {
                // 增加冰冻间隔 
                Data.freezeDelay = ServerTime.GetOne().GetLocalTimeTick() - Data.freezeStart;
            }

            SubClassUpdate();
        }
        /// <summary>
        /// Per-frame hook for subclasses. It runs after region tracking and freeze timing.
        /// </summary>
        protected virtual void SubClassUpdate()
		{
		}     
        /// <summary>
        /// Base fish ignore hits and return 0. Subclasses supply their own result.
        /// </summary>
        public virtual float FishAttacked(bool isTrue)
        {
            return 0f;
        }

        /// <summary>
        /// 增加死亡的延迟时间 主要由于 伏击时能力鱼会延迟 特别是有些闪传书的玩家
        /// </summary>
        public void AddDeadDelayTime(float time)
        {
            Data.DeadDelay = Data.DeadDelay + time;
        }
        
        /// <summary>
        /// Returns (0,0,0) when the transform is unavailable.
        /// </summary>
        public Vector3 GetFishPos()
        {
            if (transform == null)
            {
                return new Vector3(0, 0, 0);
            }
            // In BaiGuiYeXing mode the first changeable renderer is offset inside the fish, so its
            // local offset is added to give the visible position.
            return Game.GetOne().isPlayBaiGuiYeXing() ? this.transform.localPosition + needChangeRenderer[0].transform.localPosition : this.transform.localPosition;
        }

        /// <summary>
        /// Finds the current path rotation from server time instead of reading the transform.
        /// </summary>
        public float GetFishCalcRotation()
        {            
            // Elapsed ticks since the server sent the fish, minus the spawn delay and the latest
            // freeze length.
            long tim = ServerTime.GetOne().GetServerTimeTick() - Data.sendTime - (long)(Data.delay*10000000) - Data.freezeDelay;

            // The long division truncates to whole seconds before dividing by PATH_DELAY. A
            // negative index (still in the delay) or one past the list returns 0.
            int ind = (int)(tim / 10000000 / CfgFishModel.PATH_DELAY);
            if (ind < Data.rotationList.Count && ind >= 0)
            {
                return Data.rotationList[ind];
            }
            return 0;
        }

        public bool GetIsDantouDead()
        {
            return Data.isDanTouDead;
        }
        public long GetDantouDeadGold()
        {
            return Data.dantouDeadGold;
        }
        /// <summary>
        /// Builds the fish model from the server message and returns a ready FishBase, or null if
        /// the newbie guide is active and the fish is a gold fish, or if anything throws.
        /// </summary>
        public static FishBase Create(Msg.NewFishInfo fishInfo, string root = "UI Root/Resolution")
        {
            FishModel fishData = new FishModel();
            try
            {
                fishData.SetData(fishInfo);
                if (NewbieGuide.GetNewbieState() && fishData.isGoldFish())
                {
                    return null;
                }
                // A missing prefab name is only logged. FishLoad then fails and the exception
                // handler below returns null.
                if (fishData.GetFishPrefabName() == string.Empty || fishData.GetFishPrefabName() == null)
                {
                    YLog.Log("+++++++++++++++" + fishData.type);
                }
                #region 创建
                GameObject obj;
                GameObject parent;
                FishBase fishBase;

                // The pool is keyed by the message's FishType. The first pooled entry is reused
                // only if it is non-null, that is, if Unity has not destroyed it.
                if (Singleton<FishManager>.Instance.fishPool.ContainsKey(fishInfo.FishType)
                    && Singleton<FishManager>.Instance.fishPool[fishInfo.FishType].Count > 0
                    && Singleton<FishManager>.Instance.fishPool[fishInfo.FishType][0] != null)
                {
                    fishBase = Singleton<FishManager>.Instance.fishPool[fishInfo.FishType][0];
                    Singleton<FishManager>.Instance.fishPool[fishInfo.FishType].RemoveAt(0);
                    fishBase.gameObject.SetActive(true);
                }
                else
                {
                    // A destroyed pool entry at the head is removed, and a new instance is
                    // created.
                    if (Singleton<FishManager>.Instance.fishPool.ContainsKey(fishInfo.FishType) && Singleton<FishManager>.Instance.fishPool[fishInfo.FishType].Count > 0 && Singleton<FishManager>.Instance.fishPool[fishInfo.FishType][0] == null)
                    {
                        Singleton<FishManager>.Instance.fishPool[fishInfo.FishType].RemoveAt(0);
                    }
                    obj = FishLoad(fishData);

                    // The parent is looked up by path below the given root. Instantiate keeps it
                    // parented there.
                    string parentName = root + "/3DGameObject/Water/UnderWater";
                    parent = GameObject.Find(parentName);
                    GameObject fish = GameObject.Instantiate(obj, parent.transform);
                    fish.SetActive(true);
                    fishBase = fish.GetComponent<FishBase>();
                }
                #endregion 创建
                // Data must be assigned before _init, which builds the path from it.
                fishBase.Data = fishData;
                fishBase._init();
                // Outside the PaTa mode, some fish types register themselves as the scene's
                // current boss. Types 407 and 408 are handled as JixieBoss, type 404 as JuLongBoss
                // and types 411 and 412 as DaShaYuBoss, and each one calls BossAppear.
                if (!Game.GetOne().isPlayingPaTa())
                {
                    if (fishInfo.FishType == 407 || fishInfo.FishType == 408)
                    {
                        Singleton<BuyuSceneModel>.Instance.Boss = (JixieBoss)fishBase.GetComponent<JixieBoss>();
                        Singleton<BuyuSceneModel>.Instance.BossId = fishData.id;
                        Singleton<BuyuSceneModel>.Instance.Boss.BossAppear();

                        // 更新一般象限的鱼
                        for (int i = 0; i < g_fishQuYuMap.Length; i++)
                        {
                            // Writing the boss into every region dictionary makes it show up in
                            // any region lookup, whatever its size or position.
                            g_fishQuYuMap[i][fishData.id] = fishBase;
                        }
                    }

                    if (fishInfo.FishType == 404)
                    {

                        YLog.Error("boss出来了！！");
                        Singleton<BuyuSceneModel>.Instance.Boss = (JuLongBoss)fishBase.GetComponent<JuLongBoss>();
                        Singleton<BuyuSceneModel>.Instance.BossId = fishData.id;
                        Singleton<BuyuSceneModel>.Instance.Boss.BossAppear();

                        // 更新一般象限的鱼
                        for (int i = 0; i < g_fishQuYuMap.Length; i++)
                        {
                            g_fishQuYuMap[i][fishData.id] = fishBase;
                        }
                    }
                    //Boss记时转盘
                    if (fishInfo.FishType == 403 )
                    {
                        // Type 403 asks the server for its leave time when it spawns.
                        Singleton<GamePuTongNet>.Instance.SendUpdateBossLeaveTime(fishData.id);
                    }
                    //大沙鱼
                    if (fishInfo.FishType == 411 || fishInfo.FishType == 412)
                    {
                        Debug.Log("<color=red>fishData.config.FishName -->  </color>"+fishData.config.FishName);
                        Singleton<BuyuSceneModel>.Instance.Boss = (DaShaYuBoss)fishBase.GetComponent<DaShaYuBoss>();
                        Singleton<BuyuSceneModel>.Instance.BossId = fishData.id;
                        Singleton<BuyuSceneModel>.Instance.Boss.BossAppear();
                    }
                }

                return fishBase;
            }
            catch (Exception e)
            {
                // Any failure while setting data, loading or initialising is logged with the fish
                // type, and the method returns null.
                YLog.Error("异常鱼的type：" + fishData.type + " , error msg  --> " + e.Message);
                return null;
            }
        }
        /// <summary>
        /// Chooses the prefab source from fishLoadType. NORMAL parses the prefab name as a
        /// ResPrefabEnum member, and a name that is not in that enum makes Enum.Parse throw. The
        /// other types look for a child or object of that name. A load type that matches none of
        /// these returns null.
        /// </summary>
        private static GameObject FishLoad(FishModel fishData)
        {
            GameObject obj = null;
            if (fishData.fishLoadType == (int)FishLoadType.NORMAL)
            {
                obj = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), fishData.GetFishPrefabName()));
            }
            else if (fishData.fishLoadType == (int)FishLoadType.JULONGCHAOXUE)
            {
                obj = Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab.transform.Find(fishData.GetFishPrefabName()).gameObject;
            }
            else if (fishData.fishLoadType == (int)FishLoadType.JIJIASHOU)
            {
                obj = Singleton<FishManager>.Instance.JiJiaShouFishPrefab.transform.Find(fishData.GetFishPrefabName()).gameObject;
            }
            else if (fishData.fishLoadType == (int)FishLoadType.NEWPATA)
            {
                obj = Singleton<NewPaTaController>.Instance.mNewPaTaPanel.transform.Find(fishData.GetFishPrefabName()).gameObject;
            }
            else if (fishData.fishLoadType == (int)FishLoadType.BAIGUIYEXING)
            {
                obj = Singleton<BaiGuiYeXingController>.Instance.GetGameObject(fishData.GetFishPrefabName());
            }
            return obj;
        }
        public virtual IEnumerator BossAppearance()
        {
            yield return null;
        }

        /// <summary>
        /// Clears the freeze flag before animate, which does nothing while frozen, then resumes the
        /// shadow sequence and every LeanTween on this object.
        /// </summary>
        public void UnfreezeSelf()
        {
            Data.freezeState = false;
            animate("normal");
            if (spriteShadow != null && spriteShadow.GetComponent<PlaySequenceFrame>() != null)
            {
                spriteShadow.SetActive(true);
                spriteShadow.GetComponent<PlaySequenceFrame>().Continue();
            }
            // Also resumes the path tween that FreezeSelf paused.
            LeanTween.resume(this.gameObject);
        }

        /// <summary>
        /// Stops path movement, shadow frames and animation, and records the local start tick that
        /// Update uses to measure freezeDelay. Fish whose config sets CanFrozen to 0 are left
        /// unchanged.
        /// </summary>
        public virtual void FreezeSelf()
        {
            if (Data.config.CanFrozen == 0)
                return;

            LeanTween.pause(this.gameObject);
            if (spriteShadow != null && spriteShadow.GetComponent<PlaySequenceFrame>() != null)
            {
                try
                {
                    spriteShadow.GetComponent<PlaySequenceFrame>().Pause();
                }
                catch (System.Exception e)
                {
                    YLog.Error("e  " + e.Message);
                    YLog.Error("e  " + Data.id);
                }
            }

            if (m_animation != null)
            {
                m_animation.Stop();
            }
            Data.freezeState = true;
            Data.freezeStart = ServerTime.GetOne().GetLocalTimeTick();
        }
        #region FishDead相关
        /// <summary>
        /// Handles a catch broadcast for this fish. RealDie equal to 1 runs the full death
        /// sequence. Any other value is a partial result: a ShenTou coin burst, data for the 408
        /// JiJiaBeiLv panel, or a boss shield update.
        /// </summary>
        public virtual void FishDead(Msg.ReportCatchFish fishInfo)
        {
            this.Data.DeadInfo = fishInfo;
            // The position is saved now because lateDestroy later moves the transform to
            // (10000,10000,10000), and JinBi_Zi and the ZhuanPanYu panel need the point where the
            // fish died.
            this.Data.lastDeadPos = new Vector3(this.GetFishPos().x, this.GetFishPos().y, this.GetFishPos().z);
            if (Data.config.SkillId == SkillType.ZhuanPanYu)
            {
                ZhuanPanYuPanel.Instance.SetFishDiedPos(this.Data.lastDeadPos);
            }

            LuckyStar.startPos = this.Data.lastDeadPos;
            /*
             * 这个消息是死亡广播 不关实际是否死亡 只是播放动画而已 所以播放自己的动画比较重要
             */
            if (fishInfo.RealDie == 1)
            {
                // FishDead events go only to the catching player, while AllFishDead goes out for
                // every catch.
                if (Singleton<UserInfoModel>.Instance.IsMyself((int)fishInfo.UserId))
                {
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.FishDead, this.Data); //现在只有自己的时间让技能并排   
                }
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.AllFishDead, this.Data); //现在只有自己的时间让技能并排   

                // StartCoroutine fails on an inactive object, so an inactive fish skips the death
                // sequence but still hides its buffs.
                if (this.gameObject.activeSelf)
                {
                    StartCoroutine(this.ProcessFishDead((int)fishInfo.Mul));
                }
                if (HuDun)
                {
                    HuDun.SetActive(false);
                }
                if (DoubleAttackBuff)
                {
                    DoubleAttackBuff.SetActive(false);
                }
            }
            else
            {
                // Fish whose type is FishType.shentou wait for their coin burst before showing
                // coins.
                if (this.Data.type == (int)FishType.shentou)
                {
                    StartCoroutine(this.ShenTouRealDie());
                }
                else if (this.Data.type == 408 && JiJiaBeiLv.instance != null)
                {
                    JiJiaBeiLv.instance.SetDicData(this.Data.DeadInfo.UserId, this.Data.DeadInfo.SpecialStr);
                }
                else
                {
                    // In the shield branch, IsShieldDie equal to 1 breaks the shield: hit sizes
                    // return to normal, the break effect shows and the HP label object is
                    // destroyed. Otherwise DecShield is taken from the displayed HP, clamped at 0,
                    // so "120" with DecShield 30 becomes 90 and with 150 becomes 0.
                    Singleton<FishController>.Instance.RemoveBuffFish(this.Data.id);
                    if (BossHD)
                    {

                        if (fishInfo.IsShieldDie == 1)
                        {
                            IsBossHD = false;
                            BossHD.transform.Find("hudun_effect_r").gameObject.SetActive(false);
                            BossHD.transform.Find("baozha").gameObject.SetActive(true);
                            if (BossHD_Hp.BossHdDic.ContainsKey(this.Data.id))
                            {
                                Destroy(BossHD_Hp.BossHdDic[this.Data.id]);
                                BossHD_Hp.BossHdDic.Remove(this.Data.id);
                            }
                        }
                        else
                        {
                            if (BossHD_Hp.BossHdDic.ContainsKey(this.Data.id))
                            {
                                UILabel HP = BossHD_Hp.BossHdDic[this.Data.id].GetComponent<BossHD_Hp>().HP;
                                int then_HP = int.Parse(HP.text) - (int)fishInfo.DecShield;
                                HP.SetText((then_HP <= 0 ? 0 : then_HP) + "");
                            }
                        }
                    }

                    // Non-fatal hits can still award gold, and JinBi_Zi returns at once when
                    // AddGold is 0.
                    JinBi_Zi();
                }
            }
        }

        /// <summary>
        /// Waits until just before the ShenTou burst ends (its returned length minus 0.1 s), then
        /// hides the burst and shows coins. Without a ShenTou component it does nothing.
        /// </summary>
        IEnumerator ShenTouRealDie()
        {
            if (!GetComponent<ShenTou>())
                yield break;
            yield return new WaitForSeconds(GetComponent<ShenTou>().BaoJinBi()-0.1f);
            GetComponent<ShenTou>().baojinbi.SetActive(false);
             
            JinBi_Zi();
        }
        /// <summary>
        /// Parses "userId:amount" pairs joined by '|'. For "12:500|34:200", user 12's cannon shows
        /// -500 and user 34's shows -200. Empty or whitespace text is skipped, and a malformed pair
        /// throws from the parse.
        /// </summary>
        void ShenTouTouJinBi(string data)
        {
            if (!string.IsNullOrEmpty((data.Trim())))
            {
                var strs = data.Split('|');
                for(int i=0;i<strs.Length;i++)
                {
                    int userid = int.Parse(strs[i].Split(':')[0]);
                    long num = long.Parse(strs[i].Split(':')[1]);

                    Cannon.GetUserPao((uint)userid).ShowShenTouCoinAim(-num);
                }
            }
        }

        /// <summary>
        /// The full death sequence for a real catch, run as a coroutine. The panel steps for fish
        /// types 309, 308 and 408 wait until their panel closes before coins and drops.
        /// </summary>
        public IEnumerator ProcessFishDead(int beiLv)
        {
            // For a DanTou death, the gold sent by the server is replaced with the total set
            // through SetDanTouDead.
            if (Data.isDanTouDead)
            {
                Data.DeadInfo.AddGold = Data.dantouDeadGold;
            }
            // DeadDelay is the sum of AddDeadDelayTime calls and holds the effects back.
            if (Data.DeadDelay > 0)
            {
                yield return new WaitForSeconds(Data.DeadDelay);
            }
            // Starts the removal (dying animation, pooling later) before the skill and effects
            // that read the current transform position.
            DestroyFishObject(true);
            Singleton<FishSkillController>.Instance.useSkill(Data.config.SkillId, (int)transform.localPosition.x, (int)transform.localPosition.y, Data.config.FishType);
            BossDead.Show(GetFishPos(), Data.config.FishDeadFxType, Singleton<UserInfoModel>.Instance.IsMyself(Data.DeadInfo.UserId));
            ZhenPing();
            
            // Gives the death effects a short start before any reward panel opens.
            yield return new WaitForSeconds(0.1f);

            if (Data.config.FishType == 309)
            {
                Singleton<JuBaoPenController>.Instance.ShowPanel(this.Data.DeadInfo.UserId, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).fxPos, beiLv, this.Data.type);
                yield return new WaitUntil(() => Singleton<JuBaoPenController>.Instance.juBaoPen == null);
            }

            if (Data.config.FishType == 308)
            {
                Singleton<JuBaoPenController>.Instance.ShowBuHuoBeiLvPanel(Data.DeadInfo.UserId, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).fxPos, beiLv, Data.type);
                yield return new WaitUntil(() => Singleton<JuBaoPenController>.Instance.buHuoBeiLv == null);
            }

            // Waits until the JiJiaBeiLv panel clears isTrue_1, then resets that panel.
            if (this.Data.type == 408 && JiJiaBeiLv.instance != null)
            {
                JiJiaBeiLv.instance.SetDicData(this.Data.DeadInfo.UserId, this.Data.DeadInfo.SpecialStr);
                yield return new WaitUntil(() => !JiJiaBeiLv.instance.isTrue_1);
                JiJiaBeiLv.instance.SetGameObjectStart(false);
            }
            ZhuanPan();
            // The FaDaCai banner appears 4 seconds later, and only for the catching player. The
            // `this` check skips it if the fish object is destroyed by then.
            if (this.Data.isFaDaCai() && Singleton<UserInfoModel>.Instance.IsMyself(Data.DeadInfo.UserId))
            {
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(() => {
                    if (this)
                    {
                        FaDaCaiLe.Show(Data.DeadInfo.AddGold);
                    }
                }), 2f*2);
            }
            FishSound();
            // Coins, the DanTou multiplier display and drops wait for the death animation length.
            yield return new WaitForSeconds(this.Data.deadAnimateTime);
            // The DanTou multiplier flies toward a point above the catching player's cannon, moved
            // into centred coordinates by DecHalfScreen.
            if (this.Data.isDanTouDead && this.Data.dantouMulti > 1)
            {
                Vector3 aimPos = PositionUtil.DecHalfScreen(Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetPaoNearUpPos());
                DaoDanFanBei.Show(Data.dantouMulti, Data.DeadInfo.AddGold, aimPos);
            }
            if(Data.config.FishType == 336)
            {
                JinZhuLaBaJiPanel.Show(Data.DeadInfo);
                yield return new WaitUntil(() => JinZhuLaBaJiPanel.Instance == null);
            }
            // Coins come before drops. For type 331 the ShenTou coin takeaways come last.
            JinBi_Zi();

            FishDropItems();

            //神柝送金逻辑
            if (Data.config.FishType == 331)
            {
                ShenTouTouJinBi(Data.DeadInfo.SpecialStr);
            }
        }

        /// <summary>
        /// Marks the fish dead and starts its removal. SetFishPath also calls this, with the dying
        /// animation, when the path is too short.
        /// </summary>
        public void DestroyFishObject(bool isPlayDeadAim = true)
        {
            // m_dead must be set first so Update stops CalcQuYu while the fish is moved away.
            m_dead = true;
            this.BeforeDead();
            if (this.leanTweenDescr != null)
            {
                LeanTween.cancel(this.gameObject);
                leanTweenDescr = null;
            }

            // DOPause stops DOTween tweens on the transform, while LeanTween.cancel above covers
            // the path tween.
            this.transform.DOPause();
            this.SetFishLayer();
            if (isPlayDeadAim)
            {
                this.animateDying();
            }
            // lateDestroy takes the fish out of the manager at once and pools it later.
            StartCoroutine(lateDestroy());
        }

        /// <summary>
        /// Sets the layer to 0 and pushes the fish to Z=100 for its death. Subclasses can override
        /// this.
        /// </summary>
        protected virtual void SetFishLayer()
        {
            this.Data.layer = 0;
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 100);
        }

        /// <summary>
        /// Takes the fish out of the manager's lists at once, then waits 0.5 s before hiding it.
        /// </summary>
        IEnumerator lateDestroy()
        {
            Singleton<FishManager>.Instance.RemoveFish(this.Data.id);
            Singleton<FishManager>.Instance.RemoveMapList(this.Data.id);
            if (HuDun)
            {
                HuDun.SetActive(false);
            }
            if (DoubleAttackBuff)
            {
                DoubleAttackBuff.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);

            // A fish that is frozen, or that dies within 2 seconds of Scene.getPastTime, does not
            // wait for the death animation length.
            if (!Data.freezeState && !(Scene.getPastTime() < 2f))
            {
                yield return new WaitForSeconds(Data.deadAnimateTime);
            }
            BossLaiXi.Go(Data);
            if (this.m_animation != null)
            {
                m_animation.Stop();
            }
            // The fish moves far off screen while it waits for pooling. GoToPool then moves it to
            // x=3000 before it is pooled.
            this.transform.localPosition = Vector3.one * 10000;
            // Pooling is done 8 seconds later through DelayedTask, and GoToPool's `!this` check
            // covers a fish destroyed in the meantime.
            DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(this.GoToPool), 8f);
        }

        /// <summary>
        /// Clears the skill target when the fish that was locked on is the one dying. Subclasses
        /// can extend this.
        /// </summary>
        public virtual void BeforeDead()
        {
            if (this.Data.id == Singleton<SkillModel>.Instance.selectFishId)
            {
                Singleton<SkillModel>.Instance.selectFishId = 0; //技能锁定的鱼已死亡.
            }
        }
        /// <summary>
        /// Sends each dropped item with a nonzero count from the fish to the catching player's coin
        /// position.
        /// </summary>
        void FishDropItems()
        {
            int userId = this.Data.DeadInfo.UserId;
            Dictionary<int, long> itemNumDic = GetDropsItemNum();
            // GetDropsItemNum has already merged repeated item ids, so each id plays one animation
            // with the total count.
            foreach (int key in itemNumDic.Keys)
            {
                if (itemNumDic[key] == 0)
                {
                    continue;
                }
                /*
                 * 飞到指定位置
                 */
                ItemDrops.ThingDropsMulti(key, this.GetFishPos(), PositionUtil.DecHalfScreen(Cannon.GetUserPao((uint)this.Data.DeadInfo.UserId).GetCoinPositon()),
                    itemNumDic[key], Singleton<UserInfoModel>.Instance.IsMyself(userId));
                print("FishDropItems itemId is -->  " + key);
                /*
                 * 若果自己的话，保险箱特殊处理
                 */
                if (Singleton<UserInfoModel>.Instance.IsMyself(userId) && key == ItemID.zuanshi)
                {
                    // For the catching player, diamonds also queue ZhenZhuPanel 4 seconds later
                    // and show a coin animation 50 units above their coin position.
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                        ZhenZhuPanel.Show();
                    }), 2f*2, string.Empty);

                    CoinAnimation.GetOne(Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetCoinPositon() + new Vector3(0, 50, 0), itemNumDic[key], true);
                }
            }
        }

        /// <summary>
        /// Plays the catch sound unless the fish died through DianMan or ZhaDan, which are flagged
        /// through SetDianManDead and SetZhaDanDead.
        /// </summary>
        public void FishSound()
        {
            #region shadow 鱼死亡声音
            if (Data.isDianManDead || Data.isZhaDanDead)
            {
                return;
            }
            // The second argument is true only for fish that are neither boss nor CaiJinYu.
            SoundCommon.PlayNo(Data.GetFishSound(), Data.config.IsBoss == 0  &&  Data.config.IsCaiJinYu == 0);
            #endregion
        }

        /// <summary>
        /// Shows flying coins and the gold figure from the saved death position. Amounts depend on
        /// the game mode.
        /// </summary>
        private void JinBi_Zi()
        {
            Vector3 pos = Data.lastDeadPos;

            long coinMultiple = Data.DeadInfo.AddGold;
            long fyBuHuo = Data.DeadInfo.AddGold;

            // Nothing is shown when the server awarded no gold, whatever the mode.
            if (Data.DeadInfo.AddGold == 0)
            {
                return;
            }
            // A friendly match shows the fish multiple as its figure. DaoDanDuoBao shows the
            // multiple times 10000, so a multiple of 25 shows 250000, and that value is also
            // passed to the coin display.
            if (Game.GetOne().isPlayingFriendlyMatch())
            {
                coinMultiple = Data.fishMultiple;//比赛场倍率
            }
            else if (Game.GetOne().isPlayingDaoDanDuoBao()){
                coinMultiple = Data.fishMultiple * 10000;
                fyBuHuo = coinMultiple;
            }
            // A friendly match shows no flying coins. A ZhaDan death shows a single coin.
            if (!Game.GetOne().isPlayingFriendlyMatch())
            {
                if (Data.isZhaDanDead)
                {
                    CoinManager.showCoin(pos, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetCoinPositon(),
                        1, CoinType.JinBi, true);
                }
                else
                {
                    // With a configured CoinNum of 10 or more, two groups of 5 coins are shown,
                    // the first 100 units lower. Below 10, exactly CoinNum coins are shown and any
                    // exception from the display is ignored.
                    int coinNum = Data.config.CoinNum;
                    if (coinNum >= 10)
                    {
                        // 10是震动池的金币数量
                        CoinManager.showCoin(pos + new Vector3(0, -100, 0), Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetCoinPositon(), 5, CoinType.JinBi, true);
                        // 其实震动池出来的 是5个为5个一小组而不是连在一起的
                        CoinManager.showCoin(pos, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetCoinPositon(),
                            5, CoinType.JinBi, Data.DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id, fyBuHuo);
                    }
                    else
                    {
                        try
                        {
                            CoinManager.showCoin(pos, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetCoinPositon(),
                             coinNum, CoinType.JinBi, Data.DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id, fyBuHuo);
                        }catch(Exception){ }
                    }
                }

            }
            // The gold figure appears after 0.5 s. The `this` check skips it if the fish is gone
            // by then.
            if ((Data.DeadInfo != null && Data.DeadInfo.AddGold > 0) ||
                (Game.GetOne().isPlayingFriendlyMatch() && coinMultiple > 0) || (Game.GetOne().isPlayingDaoDanDuoBao() && coinMultiple >0))
            {
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(() =>
                {
                    if (this)
                    {
                        CoinAnimation.GetOne(pos, coinMultiple , Singleton<UserInfoModel>.Instance.IsMyself(this.Data.DeadInfo.UserId));
                    }
                }), 0.5f);
            }
        }

        /// <summary>
        /// Shows the DianMan and YiWangDaJin totals as a large panel for the catching player and as
        /// a small one at another player's cannon. Each else belongs to the inner user check, not
        /// to the type check. A nonzero mainFishTotalGold is shown in place of AddGold.
        /// </summary>
        public void BaoFuLa_YiWangDaJin()
        {
            
            // The DianMan branch does not reset mainFishTotalGold, so when the fish is also
            // YiWangDaJin, that branch sees the same total next.
            if (this.Data.isDianMan())
                if (this.Data.DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id)
                {
                    if (this.mainFishTotalGold != 0)
                    {
                        BaoFuLa.Show(this.mainFishTotalGold);
                    }
                    else
                    {
                        BaoFuLa.Show(this.Data.DeadInfo.AddGold);
                    }
                }
                else
                {
                    if (this.mainFishTotalGold != 0)
                    {
                        BaoFuLa_Xiao.Show(this.mainFishTotalGold, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetFxPos());
                    }
                    else
                    {
                        if (this.Data.DeadInfo.AddGold != 0)
                        {
                            BaoFuLa_Xiao.Show(this.Data.DeadInfo.AddGold, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetFxPos());
                        }
                    }
                }
            // Each YiWangDaJin display sets mainFishTotalGold to 0 after showing it, so a total
            // set through SetMainFishTotalGold is shown once.
            if (this.Data.isYiWangDaJin())
                if (this.Data.DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id)
                {
                    
                    if (this.mainFishTotalGold != 0)
                    {
                        YiWangDaJin.Show(this.mainFishTotalGold);
                        this.mainFishTotalGold = 0;

                    }
                    else
                    {
                        if (this.Data.DeadInfo.AddGold != 0)
                        {
                            YiWangDaJin.Show(this.Data.DeadInfo.AddGold);
                            this.mainFishTotalGold = 0;

                        }
                    }
                }
                else
                {
                    if (this.mainFishTotalGold != 0)
                    {
                        YiWangDaJin_Xiao.Show(this.mainFishTotalGold, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetFxPos());
                        this.mainFishTotalGold = 0;

                    }
                    else
                    {
                        if (this.Data.DeadInfo.AddGold != 0)
                        {
                            YiWangDaJin_Xiao.Show(this.Data.DeadInfo.AddGold, Cannon.GetUserPao((uint)Data.DeadInfo.UserId).GetFxPos());
                            this.mainFishTotalGold = 0;
                        }
                    }
                }
        }

        /// <summary>
        /// Shows the catching player's result panel when the fish is configured for one. A missile
        /// item drop shows an item panel, and otherwise a score panel.
        /// </summary>
        public virtual void ZhuanPan()
        {
            if (this.Data.isShowScorePanel())
            {
                // GetDropsItemId returns 0 when no drop is a DaoDan item, and that leads to the
                // score panel.
                int itemId = GetDropsItemId();
                if (itemId != 0)
                {
                    Cannon.GetUserPao((uint)Data.DeadInfo.UserId).ShowItemPanel(Data.config.FishImage, itemId);
                }
                else
                {
                    // The score follows the same mode rule as JinBi_Zi: the fish multiple in a
                    // friendly match, and the multiple times 10000 in DaoDanDuoBao.
                    long scoreAdd = this.Data.DeadInfo.AddGold;
                    if (Game.GetOne().isPlayingFriendlyMatch())
                    {
                        scoreAdd = this.Data.fishMultiple;
                    }
                    else if (Game.GetOne().isPlayingDaoDanDuoBao())
                    {
                        scoreAdd = this.Data.fishMultiple * 10000;
                    }
                    Cannon.GetUserPao((uint)this.Data.DeadInfo.UserId).ShowScorePanel(scoreAdd, this.Data.config.FishImage, this.Data.getScorePanelLevel());

                    // JinDanHaoLa is queued 4 s later only for the catching player, for a CaiJinYu
                    // fish, once the lottery fish count meets its need, in a JingDian-type game
                    // and not on a DanTou death.
                    if (this.Data.DeadInfo.UserId == Singleton<UserInfoModel>.Instance.Id && Data.config.IsCaiJinYu > 0 && Singleton<ChouJiangModel>.Instance.fish >= Singleton<ChouJiangModel>.Instance.fishNeed && Game.GetOne().isPlayingJingDianType()&& !this.Data.isDanTouDead)
                    {
                        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                            JinDanHaoLa.Show();
                        }), 4f, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Shakes the background only for the catching player's own catch on a shaking fish, and
        /// only when the shake setting is on.
        /// </summary>
        public void ZhenPing()
        {
            bool doShake = this.Data.isShake();
            if (
            doShake && 
            Singleton<UserInfoModel>.Instance.IsMyself(this.Data.DeadInfo.UserId) && SetPanel.GetShakeSwith())
            {
                // Each shake lasts 1.5 s with a strength of 15 on X and Y, at 10 vibrations.
                GameObject.Find("backgroundParent").transform.DOShakePosition(1.5f, new Vector3(15, 15), 10, 90, false, true);
                if (GameObject.Find("backgroundEdge"))
                {
                    GameObject.Find("backgroundEdge").transform.DOShakePosition(1.5f, new Vector3(15, 15), 10, 90, false, true);
                }
                // After the shake, both backgrounds go back to local (0,0,0), in case the shake
                // leaves them off centre.
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(() =>
                {
                    if (this)
                    {
                        GameObject.Find("backgroundParent").transform.localPosition = new Vector3(0, 0, 0);
                        if (GameObject.Find("backgroundEdge"))
                        {
                            GameObject.Find("backgroundEdge").transform.localPosition = new Vector3(0, 0, 0);
                        }
                    }
                }), 1.5f);
            }
        }

        /// <summary>
        /// Merges the server drop list by item id and leaves out id 0. For example, (5,10), (5,3)
        /// and (0,7) give {5: 13}.
        /// </summary>
        Dictionary<int, long> GetDropsItemNum()
        {
            Dictionary<int, long> itemNumDic = new Dictionary<int, long>();
            List<CommonItemNum> itemList = ArrayUtil.GetItemList(this.Data.DeadInfo.Drop);
            foreach (CommonItemNum item in itemList)
            {
                if (item.itemId == 0)
                {
                    continue;
                }
                if (itemNumDic.ContainsKey(item.itemId))
                {
                    itemNumDic[item.itemId] += item.itemNum;
                }
                else
                {
                    itemNumDic[item.itemId] = item.itemNum;
                }
            }
            return itemNumDic;
        }

        /// <summary>
        /// Returns the first nonzero DaoDan item id in the drop list, or 0 when there is none.
        /// </summary>
        int GetDropsItemId()
        {
            int itemId = 0;
            List<CommonItemNum> itemList = ArrayUtil.GetItemList(this.Data.DeadInfo.Drop);
            foreach (CommonItemNum item in itemList)
            {
                if (item.itemId == 0)
                {
                    continue;
                }
                if (ItemID.isDaoDan(item.itemId))
                {
                    itemId = item.itemId;
                    break;
                }
            }
            return itemId;
        }
        #endregion

        /// <summary>
        /// Sets the total that BaoFuLa_YiWangDaJin shows in place of AddGold.
        /// </summary>
        public void SetMainFishTotalGold(long totalGold)
        {
            this.mainFishTotalGold = totalGold;
        }

        public void SetDianManDead(bool isDianMan = true)
        {
            Data.isDianManDead = isDianMan;
        }

        public void SetZhaDanDead(bool isZhaDan = true)
        {
            Data.isZhaDanDead = isZhaDan;
        }
        /// <summary>
        /// Marks a DanTou death. ProcessFishDead replaces AddGold with totalGold and shows the
        /// multiplier when multi is greater than 1.
        /// </summary>
        public void SetDanTouDead(bool isDanTou = true, long totalGold = 0, int multi = 1)
        {
            this.Data.isDanTouDead = isDanTou;
            this.Data.dantouDeadGold = totalGold;
            this.Data.dantouMulti = multi;
        }
        /// <summary>
        /// Cross-fades to the named clip. It does nothing while frozen, when there is no Animation,
        /// when the clip is missing, or when that clip or "dying" is already playing, so a late
        /// "normal" never cuts off the dying animation.
        /// </summary>
        protected virtual void animate(string action)
        {
            if (Data.freezeState)
            {
                return;
            }
            if (m_animation == null)
            {
                return;
            }
            bool isPlaying = m_animation.IsPlaying(action) || m_animation.IsPlaying("dying");
            if (isPlaying)
            {
                return;
            }
            AnimationClip clip = m_animation.GetClip(action);
            if (clip != null)
            {
                m_animation.CrossFade(action);
            }
        }

        /// <summary>
        /// While the boss shield is shown, the hit size is a fixed 350 by 350 in place of the
        /// fish's own size.
        /// </summary>
        public float getFishWidth()
        {
            if (IsBossHD)
            {
                return 350;
            }
            else {   
                return Data.width; 
            }

        }

        public float getFishHeight()
        {
            if (IsBossHD)
            {
                return 350;
            }
            else
            {
                return Data.height;
            }
        }

        public float getFishPosX()
        {
            return GetFishPos().x;
        }

        public float getFishPosY()
        {
            return GetFishPos().y;
        }

        /// <summary>
        /// Removes the layer depth offset that SetFishPath added, so the Z value matches the path
        /// point.
        /// </summary>
        public float getFishPosZ()
        {
            return GetFishPos().z - Data.layer * CfgFishModel.layerZ;
        }

        public float getFishRotation()
        {
            return GetFishCalcRotation();
        }


        /// <summary>
        /// Runs through Invoke from OnAttacked. One saved colour pair is written back to every
        /// material.
        /// </summary>
        protected void recoverNormal()
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    needChangeRenderer[i].materials[j].SetColor("_Color", oldColor);
                    if (needChangeRenderer[i].materials[j].shader.name == "Standard")
                    {
                        needChangeRenderer[i].materials[j].SetColor("_EmissionColor", emissionColor);
                    }
                }
            }
        }
        /// <summary>
        /// Tints every material of the changeable renderers for 0.5 s. The colour is saved only
        /// when it differs from the tint, so a second hit inside the 0.5 s does not save the tint
        /// as the original.
        /// </summary>
        public virtual void OnAttacked(Vector3 baozhaPos = new Vector3())
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    Color newColor = ColorUtil.GetColorByString("FF8B8BFF");
                    Color oldColor = needChangeRenderer[i].materials[j].GetColor("_Color");
                    if (oldColor != newColor)
                    {
                        this.oldColor = oldColor;
                    }
                    needChangeRenderer[i].materials[j].SetColor("_Color", newColor);
                    if (needChangeRenderer[i].materials[j].shader.name == "Standard")
                    {
                        Color emissionColor = needChangeRenderer[i].materials[j].GetColor("_EmissionColor");
                        if (emissionColor != newColor)
                        {
                            this.emissionColor = emissionColor;
                        }
                        needChangeRenderer[i].materials[j].SetColor("_EmissionColor", newColor);
                    }
                }
            }
            // Cancelling the pending restore before a new Invoke restarts the 0.5 s timer on each
            // hit.
            CancelInvoke("recoverNormal");
            Invoke("recoverNormal", 0.5f);
        }
        /// <summary>
        /// These are single values shared by all renderers and materials, so the last one saved is
        /// what recoverNormal restores on every one of them.
        /// </summary>
        protected Color oldColor;
        protected Color emissionColor;
        /// <summary>
        /// CalcUtil.isRandomDo picks either no hit animation or one of the two hit clips. Either
        /// way, "normal" is requested again after 1 s.
        /// </summary>
        public virtual void animateAttacked()
        {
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
            StartCoroutine(lateAnimateNormal(1));
        }
        /// <summary>
        /// The shadow is turned back on with the normal animation. animate ignores this request
        /// while "dying" is playing.
        /// </summary>
        public virtual IEnumerator lateAnimateNormal(float time)
        {
            yield return new WaitForSeconds(time);
            if (spriteShadow != null)
            {
                spriteShadow.SetActive(true);
            }
            animate("normal");
        }

        /// <summary>
        /// The shadow is hidden for the death.
        /// </summary>
        public virtual void animateDying()
        {
            if (this.spriteShadow != null)
            {
                spriteShadow.SetActive(false);
            }
            animate("dying");
        }

        /// <summary>
        /// Plays "cute" and returns to "normal" after 1.5 s.
        /// </summary>
        public virtual void animateCute()
        {
            animate("cute");

            StartCoroutine(lateAnimateNormal(1.5f));
        }

        /// <summary>
        /// Attaches a vortex effect at the fish's origin. _init destroys it if the fish is later
        /// reused from the pool.
        /// </summary>
        public void addZhaoHuanXuanWo()
        {
            GameObject prefab = ResManager.Load(ResPrefabEnum.ZhaoHuanXuanWo);
            GameObject obj = GameObject.Instantiate(prefab) as GameObject;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.SetParent(this.transform);
            obj.transform.localPosition = Vector3.zero;
            // The model child "Fish" is hidden and shown again 0.4 s later through the global task
            // queue.
            GameObject ffff = transform.Find("Fish").gameObject;
            ffff.SetActive(false);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                ffff.SetActive(true);
            }), 0.4f, string.Empty);
        }
    }
}
