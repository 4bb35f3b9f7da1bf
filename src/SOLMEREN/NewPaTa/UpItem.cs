/*
 * Fills one upgrade row for a PataExpType from its total experience. NewPaTaModel supplies the
 * level and configs, and the bar shows progress within the current level. The skill name, icon,
 * description, cooldown and caption are written only for types other than PataHJ. The parameter
 * value is written for every type.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.NewPaTa;
using SOLMEREN.Common.View;
using Msg;

namespace SOLMEREN.NewPaTa
{
    public class UpItem : MonoBehaviour
    {
        public GameObject costDiamond;
        public GameObject EXP;
        public GameObject para;
        public GameObject addTime;
        public GameObject skillDes;
        public GameObject skillName;
        public GameObject skillIcon;
        public GameObject upLabel;
        public GameObject level;


        /// <summary>
        /// Progress is exp above the current level's NeedExp over the gap to the next level's
        /// NeedExp. With NeedExp 100 and 250 and exp 160, it shows 60/150 and a bar at 0.4.
        /// </summary>
        public void SetUI(long exp,PataExpType type)
        {
            int currLv = Singleton<NewPaTaModel>.Instance.GetLevelByExp(exp, type);
            Cfg_PataSkillMore currCfg = Singleton<NewPaTaModel>.Instance.GetCfgByExp(currLv,type);
            Cfg_PataSkillMore nextCfg = Singleton<NewPaTaModel>.Instance.GetCfgByExp(currCfg.NextLevel, type);
            // At or above maxLevel the bar is set full and shows 100/100, and nextCfg is not used.
            if(currLv >= Singleton<NewPaTaModel>.Instance.maxLevel)
            {
                EXP.transform.Find("JinDuBg/JinDuNum").GetComponent<UILabel>().text = 100 + "/" + 100;
                EXP.GetComponent<ProgressBar>().SetProgress(1);
            }
            else
            {
                EXP.transform.Find("JinDuBg/JinDuNum").GetComponent<UILabel>().text = (exp - currCfg.NeedExp) + "/" + (nextCfg.NeedExp - currCfg.NeedExp);
                EXP.GetComponent<ProgressBar>().SetProgress((float)(exp - currCfg.NeedExp) / (float)(nextCfg.NeedExp - currCfg.NeedExp));
            }
            
            level.GetComponent<UILabel>().text = currLv.ToString();
            costDiamond.GetComponent<UILabel>().text = currCfg.NeedItemNum.ToString();
            if ((int)type != (int)global::Msg.PataExpType.PataHJ)
            {
                // CD is in milliseconds for display, so 1500 shows 1.5 followed by the seconds
                // unit.
                addTime.GetComponent<UILabel>().text = (float)currCfg.CD / 1000f + "秒";
                addTime.transform.parent.gameObject.GetComponent<UILabel>().text = "冷却时间：";
                Cfg_PataSkill skillData = Singleton<CfgModel>.Instance.GetCfg_PataSkill(currCfg.SkillID);
                skillDes.GetComponent<UILabel>().text = skillData.Description;
                skillName.GetComponent<UILabel>().text = skillData.SkillName;
                // Skill icon sprite names carry a leading 0 before the configured icon value.
                skillIcon.GetComponent<UISprite>().spriteName = "0" + skillData.Icon;
                para.transform.parent.gameObject.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetDescByType(currCfg.Type);
            }

            para.GetComponent<UILabel>().text = currCfg.Para.ToString();
        }
    }
}
