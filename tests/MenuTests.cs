/*
 * Covers the menus around the game: the settings toggles kept in the ES2 save, the back key and
 * quit flow, the share popups with their achievement and analytics records, the like button and
 * the fields each analytics event carries. Results are read from GLOBAL, Play's screen readers,
 * and the records kept by Engine, NPBinding.Sharing and UnityEngine.Analytics.
 */
using System.Linq;
using ELNOVO.Global;
using ELNOVO.Platform;
using Example;
using Prj.Popup;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

namespace MuscleKing.Tests
{
    public class MenuTests
    {
        [Fact]
        public void SettingsTurnMusicAndSoundOffAndOnAndKeepThem()
        {
            // The save folder is kept so the same player can be restarted at the end and the
            // toggles checked after a fresh start.
            string save = Play.GameWith();
            Play.Press("setup");
            Play.Do("wait 0.5");
            Assert.Equal("on", Play.Text("config.music"));
            Play.Press("config.bgm");
            Assert.Equal("off", Play.Text("config.music"));
            // The screen dump lists a "music:" line only while a track plays. Turning music off
            // removes it, and turning it on brings back BGM_GAME.
            Assert.DoesNotContain("\nmusic:", Play.Screen());
            Assert.False(ES2.Load<bool>("BGM"));
            Play.Press("config.bgm");
            Assert.Equal("on", Play.Text("config.music"));
            Assert.Contains("music: " + SOUND.BGM_GAME, Play.Screen());
            Play.Press("config.sfx");
            Assert.Equal("off", Play.Text("config.sound"));

            // Rate and more-games only open links, which appear in Engine.log as "[url]" lines.
            Play.Press("config.rate");
            Play.Press("config.moregame");
            Assert.Contains("[url] " + URLs.RATE_AND, Engine.log);
            Assert.Contains("[url] " + URLs.MORE_GAME_AND, Engine.log);
            Play.Press("config.close");
            Assert.False(GLOBAL.bPopupShow);

            // DEFINE.FEVER_COUNT taps start fever. Switching music off and on during fever must
            // resume the fever track, not the normal one.
            Play.Do("tap " + DEFINE.FEVER_COUNT, "wait 0.5");
            Assert.True(GLOBAL.bFever);
            Play.Press("setup");
            Play.Do("wait 0.5");
            Play.Press("config.bgm");
            Play.Press("config.bgm");
            Assert.Contains("music: " + SOUND.BGM_GAME_FEVER, Play.Screen());

            // After the restart, music is on and sound stays off, as the last toggles left them.
            Play.Restart(save);
            Assert.True(GLOBAL.bBGM);
            Assert.False(GLOBAL.bSFX);
            Play.Press("setup");
            Assert.Equal("off", Play.Text("config.sound"));
        }

