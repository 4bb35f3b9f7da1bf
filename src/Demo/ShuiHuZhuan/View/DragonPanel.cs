/*
 * Plays the dragon sequence-frame animation and sound. After a queued delay of 2 it hides itself
 * and activates the BonusLightPanel on the controller's bonus game object.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using UnityEngine;
/// <summary>
/// 飞龙特效界面控制
/// </summary>

namespace Demo.ShuiHuZhuan.View
{
    public class DragonPanel : MonoBehaviour
    {

        public GameObject spriteAnimate;

        static DragonPanel Instance;
        // Use this for initialization

        void Start()
        {
            Instance = this.gameObject.GetComponent<DragonPanel>();
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            PlaySequenceFrameOld.GetAnimateCom(this.spriteAnimate).Play();
            SoundSHZ.PlaySound("laohuji_feilong", 0f);
            // EnterBonus runs later from the global task queue, so Show returns at once.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(EnterBonus), 2f);
        }

        void EnterBonus()
        {
            this.Hide();
            ShuiHuZhuanController.Instance.panelBonusGame.GetComponent<BonusLightPanel>().BonusActive();
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
