/*
 * Drives a single world-boss fish. Create instantiates the prefab at (960, 540) under the
 * underwater node and registers it under the fixed id fishId with the world-boss controller, the
 * speech panel, FishManager and every region map. Start converts the waypoint table and starts a
 * 15 s timer that picks the "normal" or "cute" clip at random. Move, once called, walks the
 * waypoints in a loop that reschedules itself. The boss leaves through KuaiPao (swims off-screen),
 * XiaoShi (vanish effect) or Dead (plays "dying"); XiaoShi and Dead undo the fish registrations,
 * and KuaiPao and Dead swap the background afterwards.
 */
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using UnityEngine;
using System.Collections.Generic;
using System;
using Demo.Common.Model;
using DevelopEngine;

namespace SOLMEREN.WorldBoss
{
    public class RenYuHuangHou:FishBase
    {

        /// <summary>
        /// Shown together with xin while the "cute" clip plays, and hidden whenever the boss goes
        /// back to "normal".
        /// </summary>
        public GameObject Tuxinxin;
        public GameObject xin;
        /// <summary>
        /// Only the length of this array is read: it is where Move wraps index back to 0, so it
        /// must not exceed the four entries of vector.
        /// </summary>
        public Transform[] trans = new Transform[4];
        /// <summary>
        /// Objects that Dead switches on alongside the "dying" clip.
        /// </summary>
        public GameObject[] dead;
        /// <summary>
        /// Fixed key for every registration: the FishManager entry, fishMapList and each region
        /// map. A second boss created before the first is removed would use the same key.
        /// </summary>
        public static int fishId = 1000000;
        public GameObject mXiaoShi;
        /// <summary>
        /// index is the waypoint Move is heading to; next is the one after it and is used only to
        /// choose the facing on arrival.
        /// </summary>
        private int index = 0, next;
        /// <summary>
        /// Set by KuaiPao. It stops the next Move pass and lets the delayed background swap in
        /// KuaiPao run.
        /// </summary>
        private bool isKuaiPao;
        /// <summary>
        /// Four waypoints, each offset from (960, 540), the local position Create gives the boss.
        /// Start rewrites them in place through PositionUtil.PositionTransform, so each instance
        /// converts its own copy once.
        /// </summary>
        private Vector3[] vector =
        {new Vector3(-531, -29)+ new Vector3(960, 540),
        new Vector3(-531, 147)+ new Vector3(960, 540),
        new Vector3(537, 147)+ new Vector3(960, 540),
        new Vector3(537, -47)+ new Vector3(960, 540)};
        /// <summary>
        /// Euler angles for the "Fish" child. Move uses entry 3 when heading to a smaller x, entry
        /// 1 for a larger x, and entry 0 when x stays within 10 units.
        /// </summary>
        private Vector3[] rotation =
        {
        new Vector3(0,-179),
        new Vector3(22,-225,-15),
        new Vector3(0,-179),
        new Vector3(22,-145,15),
        };
        /// <summary>
        /// Leg duration in seconds, rewritten by every Move pass; see the trace there.
        /// </summary>
        float time = 5;

