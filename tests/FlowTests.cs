using System;
using ELNOVO.Global;
using Example;
using Prj.Game;
using Prj.Popup;
using Prj.UI;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class FlowTests
    {
        [Fact]
        public void SlidesOpenSwitchAndCloseMovingTheCharacterAndHud()
        {
            Play.GameWith();
            Play.Press("tab.mental");
            // Half a second lets the slide finish moving before positions are read.
            Play.Do("wait 0.5");
            Assert.Contains("slide: SLIDE_MENTAL", Play.Screen());
            Assert.True(Play.OnScreen("mental.level") || Play.Text("mental.level") != null);
            // The open slide raises the character from 0.5 to 1.75, the fever gauge from 470 to
            // 636 and the sky from 1 to 1.5.
            Assert.Equal(1.75f, CharacterMgr.Inst.transform.localPosition.y, 3);
            Assert.Equal(636f, UiMgr.Inst.gFever.transform.localPosition.y, 3);
            Transform sky = BgMgr.Inst.transform.GetChild(0).GetChild(0);
            Assert.Equal(1.5f, sky.localPosition.y, 3);
            Assert.True(Play.OnScreen("close"));

            // Switching tabs while a slide is open swaps the content at once, with no wait.
            Play.Press("tab.job");
            Assert.Contains("slide: SLIDE_JOB", Play.Screen());
            Assert.Null(Play.Text("mental.level"));
            Assert.NotNull(Play.Text("job.delivery.need"));

            Play.Press("close");
            Play.Do("wait 0.5");
            Assert.Contains("slide: none", Play.Screen());
            Assert.Null(Play.Text("job.delivery.need"));
            Assert.Equal(0.5f, CharacterMgr.Inst.transform.localPosition.y, 3);
            Assert.Equal(470f, UiMgr.Inst.gFever.transform.localPosition.y, 3);
            Assert.Equal(1f, sky.localPosition.y, 3);
            Assert.False(Play.OnScreen("close"));
        }

        [Fact]
        public void TheDroneBringsAnAdBoxWhoseRewardIsCollected()
        {
            Play.GameWith(() => GLOBAL.WaitEnergy = 60);
            // The drone must not show a second before DRON_APPEAR_TIME, and must show by half a
            // second after it.
            Play.Do("wait " + (DEFINE.DRON_APPEAR_TIME - 1));
            Assert.False(Play.OnScreen("dron"));
            Play.Do("wait 1.5");
            Assert.True(Play.OnScreen("dron"));
            Assert.True(Play.Press("dron"));
            Play.Do("wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_AD, PopupMgr.Inst.curIdx);
            // An open popup hides the tab buttons.
            Assert.False(Play.OnScreen("tab.mental"));
            Assert.True(Play.Press("ad.reward"));
            Play.Do("wait 0.5");
            Assert.Equal(DEFINE.POPUP.POPUP_AD_REWARD, PopupMgr.Inst.curIdx);
            // With WaitEnergy at 60, the ad box pays 18000, three hundred times that rate.
            Assert.Equal("18.00K", Play.Text("reward.energy"));
            var energy = GLOBAL.fEnergy;
            Assert.True(Play.Press("reward.close"));
            Assert.Equal(18000, (int)(GLOBAL.fEnergy - energy));
            Assert.False(GLOBAL.bPopupShow);
        }

        static string AwayFor(double minutes)
        {
            string save = Play.GameWith(() =>
            {
                GLOBAL.WaitEnergy = 600;
                GLOBAL.WaitMoney = 10;
            });
            // The backdated time is written after quitting, so anything quitting saves under that
            // key cannot replace it.
            Host.Quit();
            ES2.Save(DateTime.Now.AddMinutes(-minutes), "tRewardTime");
            Play.Game(save);
            return save;
        }

        [Fact]
        public void ComingBackShowsTheOfflineRewardToCollect()
        {
            AwayFor(30.5);
            Assert.Equal(DEFINE.POPUP.POPUP_REWARD, PopupMgr.Inst.curIdx);
            // 30.5 minutes count as 30 whole ones: 30 × 600 = 18000 energy and 30 × 10 = 300
            // money.
            Assert.Equal("18.00K", Play.Text("login.energy"));
            Assert.Equal("300", Play.Text("login.money"));
            var energy = GLOBAL.fEnergy;
            var money = GLOBAL.fMoney;
            Assert.True(Play.Press("login.collect"));
            Assert.Equal(18000, (int)(GLOBAL.fEnergy - energy));
            Assert.Equal(300, (int)(GLOBAL.fMoney - money));
            Assert.False(GLOBAL.bPopupShow);
        }

        [Fact]
        public void OfflineRewardCountsAtMostSixHoursAndDoublesByAd()
        {
            AwayFor(1000);
            // 1000 minutes are capped at 360, which is six hours: 360 × 600 = 216000. Doubling
            // pays twice that after one ad.
            Assert.Equal(360 * 600, (int)GLOBAL.biRewardEnergy);
            var energy = GLOBAL.fEnergy;
            Assert.True(Play.Press("login.double"));
            Assert.Equal(2 * 360 * 600, (int)(GLOBAL.fEnergy - energy));
            Assert.Single(UnityEngine.Advertisements.Advertisement.played);
            Assert.False(GLOBAL.bPopupShow);
        }

        [Fact]
        public void AchievementsNoticeProgressClaimAndFinish()
        {
            Play.GameWith(() => GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.TOUCH_COUNT] = 99);
            Play.Do("wait 1.1");
            Assert.Null(Play.Text("hud.achieveNotice"));
            // The hundredth tap reaches the first goal of 100, and the notice shows after a
            // second.
            Play.Do("tap 1", "wait 1");
            Assert.Equal("!", Play.Text("hud.achieveNotice"));

            Play.Press("achieve");
            Play.Do("wait 0.5");
            Assert.Equal("100 / 100", Play.Text("achieve.touch_count"));
            Assert.Null(Play.Text("achieve.touch_count.stars"));
            Assert.Equal("in progress", Play.Text("achieve.sns_share.state"));
            int jewels = GLOBAL.iJewel;
            Assert.True(Play.Press("achieve.touch_count.claim"));
            // Claiming pays 10 jewels, adds a star and raises the goal to 1000.
            Assert.Equal(jewels + 10, GLOBAL.iJewel);
            Assert.Equal("100 / 1000", Play.Text("achieve.touch_count"));
            Assert.Equal(1, Play.Count("achieve.touch_count.stars"));
            Assert.False(Play.OnScreen("achieve.touch_count.claim"));
            Play.Do("wait 1");
            Assert.Null(Play.Text("hud.achieveNotice"));

            // Level 4 with data past every goal makes this claim the last one, leaving five stars
            // and no claim button.
            GLOBAL.AchiveLv[(int)DEFINE.ACHIVEMENT.TOUCH_COUNT] = 4;
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.TOUCH_COUNT] = 100000;
            Play.Press("achieve.close");
            Play.Do("wait 0.5");
            Play.Press("achieve");
            Play.Do("wait 0.5");
            Assert.True(Play.Press("achieve.touch_count.claim"));
            Assert.Equal("모두 완료", Play.Text("achieve.touch_count"));
            Assert.Equal(5, Play.Count("achieve.touch_count.stars"));
            Assert.False(Play.OnScreen("achieve.touch_count.claim"));
        }

        [Fact]
        public void PauseSavesOptionsProgressAndTutorial()
        {
            string save = Play.GameWith(() => GLOBAL.fEnergy = 20);
            Play.Press("setup");
            Play.Do("wait 0.5");
            Play.Press("config.sfx");
            Play.Press("config.close");
            Play.Press("tab.mental");
            Play.Press("mental.up");
            GLOBAL.AchiveLv[3] = 2;
            // Pausing is what saves. 20 energy less the mental upgrade leaves 5.
            Engine.Pause(true);

            Play.Game(save);
            Assert.False(GLOBAL.bSFX);
            Assert.True(GLOBAL.bBGM);
            Assert.Equal(2, GLOBAL.MentalStat.iLevel);
            Assert.Equal(5, (int)GLOBAL.fEnergy);
            Assert.Equal(2, GLOBAL.AchiveLv[3]);
            Assert.True(GLOBAL.bTutoCompleted);
        }
    }
}
