using SOLMEREN.GameBuyu;
using UnityEngine;

/// <summary>
/// This global-namespace class is separate from SOLMEREN.GameBuyu.Skills, which has the same name.
/// </summary>
public class Skills : MonoBehaviour
{
    public GameObject SkillZhaoHuan;
    public GameObject SkillZhaDan;
    public GameObject SkillFreeze;
    public GameObject SkillSuoDing;
}

namespace SOLMEREN.GameBuyu
{
    public partial class Skills : MonoBehaviour
    {
        /// <summary>
        /// The trailing comments give the skill index order: 0 summon, 1 bomb, 2 freeze, 3 lock.
        /// </summary>
        public GameObject SkillZhaoHuan;//EzhaoHuan = 0,//召唤	
        public GameObject SkillZhaDan;//yueZhaDan = 1,//炸弹	
        public GameObject SkillFreeze;//yueFreeze = 2,//冰冻	
        public GameObject SkillSuoDing;//yueSuoDing = 3,//锁定	
        // Use this for initialization
        void Start()
        {
            // SetSkills is defined in another part of this partial class.
            SetSkills();
        }
    }
}
