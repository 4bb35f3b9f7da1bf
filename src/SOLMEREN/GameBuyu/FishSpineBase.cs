/*
 * FishSpineBase is a FishBase variant drawn by a Spine SkeletonAnimation on its first renderer. It
 * maps generic action names onto the skeleton's animations, and freezing stops the animation. On a
 * hit it tints every renderer red through a shared MaterialPropertyBlock for half a second. It
 * also sets the sorting order from the fish layer, and each frame it flips the "Fish" child
 * according to horizontal movement.
 */
using SOLMEREN.Lib;
using Msg;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class FishSpineBase : FishBase
    {

        private SkeletonAnimation spineAnimation;
        private MaterialPropertyBlock mpb;
        protected override void _init()
        {
            // The animation component is fetched before base._init runs.
            spineAnimation = needChangeRenderer[0].GetComponent<SkeletonAnimation>();

            transform.Find("Fish").gameObject.SetActive(true);

            base._init();

            needChangeRenderer[0].sortingOrder = 1;
            gameObject.transform.localScale = Vector3.one;

            // The property block is created only here, so OnAttacked and recoverNormal_1 depend on
            // _init having run.
            mpb = new MaterialPropertyBlock();
        }

        protected override void animate(string action)
        {
            // The name "dying" maps to "dead" and "normal" maps to "idle".
            if (action == "dying")
            {
                action = "dead";
            }
            if (action == "normal") { action = "idle"; }
            spineAnimation.enabled = true;

            Spine.Animation[] ss = spineAnimation.skeleton.data.Animations.ToArray();
            bool flag = false;
            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i].Name == action)
                {
                    flag = true;
                }
            }
            // A name the skeleton lacks falls back to "idle". For example, an absent "swim" plays
            // idle; only idle is set to loop.
            action = flag ? action : "idle";
            spineAnimation.state.SetAnimation(0, action, action == "idle" ? true : false);
        }

        public override void FreezeSelf()
        {
            base.FreezeSelf();
            // Disabling the component after the base freeze stops the skeleton from advancing.
            spineAnimation.enabled = false;
        }

        protected override void SetFishLayer()
        {
            // A higher layer value gives a lower sorting order; for example, layer 5 gives 195.
            needChangeRenderer[0].sortingOrder = 200 - Data.layer;
        }

        public override void ZhuanPan()
        {
            // BaoJi shows BaoJiPanel when SpecialStr is non-empty and not "1"; the half-second
            // wait after it has nothing following it.
            StartCoroutine(BaoJi());
            base.ZhuanPan();

        }

        public IEnumerator BaoJi()
        {
            if (!string.IsNullOrEmpty(Data.DeadInfo.SpecialStr) && Data.DeadInfo.SpecialStr != "1")
            {
                BaoJiPanel.Show(Data.DeadInfo.SpecialStr, Data.DeadInfo.UserId);
            }
            yield return new WaitForSeconds(0.5f);

        }

        public override void FishDead(ReportCatchFish fishInfo)
        {
            base.FishDead(fishInfo);
        }

        public override void OnAttacked(Vector3 baozhaPos = new Vector3())
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    // The original colour is saved to oldColor only when it is not already the hit red,
                    // so repeated hits still restore the true colour.
                    Color red = ColorUtil.GetColorByString("FF8B8BFF");
                    Color color = needChangeRenderer[i].materials[j].GetColor("_Color");
                    if (color != red)
                    {
                        oldColor = color;
                    }

                    mpb.SetColor("_Color", red);

                    needChangeRenderer[i].SetPropertyBlock(mpb);
                }
            }
            // Cancelling before re-invoking restarts the timer, so rapid hits keep the fish red
            // until 0.5 seconds after the last hit.
            CancelInvoke("recoverNormal_1");
            Invoke("recoverNormal_1", .5f);
        }

        protected void recoverNormal_1()
        {
            for (int i = 0; i < needChangeRenderer.Length; i++)
            {
                for (int j = 0; j < needChangeRenderer[i].materials.Length; j++)
                {
                    // Writing oldColor into the shared block undoes the red tint on every
                    // renderer.
                    mpb.SetColor("_Color", oldColor);
                    needChangeRenderer[i].SetPropertyBlock(mpb);
                }
            }
        }

        float lastX;
        protected override void SubClassUpdate()
        {
            // A frozen fish keeps its current facing.
            if (!Data.freezeState)
            {
                // Moving left gives 0 degrees of Y rotation; moving right or standing still gives
                // 180.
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
