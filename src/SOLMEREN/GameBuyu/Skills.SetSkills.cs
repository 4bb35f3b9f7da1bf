using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public partial class Skills
    {
        /// <summary>Shows the skill buttons this bar holds, in index order (summon, bomb, freeze, lock); each SkillWidget handles its own click.</summary>
        private void SetSkills()
        {
            foreach (GameObject skill in new[] { SkillZhaoHuan, SkillZhaDan, SkillFreeze, SkillSuoDing })
            {
                skill.SetActive(true);
            }
        }
    }
}
