/*
 * Covers the three timed skills and recharge: unlocking by mental level, upgrading with money up
 * to DEFINE.SKILL_MAX, each skill's active span and cooldown, and how running skills survive a
 * restart or time away. Skill reads the GLOBAL.skills entry for an enum value. The time-away test
 * rewrites the saved "nowTime" so the next start sees the player as gone that long.
 */
using System;
using ELNOVO.Global;
using Example;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class SkillTests
    {
        static Prj.Data.BaseSkillStat Skill(DEFINE.SKILL s) { return GLOBAL.skills[(int)s]; }

        [Fact]
        public void SkillsUnlockByMentalLevelAndUpgradeWithMoney()
        {
            // At mental level 5, meditation and protein start at level 1, while steroid stays
            // locked with a "lv. 10" unlock label.
            Play.GameWith(() =>
            {
                GLOBAL.MentalStat.iLevel = 5;
                GLOBAL.fMoney = 150;
            });
            Play.Press("tab.mental");
            Assert.Equal(1, Skill(DEFINE.SKILL.MEDITATION).iLevel);
            Assert.Equal(1, Skill(DEFINE.SKILL.PROTEIN).iLevel);
            Assert.Equal(0, Skill(DEFINE.SKILL.STEROID).iLevel);
            Assert.Equal("locked", Play.Text("skill.steroid.lock"));
            Assert.Equal("lv. 10", Play.Text("upgrade.steroid.unlock"));
            // The first meditation upgrade costs 100 of the 150 money and shows 12 as its new
            // value. The 50 left is too little, so the up button goes away.
            Assert.True(Play.Press("upgrade.meditation.up"));
            Assert.Equal(2, Skill(DEFINE.SKILL.MEDITATION).iLevel);
            Assert.Equal(50, (int)GLOBAL.fMoney);
            Assert.Equal("12", Play.Text("upgrade.meditation.value"));
            Assert.False(Play.OnScreen("upgrade.meditation.up"));

            // Closing and reopening the tab after a wait shows the new level and money. One
            // upgrade then reaches the maximum, after which the button reads MAX and pressing
            // fails.
            Skill(DEFINE.SKILL.MEDITATION).iLevel = DEFINE.SKILL_MAX - 1;
            GLOBAL.fMoney = 5000000;
            Play.Press("close");
            Play.Do("wait 1");
            Play.Press("tab.mental");
            Assert.True(Play.Press("upgrade.meditation.up"));
            Assert.Equal("MAX", Play.Text("upgrade.meditation.max"));
            Assert.False(Play.Press("upgrade.meditation.up"));
            Assert.Equal(DEFINE.SKILL_MAX, Skill(DEFINE.SKILL.MEDITATION).iLevel);
        }

        [Fact]
        public void MeditationTapsByItselfWhileActiveThenCoolsDown()
        {
            Play.GameWith(() => GLOBAL.MentalStat.iLevel = 2);
            Play.Do("tap 1");
            // With 3 energy per touch, meditation taps by itself while active. The 300 gained over
            // 10.5 seconds is 100 taps' worth, and floating texts appear with no tap from the
            // player.
            GLOBAL.TouchEnergy = 3;
            var energy = GLOBAL.fEnergy;
            Play.Press("skill.meditation");
            Play.Do("wait 5");
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bActive);
            Assert.True(Play.Count("float.energy") > 5);
            Play.Do("wait 5.5");
            Assert.Equal(300, (int)(GLOBAL.fEnergy - energy));
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.Contains("skill.meditation.cooldown", Play.Screen());

            energy = GLOBAL.fEnergy;
            // Pressing during the cooldown gives no energy. The cooldown ends within the next 60
            // seconds and its label leaves the screen.
            Play.Press("skill.meditation");
            Play.Do("wait 1");
            Assert.Equal(energy, GLOBAL.fEnergy);
            Play.Do("wait 60");
            Assert.False(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.False(Skill(DEFINE.SKILL.MEDITATION).bActive);
            Assert.DoesNotContain("skill.meditation.cooldown", Play.Screen());
        }

        [Fact]
        public void ProteinAddsBoostedIdleEnergyWhileActive()
        {
            Play.GameWith(() =>
            {
                GLOBAL.MentalStat.iLevel = 5;
                // 600 per minute is 10 energy per second. The 0.55 wait lines the checks up with
                // the income ticks.
                GLOBAL.WaitEnergy = 600;
            });
            Play.Do("tap 1", "wait 0.55");
            var energy = GLOBAL.fEnergy;
            Play.Press("skill.protein");
            Play.Do("wait 10");
            // Over its 10 active seconds protein adds 100 a second on top of the normal 10, then
            // only 10 a second remain. Its cooldown is over within 120 seconds.
            Assert.Equal(10 * 10 + 10 * 100, (int)(GLOBAL.fEnergy - energy));
            Assert.True(Skill(DEFINE.SKILL.PROTEIN).bCooldown);
            energy = GLOBAL.fEnergy;
            Play.Do("wait 5");
            Assert.Equal(5 * 10, (int)(GLOBAL.fEnergy - energy));
            Play.Do("wait 120");
            Assert.False(Skill(DEFINE.SKILL.PROTEIN).bCooldown);
            Assert.DoesNotContain("skill.protein.cooldown", Play.Screen());
        }

        [Fact]
        public void SteroidGivesEnergyAtOnceAndRechargeByAdClearsCooldowns()
        {
            Play.GameWith(() => GLOBAL.MentalStat.iLevel = 10);
            Play.Do("tap 1", "wait 1");
            // With 3 energy per touch, steroid gives its 300 at once. After 11 seconds both it and
            // meditation are cooling down.
            GLOBAL.TouchEnergy = 3;
            var energy = GLOBAL.fEnergy;
            Play.Press("skill.steroid");
            Assert.Equal(300, (int)(GLOBAL.fEnergy - energy));
            Play.Press("skill.meditation");
            Play.Do("wait 11");
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.True(Skill(DEFINE.SKILL.STEROID).bCooldown);

            // Recharge plays one Unity ad, clears the other skills' cooldowns and starts its own,
            // so steroid can give another 300. AD_WATCH counts that one ad.
            Play.Press("skill.recharge");
            Assert.Single(UnityEngine.Advertisements.Advertisement.played);
            Assert.False(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.False(Skill(DEFINE.SKILL.STEROID).bCooldown);
            Assert.True(Skill(DEFINE.SKILL.RECHARGE).bCooldown);
            energy = GLOBAL.fEnergy;
            Play.Press("skill.steroid");
            Assert.Equal(300, (int)(GLOBAL.fEnergy - energy));
            Assert.Equal(1, (int)GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.AD_WATCH]);
            Play.Do("wait 180");
            Assert.False(Skill(DEFINE.SKILL.STEROID).bCooldown);
            Assert.DoesNotContain("skill.steroid.cooldown", Play.Screen());
        }

        [Fact]
        public void RunningSkillsCarryOverARestart()
        {
            string save = Play.GameWith(() => GLOBAL.MentalStat.iLevel = 2);
            Play.Do("tap 1");
            Play.Press("skill.meditation");
            Play.Do("wait 2");
            // Quitting while meditation runs saves it, so after the restart it is still active and
            // keeps adding energy. It runs into its cooldown about 9 seconds later, and a further
            // restart keeps the cooldown with its time shown.
            Host.Quit();

            Play.Game(save);
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bActive);
            Assert.False(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Play.Do("tap 1");
            var energy = GLOBAL.fEnergy;
            Play.Do("wait 2");
            Assert.True(GLOBAL.fEnergy > energy);
            Play.Do("wait 7");
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Play.Restart(save);
            Play.Do("tap 1", "wait 1");
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.Contains("skill.meditation.time: 0:", Play.Screen());
        }

        [Fact]
        public void TimeAwayRunsSkillsOnIntoTheirCooldownOrClearsThem()
        {
            string save = Play.GameWith(() => GLOBAL.MentalStat.iLevel = 10);
            Play.Do("tap 1");
            Play.Press("skill.meditation");
            Play.Press("skill.steroid");
            Play.Do("wait 2");
            Host.Quit();
            // Written after Host.Quit so the quit's own save does not overwrite it. With 30
            // seconds away, meditation is past its active span and cooling down with 36 to 40
            // seconds left, and steroid is cooling too.
            ES2.Save(DateTime.Now.AddSeconds(-30), "nowTime");

            Play.Game(save);
            Assert.True(Skill(DEFINE.SKILL.MEDITATION).bCooldown);
            Assert.InRange(Skill(DEFINE.SKILL.MEDITATION).fCooltime, 36f, 40f);
            Assert.True(Skill(DEFINE.SKILL.STEROID).bCooldown);
            Host.Quit();
            // After 200 seconds away, neither skill is active.
            ES2.Save(DateTime.Now.AddSeconds(-200), "nowTime");

            Play.Game(save);
            Assert.False(Skill(DEFINE.SKILL.MEDITATION).bActive);
            Assert.False(Skill(DEFINE.SKILL.STEROID).bActive);
        }
    }
}