        [Fact]
        public void BackKeyOpensQuitClosesPopupsAndQuitSaves()
        {
            string save = Play.GameWith();
            // The first back opens the quit popup and the second closes it. Back also closes the
            // setup and achievement popups.
            Play.Do("back", "wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_QUIT, PopupMgr.Inst.curIdx);
            Play.Do("back");
            Assert.False(GLOBAL.bPopupShow);
            foreach (string button in new[] { "setup", "achieve" })
            {
                Play.Press(button);
                Play.Do("wait 0.5", "back");
                Assert.False(GLOBAL.bPopupShow);
            }

            // The 7 tapped energy must survive a quit through the popup, which sets Engine.bQuit,
            // followed by a host quit and a fresh start on the same save.
            Play.Do("tap 7", "back", "wait 0.5");
            Play.Press("quit.quit");
            Assert.True(Engine.bQuit);
            Host.Quit();
            Play.Game(save);
            Assert.Equal(7, (int)GLOBAL.fEnergy);
        }

        [Fact]
        public void SharePopupSharesTheJobCardAndCloses()
        {
            // Each share target closes the popup, and the card shows the current job name. The
            // three shares are logged in order by composer, each with a 500x822 image. SNS_SHARE
            // reaches 3, and analytics records platforms "0", "1" and "2".
            Play.GameWith(() => GLOBAL.MyJob = DEFINE.JOB.TRAINER);
            Play.Press("share");
            Play.Do("wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_SHARE, PopupMgr.Inst.curIdx);
            Play.Press("share.facebook");
            Play.Do("wait 0.5");
            Assert.False(GLOBAL.bPopupShow);
            Assert.Equal(DEFINE.JOB_NAME[(int)DEFINE.JOB.TRAINER], Play.Text("card.jobName"));
            foreach (string to in new[] { "share.twitter", "share.other" })
            {
                Play.Press("share");
                Play.Do("wait 0.5");
                Play.Press(to);
                Play.Do("wait 0.5");
            }
            Assert.Equal(new[] { "FBShareComposer", "TwitterShareComposer", "ShareSheet" },
                NPBinding.Sharing.shared.Select(s => s.Substring(0, s.IndexOf(':'))));
            Assert.All(NPBinding.Sharing.shared, s => Assert.EndsWith("image 500x822", s));
            Assert.Equal(3, (int)GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SNS_SHARE]);
            Assert.Equal(new object[] { "0", "1", "2" }, UnityEngine.Analytics.Analytics.events
                .Where(e => e.Key == AnalyticsEventName.ATTEMPTED_SHARE).Select(e => e.Value[AnalyticsPropName.SHARE_PLATFORM]));
        }

        [Fact]
        public void JobPopupSharePanelSharesTheCardScreenshotAndCounts()
        {
            // One muscle point unlocks delivery. Its new-job popup has a share button that toggles
            // its panel of targets open and closed.
            Play.GameWith(() => GLOBAL.iMusclePoint = 1);
            Play.Press("tab.job");
            Play.Press("job.delivery");
            Play.Do("wait 0.5");
            Play.Press("newjob.share");
            Assert.True(Play.OnScreen("newjob.share.facebook"));
            Play.Press("newjob.share");
            Assert.False(Play.OnScreen("newjob.share.facebook"));
            Play.Press("newjob.share");
            // Picking twitter hides the panel. After a short wait the card holds the job
            // description and a clone of job image 0, the screenshot is 500 wide, and exactly one
            // share has been sent.
            Play.Press("newjob.share.twitter");
            Assert.False(Play.OnScreen("newjob.share.twitter"));
            Play.Do("wait 0.2");
            Assert.Equal(DEFINE.JOB_DISCRIPTION[0], Play.Text("card.jobDescription"));
            Assert.Equal("JobImg_0000(Clone)", ShareManager.Inst.gImgParent.transform.GetChild(0).name);
            Assert.Equal(500, GLOBAL.ScreenShot.width);
            Assert.Single(NPBinding.Sharing.shared);
            Assert.StartsWith("TwitterShareComposer: #Man in the hole https://", NPBinding.Sharing.shared[0]);
            Assert.Equal(1, (int)GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SNS_SHARE]);
        }

        [Fact]
        public void LikeOpensTheFacebookPage()
        {
            Play.GameWith();
            Play.Press("like");
            Assert.Equal("[url] " + URLs.FACEBOOK, Engine.log.Last());
        }

        [Fact]
        public void AnalyticsEventsCarryVersionGroupAndTime()
        {
            // A first run logs GAME_INSTALL as its first event, and a restart logs APP_LAUNCHED
            // first.
            string save = Play.Game();
            var events = UnityEngine.Analytics.Analytics.events;
            Assert.Equal(AnalyticsEventName.GAME_INSTALL, events[0].Key);
            Play.Restart(save);
            Assert.Equal(AnalyticsEventName.APP_LAUNCHED, events[0].Key);
            GLOBAL.fEnergy = 20;
            Play.Press("tab.mental");
            Play.Press("mental.up");
            // One mental level-up yields a MENTAL_LEVELUP event at level "2". Its elapsed time is
            // parsed from a string and must lie between one second and the unscaled clock.
            var e = events.Last(x => x.Key == AnalyticsEventName.MENTAL_LEVELUP);
            Assert.Equal("2", e.Value[AnalyticsPropName.GAME_LEVEL]);
            Assert.Equal(DEFINE.APP_VERSION_IOS.ToString(), e.Value["ClientVersion"]);
            Assert.Equal("0", e.Value["ClientGroup"]);
            Assert.InRange(float.Parse((string)e.Value["ElapsedTime"]), 1f, Time.unscaledTime);
        }
    }
}
