using Demo.Common.View;
using Demo.ShuiHuZhuan.Model;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 盒盖动画的控制封装
    /// </summary>
    public class HeGuanPanel : MonoBehaviour
    {
        /// <summary>
        /// 盒盖预制件上索的精灵组件的引用
        /// </summary>
        public GameObject animateSprite;

        /// <summary>
        /// 动画播放速率
        /// </summary>
        static int constFramePerSec = 10;


        /// <summary>
        /// Has no body; DiceGame still calls it at each idle point, so adding an animation here
        /// affects all of them.
        /// </summary>
        public void PlayMo()
        {
        }

        /// <summary>
        /// 播放 摇 动画
        /// </summary>
        public void PlayYao()
        {
            SoundSHZ.PlaySound("bibei_yaoshaizi", 0.8f);
        }


        public void PlayDaKai()
        {
        }

        /// <summary>
        /// 播放 哭 动画
        /// </summary>
        public void PlayKu()
        {
            // Ku and Nu play the same sound. DiceGame calls one of them when the player wins, and
            // KaiXin when the player loses.
            SoundSHZ.PlaySound("bibei_win",0);
        }

        /// <summary>
        /// 播放 开心 动画
        /// </summary>
        public void PlayKaiXin()
        {
            SoundSHZ.PlaySound("bibei_lost",0);
        }



        /// <summary>
        /// 播放 怒 动画
        /// </summary>
        public void PlayNu()
        {
            SoundSHZ.PlaySound("bibei_win",0);
        }

        /// <summary>
        /// 动态删除本界面上的序列帧动画
        /// </summary>
        public void StopAnimate()
        {
            PlaySequenceFrameOld.RemoveAnimateCom(this.animateSprite);
        }
    }
}
