/*
 * Process-wide static state shared by every scene: sound and notification toggles, input and popup
 * locks, scene tracking, BigInteger currencies and stats, unlock flags, fever, skills, daily
 * reward timing, achievements and tutorial progress. The arrays have no initializer here, so they
 * stay null until something assigns them.
 */
using Prj.Data;
using System;
using UnityEngine;

namespace ELNOVO.Global
{
    public class GLOBAL
    {
        public static int iDataVersion = 10200;

        public static bool bBGM = true;
        public static bool bSFX = true;
        public static bool bNoti = true;
        public static bool bNotiSet = false;
        /// <summary>
        /// Input lock: BackKeyMgr ignores Escape while it is false and clears it before hiding a
        /// popup.
        /// </summary>
        public static bool bTouch = true;
        public static bool bLoading = false;
        /// <summary>
        /// BackKeyMgr uses it to decide between hiding the open popup and opening the quit popup.
        /// </summary>
        public static bool bPopupShow = false;
        public static bool bSlideShow = false;
        public static bool bSlideAni = false;

        /// <summary>
        /// Logo loads the intro scene while this is true and the game scene otherwise.
        /// </summary>
        public static bool bFirst = true;

        public static string CurrentSceneName;
        public static DEFINE.SCENE CurrentSceneIdx;
        public static DEFINE.SCENE PreviousSceneIdx;

        public static string sResultData;
        public static DEFINE.JOB MyJob = DEFINE.JOB.NONE;

        public static bool bAdReady = false;

        public static Texture2D ScreenShot = null;

        public static int iIapIdx = 0;
        /// <summary>
        /// Set by Logo to the name of Application.systemLanguage.
        /// </summary>
        public static string sLocale;
        /// <summary>
        /// Sent by AnalyticsMgr as the ClientGroup field of every custom event.
        /// </summary>
        public static int iClientGroup;
        public static bool bFirstSession;
        public static bool bDailyRewardShow = true;
        public static bool bCrossPromo = true;

        #region CHARACTER_STAT
        public static BigInteger fEnergy;
        public static BigInteger fMoney;
        public static BigInteger TouchEnergy;
        public static BigInteger WaitEnergy;
        public static BigInteger WaitMoney;
        public static bool bEnergyStart;
        public static bool bMoneyStart;
        public static BigInteger iMusclePoint;
        public static BigInteger iMuscleUpCost;
        public static BaseStat[] MuscleStat;
        public static BaseStat MentalStat;
        public static int iMentalLevel;

        public static bool[] bJobUnlock;
        public static int iSelectBG;
        public static bool[] bHomeUnlock;
        public static int iSelectVehicle;
        public static bool[] bVehicleUnlock;
        public static int iJewel;

        #endregion

        public static bool bFever;
        public static float fFeverGauge;
        public static float fFeverTime;

        #region SKILL
        public static BaseSkillStat[] skills;
        #endregion

        public static System.DateTime nowTime;

        public static bool[] bUpgrade;
        public static System.DateTime tRewardTime;
        public static BigInteger biRewardMoney;
        public static BigInteger biRewardEnergy;

        public static bool bShowRewardPopup;
        public static BigInteger biDailyCoin;
        public static int iRewardDay;
        public static int iRewardAllDay;
        public static string sNowdate;

        /// <summary>
        /// Indexed by DEFINE.ACHIVEMENT values cast to int; AdsMgr increments the AD_WATCH slot
        /// once per rewarded ad it shows.
        /// </summary>
        public static BigInteger[] AchiveData;
        public static int[] AchiveLv;

        /// <summary>
        /// 튜토리얼
        /// </summary>
        public static bool bTuto;
        public static bool bTutoCompleted;
        public static bool[] bTutoProcess;
        public static int tutoIdx;
        public static int tutoStageIdx;
        public static int tutoSubIdx;
    }
}
