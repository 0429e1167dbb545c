/*
 * Two [Serializable] state holders with public fields and no logic beyond Init, which resets every
 * field to its starting value.
 */
using System;

namespace Prj.Data
{
    /// <summary>
    /// 레벨업 스탯 (멘탈, 근육)
    /// </summary>
    [Serializable]
    public class BaseStat
    {
        public int iLevel;
        public BigInteger fLevelUpCost;
        public BigInteger fCurStat;
        public BigInteger fPlusStat;
        public bool bLevelUp;

        /// <summary>
        /// Level, stat and increment start at 1, cost at 0, flag cleared; BaseSkillStat.Init below
        /// starts its level at 0 instead.
        /// </summary>
        public void Init()
        {
            iLevel = 1;
            fLevelUpCost = 0;
            fCurStat = 1;
            fPlusStat = 1;
            bLevelUp = false;
        }
    }

    /// <summary>
    /// 스킬 스탯
    /// </summary>
    [Serializable]
    public class BaseSkillStat
    {
        public int iLevel;
        public bool bActive;
        public bool bCooldown;
        public float fCooltime;

        public void Init()
        {
            iLevel = 0;
            bActive = false;
            bCooldown = false;
            fCooltime = 0;
        }
    }
}
