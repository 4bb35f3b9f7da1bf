/*
 * Enums and a mutable activity record; System is imported for the DateTime fields.
 */
using System;

namespace SOLMEREN.NewPaTa
{
    public struct Activity_Daily_Config
    {
        public int id;

        public string festivalName;

        public string title;

        public string description;

        /// <summary>
        /// Nothing here checks startTime against endTime, and an unset DateTime is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime startTime;

        public DateTime endTime;

        public int activityType;

        public string config;

        public bool isEnabled;

        public int dayReset;

        public int hotType;

        public int sort;

        public int TanChuangSort;

        /// <summary>
        /// An int, unlike the bool isEnabled above, so it can hold values other than on and off.
        /// </summary>
        public int isEnableCps;

        public int ActivityStatus;
    }

    public enum FishSkillType
    {
        Melee = 0,
        FarAttack = 1
    }

    public enum NewPaTaActivitiesType
    {
        None = 0,
        KillBoss = 1
    }

    public enum PaTaFishSkillType
    {
        /// <summary>
        /// NULL is an ordinary identifier here, distinct from the null keyword because C# is case
        /// sensitive.
        /// </summary>
        NULL = 0,
        BasicSkill = 1,
        DoubleAttackBuff = 2,
        FishHuDun = 3,
        FishAvatar = 4,
        KeyStand = 5,
        ContinueLoseHealth = 6,
        SelfDestruction = 7,
        DeathBlow = 8,
        Silence = 9
    }

    /// <summary>
    /// PataHD, PataJH and PataZL have the same values 2, 3 and 4 as the same-named PataExpType
    /// members.
    /// </summary>
    public enum PaTaSkillPrefab
    {
        PataHD = 2,
        PataJH = 3,
        PataZL = 4,
        PataXY = 5,
        JinShaQiShi_PuTong = 6,
        FishPataJH = 7
    }

    public enum PataExpType
    {
        PataHJ = 1,
        PataHD = 2,
        PataJH = 3,
        PataZL = 4
    }

    public enum RewardState
    {
        tasking = 0,
        finish = 1,
        getted = 2,
        notGet = 3
    }
}
