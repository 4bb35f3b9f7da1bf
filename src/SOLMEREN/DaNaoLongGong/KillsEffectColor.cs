/*
 * Recolors a kill's flash and bomb particle effects to match the hero behind it. ChooseHeroColor
 * records whether the special bomb parts are used, activates the flash effect and colors its
 * parts. SetKillBombColor colors the bomb parts. Each part is found by child name under its
 * effect, and its color string is converted by ColorUtil. A hero other than lijing, nezha or
 * dasheng changes nothing, so earlier colors remain.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.DaNaoLongGong
{
    public class KillsEffectColor : MonoBehaviour
    {
        public GameObject effect_flash;
        public GameObject[] flash_01234;
        public GameObject effect_bomb;
        public GameObject bomb_special;//之所以为恍惚孩这个物体决定颜色是其中有两个shurry着色器的ParticleSystemRenderer不好添加颜色...
        /// <summary>
        /// Set by ChooseHeroColor and read by SetKillBombColor, so the flash call must come first
        /// for the bomb to follow the caller's choice; it starts true.
        /// </summary>
        bool isSpecial = true;

        public void ChooseHeroColor(HeroicSkills hero,bool isS = true)
        {
            this.isSpecial = isS;
            // Only the flash object is activated here; nothing in this class activates
            // effect_bomb.
            effect_flash.SetActive(true);
            SetKillFlashColor(hero);
        }

        /// <summary>
        /// 设置闪光弹颜色
        /// </summary>
        /// <param name="heroType">英雄类型</param>
        private void SetKillFlashColor(HeroicSkills heroType)
        {
            // Each hero case sets the same five parts, so a new hero needs all five colors or it
            // keeps the previous hero's values.
            switch (heroType)
            {
                case HeroicSkills.lijing:
                    Set01020304Color("B2D2FFFF");
                    Setglow01Color("092149FF");
                    Setglow02Color("13225AFF");
                    SetbianColor("74B4FFFF");
                    Setdian_shouColor("5293ECFF");
                    break;
                case HeroicSkills.nezha:
                    Set01020304Color("FFB2B2FF");
                    Setglow01Color("2F0A0AFF");
                    Setglow02Color("360E0EFF");
                    SetbianColor("FF3838FF");
                    Setdian_shouColor("D03A3AFF");
                    break;
                case HeroicSkills.dasheng:
                    Set01020304Color("FFD527FF");
                    Setglow01Color("262207FF");
                    Setglow02Color("3E380CFF");
                    SetbianColor("FFE138FF");
                    Setdian_shouColor("BD9F3CFF");
                    break;
                default:
                    break;
            }
        }

        private void Set01020304Color(string color)
        {
            for (int i = 0; i < flash_01234.Length; i++)
            {
                // Every entry of flash_01234 gets the same color.
                flash_01234[i].transform.GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
            }
        }

        private void Setglow01Color(string color)
        {
            // Transform.Find with a plain name searches only direct children, so glow01 must sit
            // directly under effect_flash.
            effect_flash.transform.Find("glow01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setglow02Color(string color)
        {
            effect_flash.transform.Find("glow02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void SetbianColor(string color)
        {
            effect_flash.transform.Find("bian").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setdian_shouColor(string color)
        {
            effect_flash.transform.Find("dian_shou").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }


        /// <summary>
        /// 设置炸弹颜色
        /// </summary>
        /// <param name="heroType">英雄类型</param>
        public void SetKillBombColor(HeroicSkills heroType)
        {
            // Bomb colors follow the same pattern, and in each case ray02, ray03 and xuanwo get
            // the same color as ray01.
            switch (heroType)
            {
                case HeroicSkills.lijing:
                    Setkuang01Color("74B4FFFF");
                    Setkuang02Color("699CFFFF");
                    Setkuang03Color("7699FFFF");
                    Setbombglow01Color("52A9FFFF");
                    SetdianColor("22C8FFFF");
                    Setray01Color("0076FFFF");
                    Setray0203xuanwoColor("0076FFFF");
                    break;

                case HeroicSkills.nezha:
                    Setkuang01Color("FF3838FF");
                    Setkuang02Color("FF3838FF");
                    Setkuang03Color("FF7676FF");
                    Setbombglow01Color("FF2222FF");
                    SetdianColor("FF4545FF");
                    Setray01Color("FF3535FF");
                    Setray0203xuanwoColor("FF3535FF");
                    break;
                case HeroicSkills.dasheng:
                    Setkuang01Color("FFE138FF");
                    Setkuang02Color("FFE138FF");
                    Setkuang03Color("FFD038FF");
                    Setbombglow01Color("FFCB22FF");
                    SetdianColor("FFD345FF");
                    Setray01Color("FFBF35FF");
                    Setray0203xuanwoColor("FFBF35FF");
                    break;
                default:
                    break;
            }
        }
        private void Setkuang01Color(string color)
        {
            effect_bomb.transform.Find("kuang01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setkuang02Color(string color)
        {
            effect_bomb.transform.Find("kuang02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setkuang03Color(string color)
        {
            effect_bomb.transform.Find("kuang03").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setbombglow01Color(string color)
        {
            // This glow01 is reached through effect_bomb, so it is a different object from the
            // flash's glow01.
            effect_bomb.transform.Find("glow01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void SetdianColor(string color)
        {
            // Unlike the other parts, dian gets a two-color gradient on its main module, so each
            // particle starts with a color between the hero color and the fixed colorMax.
            ParticleSystem.MinMaxGradient gradient = new ParticleSystem.MinMaxGradient();
            gradient.mode = ParticleSystemGradientMode.TwoColors;
            gradient.colorMax = ColorUtil.GetColorByString("FFFFFFFF");
            gradient.colorMin = ColorUtil.GetColorByString(color);
            ParticleSystem.MainModule main = effect_bomb.transform.Find("dian").GetComponent<ParticleSystem>().main;
            main.startColor = gradient;
        }

        private void Setray01Color(string color)
        {
            effect_bomb.transform.Find("ray01").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
        }

        private void Setray0203xuanwoColor(string color)
        {
            bomb_special.SetActive(false);//为了先隐藏以避免改变颜色后没起作用就显示而进行的操作
            // With isSpecial false, bomb_special stays hidden and keeps its old colors.
            if (isSpecial)
            {
                bomb_special.transform.Find("ray02").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
                bomb_special.transform.Find("ray03").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
                bomb_special.transform.Find("xuanwo").GetComponent<ParticleSystem>().startColor = ColorUtil.GetColorByString(color);
                bomb_special.SetActive(true);
            }
        }
    }
}
