/*
 * Boss fish built on FishBase that draws through a Spine skeleton under a child named "Fish".
 * _init takes the skeleton from the first renderer, offsets the child by fish type, and sets the
 * sorting order to 200 minus the layer. Each update turns the child to face its horizontal motion.
 * On a hit, the renderers are briefly tinted through a MaterialPropertyBlock. When ZhuanPan runs,
 * BaoJiPanel is shown for special rewards.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// Boss
    /// </summary>
    public class MonsterBase : FishBase
    {
        private SkeletonAnimation spineAnimation;
        private MaterialPropertyBlock mpb;

        /// <summary>
        /// Local offset of the "Fish" child for each fish type. Types not listed keep the prefab
        /// position.
        /// </summary>
        Dictionary<int,Vector3> fishVector3s = new Dictionary<int, Vector3>()
        {
            {1312,new Vector3(0,88,0)}, //梭鱼-猛鬼
            {1314,new Vector3(0,63,0)}, //沙鱼-猛鬼
            {1313,new Vector3(0,95,0)}, //金枪鱼-猛鬼
            {1311,new Vector3(0,55,0)}, //鲨鱼-猛鬼
            {1306,new Vector3(0,36,0)}, //美人鱼-箭鱼
            {1305,new Vector3(0,36,0)}, //锤头鲨-箭鱼
            {1310,new Vector3(0,50,0)}, //鲂鱼-箭鱼
            {1303,new Vector3(0,29,0)}, //黄金鲤-箭鱼
            {1307,new Vector3(0,36,0)}, //红魔-箭鱼
            {1309,new Vector3(0,40,0)}, //虎鲸-箭鱼
            {1302,new Vector3(0,39,0)}, //海马-箭鱼
            {1301,new Vector3(0,26,0)}, //热带-箭鱼
            {1304,new Vector3(0,34,0)}, //黄金鲨-箭鱼
            {1308,new Vector3(0,47,0)} //小丑-箭鱼
        };


        protected override void _init()
        {

            //根据需要改变渲染层
            spineAnimation = needChangeRenderer[0].GetComponent<SkeletonAnimation>(); 
            transform.Find("Fish").gameObject.SetActive(true);

            if (fishVector3s.ContainsKey(Data.type))
            {
                transform.Find("Fish").localPosition =fishVector3s[Data.type];
            }

            // The child is enabled and moved before base._init. Sorting order and scale are
            // applied after it, so any value the base sets for them is replaced.
            base._init();

            // Higher layers sort lower: layer 5 gives order 195 and layer 20 gives 180.
            needChangeRenderer[0].sortingOrder = 200 - Data.layer;


            gameObject.transform.localScale = Vector3.one;

            //为MaterialPropertyBlock赋值可以少调用些SetMat
            mpb = new MaterialPropertyBlock();
        }

        /// <summary>
        /// The base path setup runs with Data.layer at 0. The real layer is then restored so
        /// sorting still uses it.
        /// </summary>
        protected override void SetFishPath()
        {
            var layer = Data.layer;
            Data.layer = 0;
            base.SetFishPath();
            Data.layer = layer;
        }

        /// <summary>
        /// The action argument is not used. It loops the animation named by the config's FishImage
        /// if the skeleton has one, otherwise the skeleton's first animation.
        /// </summary>
        protected override void animate(string action)
        {
            spineAnimation.enabled = true;
            var animations = spineAnimation.skeleton.data.Animations.ToArray();

            var hasAnimation = false;
            for (int i = 0; i < animations.Length; i++)
            {
                if (animations[i].Name == Data.config.FishImage)
                {
                    hasAnimation = true;
                }
            }

            spineAnimation.state.SetAnimation(0, hasAnimation ? Data.config.FishImage : animations[0].Name, true);
        }

        /// <summary>
        /// Stops the Spine animation after the base freeze; animate re-enables it.
        /// </summary>
        public override void FreezeSelf()
        {
            base.FreezeSelf();
            spineAnimation.enabled = false;
        }

        /// <summary>
        /// Only hides the visible child and does not call the base dying behaviour.
        /// </summary>
        public override void animateDying()
        {
            transform.Find("Fish").gameObject.SetActive(false);
        }

        /// <summary>
        /// 通知flow重置fish的层级
        /// </summary>
        protected override void SetFishLayer()
        {
            needChangeRenderer[0].sortingOrder = 200 - Data.layer;
        }

        /// <summary>
        /// The reward-panel coroutine is started before base.ZhuanPan runs.
        /// </summary>
        public override void ZhuanPan()
        {
            StartCoroutine(BaoJi());
            base.ZhuanPan();
        }
        public IEnumerator BaoJi()
        {   
            //特殊奖励
            if (!string.IsNullOrEmpty(Data.DeadInfo.SpecialStr) && Data.DeadInfo.SpecialStr != "1")
            {
                // An empty SpecialStr or "1" shows no panel. Any other value is passed along with
                // the UserId.
                BaoJiPanel.Show(Data.DeadInfo.SpecialStr, Data.DeadInfo.UserId);
            }

            // The coroutine ends after this 0.5 s wait, and nothing follows it.
            yield return new WaitForSeconds(0.5f);
        }
        public override  void FishDead(Msg.ReportCatchFish fishInfo)
        {  
            base.FishDead(fishInfo);
        }
        public override void OnAttacked(Vector3 baozhaPos = default(Vector3))
        {
            //开始变色
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int k = 0; k < needChangeRenderer[i].materials.Length; k++)
                {
                    // Each material's _Color is compared with the fixed hit tint, and any that
                    // differs is stored in normalColor. That means the last differing material's
                    // color is the one restored.
                    Color color = ColorUtil.GetColorByString("FF8B8BFF");
                    Color color1 = needChangeRenderer[i].materials[k].GetColor("_Color");
                    if (color1 !=color)
                    {
                        normalColor = color1;
                    }
                    mpb.SetColor("_Color", color);
                    needChangeRenderer[i].SetPropertyBlock(mpb);
                }
            }
            //变色结束
            CancelInvoke("recoverNormal_1");
            // Cancelling then rescheduling keeps the tint on until 0.5 s after the most recent
            // hit.
            Invoke("recoverNormal_1", 0.5f);
        }
        protected Color normalColor = new Color();
        /// <summary>
        /// Puts normalColor back on every renderer through the same property block.
        /// </summary>
        protected void recoverNormal_1()
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int k = 0; k < needChangeRenderer[i].materials.Length; k++)
                {
                    mpb.SetColor("_Color", normalColor);
                    needChangeRenderer[i].SetPropertyBlock(mpb);
                }
            }
        }

        /// <summary>
        /// x from the previous update, used to tell which way the boss moved.
        /// </summary>
        private float lastX = 0;
        protected override void SubClassUpdate()
        {
            if (!Data.freezeState)
            {
                // If x fell since the last update, the child is set to rotation 0. If x rose or
                // stayed the same, it is turned 180° about Y. Nothing changes while frozen.
                if (lastX > transform.localPosition.x)
                {
                    lastX = transform.localPosition.x;
                    transform.Find("Fish").localEulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
              
                    lastX = transform.localPosition.x;
                    transform.Find("Fish").localEulerAngles = new Vector3(0, 180, 0);
                }
            }
           
        }
        
    }
}
