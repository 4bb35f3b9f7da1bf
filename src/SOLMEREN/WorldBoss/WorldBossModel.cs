/*
 * Holds the last world boss info reply; WorldBossNet stores it here before opening the info panel.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.WorldBoss
{
    /// <summary>
    /// 世界Boss
    /// </summary>
    public class WorldBossModel : Singleton<WorldBossModel>
    {
        /// <summary>
        /// 世界Boss信息
        /// </summary>
        public Msg.WorldBossInfoRep WorldBossInfo;

        void Start()
        {
 
        }

        void Update()
        {
    
        }
    }
}