        /// <summary>
        /// The two exit points that KuaiPao chooses between.
        /// </summary>
        Vector3 Leave_1 = new Vector3(2300, 100, 0);
        Vector3 Leave_2 = new Vector3(-2300, 100, 0);
        /// <summary>
        /// Start calls this before doing anything else.
        /// </summary>
        protected override void _init()
        {
            Data.width = 400;
            Data.height = 400;
        }
        /// <summary>
        /// Needs the prefab to carry a FishBase component and needs WorldBossController.Instance
        /// and FishManager.Instance to exist. If the underwater node is missing, it returns before
        /// instantiating and nothing is registered.
        /// </summary>
        public static void Create()
        {
            //1. Get Obj
            GameObject objPrefab = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), "Fish_RenYuWangHou"));

            //2. Get Parent
            var UnderWaterGo = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water/UnderWater");
            if (UnderWaterGo == null)
            {
                return;
            }
            GameObject go = GameObject.Instantiate (objPrefab, UnderWaterGo.transform);
			// Instantiate has already parented the copy. The position (960, 540) is the same
			// offset the waypoint table is built from.
			go.transform.parent = UnderWaterGo.transform;
			go.transform.localPosition = new Vector3 (960, 540);
           
            //加入鱼管理器

            WorldBossController.Instance.SetMoXing(go);
            WordBossSpeechPanel.SetBoss(go.transform);
            // The id and config flags are set before the fish is handed to FishManager, so it is
            // registered with them already in place.
            var currFish = go.GetComponent<FishBase>();
            currFish.Data.id = fishId;
            currFish.Data.config.LockSign = 1;
            currFish.Data.config.IsBoss = 1;
            currFish.Data.config.FishType = 800;
            FishManager.Instance.AddFish(currFish);
            FishManager.Instance.AddFishMapList(fishId);
            // The fish goes into every region map under fishId; XiaoShi and Dead remove it from
            // each map again.
            for (int i = 0; i < FishBase.g_fishQuYuMap.Length; i++) {
                FishBase.g_fishQuYuMap[i][fishId] = currFish;
            }	
		}

        /// <summary>
        /// InvokeRepeating fires PlayAim at once and then every 15 s until OnDestroy cancels it.
        /// The hearts follow whichever clip the prefab starts with. The rotation tween is pinned to
        /// rotation[0], so the first turn in Move starts from that angle.
        /// </summary>
        void Start()
        {
            _init();
            InvokeRepeating("PlayAim", 0f, 15f);
            for (int i = 0; i < vector.Length; i++) {
                vector[i] = PositionUtil.PositionTransform(vector[i]);
            }
            if (m_animation.IsPlaying("cute"))
            {
                Tuxinxin.SetActive(true);
                xin.SetActive(true);
            }
            else
            {
                Tuxinxin.SetActive(false);
                xin.SetActive(false);
            }

            TweenRotation Re = transform.Find("Fish").GetComponent<TweenRotation>();
            Re.from = rotation[0];
            Re.to = rotation[0];
        }

        /// <summary>
        /// When "cute" reaches 99% of its length, this switches back to "normal" and hides the
        /// hearts. PlayAim's delayed pick can fire at the same moment.
        /// </summary>
        void Update()
        {
            if (this && AnimationStillPlaying("cute"))
            {
	            Tuxinxin.SetActive(false);
	            xin.SetActive(false);
                m_animation.Play("normal");
            }
        }

        /// <summary>
        /// Heads for vector[index]. When the leg time has passed, it turns toward next, advances
        /// index and calls itself again. One call therefore keeps the boss circling until KuaiPao
        /// sets isKuaiPao or the object is destroyed. Calling it while a loop is running starts a
        /// second loop.
        /// </summary>
        public void Move()
        {
            if (!isKuaiPao)
            {
                // trans.Length sets the wrap point, so with four entries index runs 0, 1, 2, 3, 0.
                if (index >= trans.Length)
                {
                    index = 0;
                }
                next = index + 1;
                if (next >= trans.Length) {
                    next = 0;
                }
                Vector3 temp=Vector3.zero;

                // The ±10 band treats near-equal x as straight ahead. For example, with the raw
                // table x values 429 and 1497 (entries 1 and 2), 429 < 1487, so rotation[1] is
                // chosen.
                if (vector[index].x > vector[next].x + 10F)
                {
                    temp = rotation[3];
                }
                else if (vector[index].x < vector[next].x - 10F)
                {
                    temp = rotation[1];
                }
                else
                {
                    temp = rotation[0];
                }

                // Trace from time = 5: index 0 is even, giving 10; index 1 is odd and 10 ≠ 5,
                // giving 5; index 2 gives 10 and index 3 gives 5, and after the wrap the pattern
                // repeats, so legs alternate 10 s and 5 s. The same value is both the tween length
                // and the delay before the next pass.
                time = (index % 2 != 0 ? (time == 5 ? time : time / 2) : time * 2);
                TweenUtil.TweenMove(gameObject, transform.localPosition, vector[index], time, 0, UITweener.Style.Once);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
					// The queued task can outlive the boss, so it checks that the component still
					// exists. The turn is applied on arrival, from the last target angle to the
					// new one.
					if (this) {
                        
                        if (temp != Vector3.zero)
                        {
                            TweenRotation Re = gameObject.transform.Find("Fish").GetComponent<TweenRotation>();
                            Re.from = Re.to;
                            Re.to = temp;
                            Re.ResetToBeginning();
                            Re.PlayForward();
                        }
                        index++;
                        Move();
					}
                }), time);		
            }
        }

        /// <summary>
        /// Flees to whichever exit point (±2300, 100) is closer, destroys the object at 4 s, then
        /// fades in the "Background" child 2 s later. type is not read here.
        /// </summary>
        public void KuaiPao(int type)
        {
            isKuaiPao = true;
            // Removing the TweenPosition stops the leg Move started. The exit tween is queued 0.1
            // s later, after Unity has carried out this deferred Destroy.
            Destroy(gameObject.GetComponent<TweenPosition>());
            // Ties go to Leave_1 because the comparison is strict.
            Vector3 temp = Vector3.Distance(transform.localPosition, Leave_1) > Vector3.Distance(transform.localPosition, Leave_2) ? Leave_2 : Leave_1;
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    TweenUtil.TweenMove(gameObject, transform.localPosition, temp, 4.0F, 0, UITweener.Style.Once);
                }
            }), 0.1f); ;
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    Destroy(gameObject);
                    //开启换图面板
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                    {
                        // This inner task runs after the object has been destroyed and has no this
                        // check. isKuaiPao was set at the top and can still be read, so the
                        // condition holds.
                        if (isKuaiPao)
                        {
                            HuanTuQiPaoPanel.Show();
                            GameObject backgroundParent = GameObject.Find("backgroundParent");
                            // Every child of backgroundParent fades from 1 to 0 over 3 s.
                            // Background is then switched on as near-transparent white and faded
                            // to full alpha over the same 3 s. Dead repeats these steps. The
                            // object named "backgroundParent" must exist.
                            for (int i = 0; i < backgroundParent.transform.childCount; i++)
                            {
                                TweenUtil.TweenAlpha(backgroundParent.transform.GetChild(i).gameObject, 1, 0, 3f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                            }
                            GameObject background = backgroundParent.transform.Find("Background").gameObject;
                            background.SetActive(true);
                            background.GetComponent<UITexture>().color = ColorUtil.GetColorByString("FFFFFF01");
                            TweenUtil.TweenAlpha(background, 0, 1, 3f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                        }
                    }), 2f);
                }
            }),4f);
        }


        /// <summary>
        /// Clearing mRenYuMoXing makes WordBossSpeechPanel.Show return early once the boss is gone.
        /// </summary>
        void OnDestroy()
        {
			CancelInvoke("PlayAim");
            WorldBossController.Instance.mRenYuMoXing = null;
        }



        /*播放 normal   cute  两个动作*/
        public void PlayAim()
        {
            // Records the clip playing now; if several are playing, the last one enumerated wins,
            // and if none is playing the name stays empty. The random pick waits until that clip
            // reaches 99% of its length. Once the component or its Animation is gone, the
            // condition returns false and no pick is made.
            string animationName = String.Empty;
            foreach (AnimationState p in m_animation)
            {
                if (m_animation.IsPlaying(p.name))
                {
                    animationName = p.name;
                }
            }
            DelayedTask.Instance.AddDelayedTask(delegate
            {
                System.Random _random = new System.Random();
                // Next(0, 2) returns 0 or 1, so each clip has an even chance, and the hearts
                // follow the chosen clip.
                int _rand = _random.Next(0, 2);
                
                if (_rand == 0)
                {
                    m_animation.Play("normal");
                    Tuxinxin.SetActive(false);
                    xin.SetActive(false);
                }
                else if (_rand == 1)
                {
                    m_animation.Play("cute");
                    Tuxinxin.SetActive(true);
                    xin.SetActive(true);
                }
                else
                {
                    Tuxinxin.SetActive(false);
                    xin.SetActive(false);
                    m_animation.Play("normal");
                }
            }, delegate { return this && m_animation ? AnimationStillPlaying(animationName) : false; });

        }
        /// <summary>
        /// True only when the clip is playing and its normalizedTime is at least 0.99, that is, at
        /// or past the end of a pass, not merely playing.
        /// </summary>
        bool AnimationStillPlaying(string animationName)
        {
            return m_animation.IsPlaying(animationName) && m_animation[animationName].normalizedTime >= 0.99f;
        }

        /// <summary>
        /// No damage is taken while WorldBossController reports IsHunDun. The explosion position is not
        /// passed on.
        /// </summary>
        public override void OnAttacked(Vector3 baozhaPos)
        {
            if (WorldBossController.Instance.IsHunDun)
            {
                return;
            }
            base.OnAttacked(default(Vector3));

        }

        /// <summary>
        /// Empty override, so freeze requests do nothing to this fish.
        /// </summary>
        public override void FreezeSelf()
        {
        }

        /// <summary>
        /// Timed vanish. The effect shows at once. At 0.7 s the "Fish" child starts its scale tween
        /// and "Renyuwanghou-Dun" is hidden. At 1 s "Fish" is hidden. At 1.5 s the effect is
        /// hidden, types 1 and 3 trigger ShowWorldBossLeave, the fish is unregistered as in Dead,
        /// and the object is destroyed.
        /// </summary>
        public void XiaoShi(int type)
        {
            mXiaoShi.SetActive(true);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                Global.FindChild<TweenScale>(transform, "Fish").enabled = true;
                Global.FindChild(transform, "Renyuwanghou-Dun").SetActive(false);
            }), 0.7f);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                Global.FindChild(transform, "Fish").SetActive(false);
            }), 1f);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                mXiaoShi.SetActive(false);
                if (type == 1 || type == 3)
                {
                    WorldBossController.Instance.ShowWorldBossLeave(type);
                }
                FishManager.Instance.RemoveFish(fishId);
                FishManager.Instance.fishMapList.Remove(fishId);
                //从鱼遍历列表中移除
                for (int i = 0; i < FishBase.g_fishQuYuMap.Length; i++)
                {
                    FishBase.g_fishQuYuMap[i].Remove(fishId);
                }	
                Destroy(gameObject);
            }), 1.5f);
        }

        /// <summary>
        /// Unregisters the fish at once while the "dying" clip and the dead objects play. After 2 s
        /// it destroys the boss and swaps the background as KuaiPao does, here without the
        /// isKuaiPao condition.
        /// </summary>
        public void Dead()
        {
            m_animation.Play("dying");
            for (int i = 0; i < dead.Length; i++)
            {
                dead[i].SetActive(true);
            }
            FishManager.Instance.RemoveFish(fishId);
            FishManager.Instance.fishMapList.Remove(fishId);
            //从鱼遍历列表中移除
            for (int i = 0; i < FishBase.g_fishQuYuMap.Length; i++)
            {
                FishBase.g_fishQuYuMap[i].Remove(fishId);
            }	
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    Destroy(gameObject);
                    HuanTuQiPaoPanel.Show();
                    GameObject backgroundParent = GameObject.Find("backgroundParent");
                    for (int i = 0; i < backgroundParent.transform.childCount; i++)
                    {
                        TweenUtil.TweenAlpha(backgroundParent.transform.GetChild(i).gameObject, 1, 0, 3f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                    }
                    GameObject background = backgroundParent.transform.Find("Background").gameObject;
                    background.SetActive(true);
                    background.GetComponent<UITexture>().color = ColorUtil.GetColorByString("FFFFFF01");
                    TweenUtil.TweenAlpha(background, 0, 1, 3f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                }
            }), 2f);
        }
    }
}
