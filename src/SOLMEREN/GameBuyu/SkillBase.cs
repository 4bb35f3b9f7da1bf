/*
 * Holds shared path constants: the resource folder for skill prefabs and the scene path that skill
 * effects are parented under.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class SkillBase : MonoBehaviour
    {
        public const string SKILL_RES_ROOT = "Prefab/BuyuFiledFx/Skill/";
        public const string SKILL_ROOT = "BuyuCanvas/Skill/";


        // Use this for initialization
        private void Start()
        {
        }
    }
}
