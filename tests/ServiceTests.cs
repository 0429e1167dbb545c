/*
 * Checks the AdMob, Unity Ads fallback and Game Center wrappers by counting exact lines in
 * Engine.log and reading the records kept by Social and the ad classes.
 */
using System.Linq;
using ELNOVO.Global;
using ELNOVO.Manager;
using Platform;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Counts exact matches only, so a line with extra text is not counted.
        /// </summary>
        static int Count(string line) { return Engine.log.Count(l => l == line); }

        [Fact]
        public void AdmobShowsBannerInterstitialAndRewardedWithCallback()
        {
            Play.GameWith();
            Assert.Equal(1, Count("[admob] banner at bottom shown"));
            // At most one interstitial shows per frame: a second call in the same frame returns
            // false, and a call after Engine.Frame succeeds.
            Assert.True(AdmobMgr.showInterstitial());
            Assert.False(AdmobMgr.showInterstitial());
            Engine.Frame();
            Assert.True(AdmobMgr.showInterstitial());
            Assert.Equal(2, Count("[admob] interstitial shown"));

            AdsMgr.Inst.iType = DEFINE.AD.AD_MONEY;
            string got = null;
            // With AD_MONEY set, the rewarded ad calls back at once with success, amount 1 and
            // type "reward". Until the next frame canShowReward is false, and a second request
            // fails without ever invoking its callback, which stale counts.
            Assert.True(AdmobMgr.showReward((ok, amount, type) => got = ok + " " + amount + " " + type));
            Assert.Equal("True 1 reward", got);
            Assert.False(AdmobMgr.canShowReward());
            int stale = 0;
            Assert.False(AdmobMgr.showReward((ok, amount, type) => stale++));
            Engine.Frame();
            Assert.True(AdmobMgr.canShowReward());
            Assert.True(AdmobMgr.showReward((ok, amount, type) => got = "again"));
            Assert.Equal("again", got);
            Assert.Equal(0, stale);
        }

        [Fact]
        public void AdsFallBackToAdmobWhenUnityAdsIsNotReady()
        {
            Play.GameWith(() => GLOBAL.MentalStat.iLevel = 2);
            Play.Do("tap 1");
            // With Unity Ads not ready, TouchShowVideo shows no AdMob video. The recharge skill
            // instead falls back to an AdMob rewarded video, starts its cooldown and brings
            // AD_WATCH to 2.
            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_MONEY);
            Assert.Equal(0, Count("[admob] rewarded video shown"));
            Play.Press("skill.recharge");
            Assert.Equal(1, Count("[admob] rewarded video shown"));
            Assert.True(GLOBAL.skills[(int)DEFINE.SKILL.RECHARGE].bCooldown);
            Assert.Equal(2, (int)GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.AD_WATCH]);
            Assert.Contains("[unityads] initialize android-game-id", Engine.log);
        }

        [Fact]
        public void AFailedRewardedLoadIsRetriedWithAGrowingDelay()
        {
            Play.Start(Play.NewSave());
            // The AdMob layer rejects this ad unit id, so each load fails. Load attempts are
            // logged at about 0, 5 and 15 seconds, so the wait before each retry grows.
            GameObject.Find("MainMgr").GetComponent<AdmobMgr>().rewardAdUnitEditor = "unused";
            Engine.Run(1);
            Assert.Equal(1, Count("[log] Preparing reward ad... "));
            Engine.Run(5);
            Assert.Equal(2, Count("[log] Preparing reward ad... "));
            Engine.Run(9);
            Assert.Equal(2, Count("[log] Preparing reward ad... "));
            Engine.Run(1);
            Assert.Equal(3, Count("[log] Preparing reward ad... "));
            Assert.Contains("[log] Invalid ad unit id: unused", Engine.log);
        }

        [Fact]
        public void GameCenterReportsAndShowsOnlyWhenSignedIn()
        {
            Play.GameWith();
            // Before Authenticate, score reports and leaderboard requests leave no record and no
            // log line. Afterwards, scores and progress are recorded in call order and both native
            // views are logged.
            GameCenterMgr.Inst.ReportScore(ELNOVO.Platform.LeaderboardNames.HIGH_SCORE, 10);
            GameCenterMgr.Inst.ShowLeaderBoard();
            Assert.Empty(Social.reports);
            Assert.DoesNotContain(Engine.log, l => l.StartsWith("[gamecenter] leaderboard"));

            GameCenterMgr.Inst.Authenticate();
            Assert.Contains("[log] Authenticated, checking achievements", Engine.log);
            GameCenterMgr.Inst.ReportScore(ELNOVO.Platform.LeaderboardNames.HIGH_SCORE, 1234);
            GameCenterMgr.Inst.ReportProgress(ELNOVO.Platform.AchievementNames.I_like_it, 100);
            GameCenterMgr.Inst.ShowLeaderBoard();
            GameCenterMgr.Inst.ShowAchievements();
            Assert.Equal(new[] { "score YOUR_LEADERBOARD_ID 1234", "progress ACHIEVEMENT_ID_I_LIKE_IT 100" }, Social.reports);
            Assert.Contains("[log] HandleScoreReported : True", Engine.log);
            Assert.Contains("[gamecenter] leaderboard YOUR_LEADERBOARD_ID (AllTime)", Engine.log);
            Assert.Contains("[gamecenter] achievements", Engine.log);
        }
    }
}
