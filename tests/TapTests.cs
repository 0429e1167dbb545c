/*
 * Checks tapping and idle income: energy per tap, floating texts and the touch achievement, the
 * fever multiplier and gauge, and per-second income from the idle rates with home and vehicle
 * buffs.
 */
using System.Linq;
using ELNOVO.Global;
using ELNOVO.Manager;
using Prj.Game;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class TapTests
    {
        [Fact]
        public void TapGivesTheTouchEnergyWithAFloatingTextAndCounts()
        {
            Play.GameWith();
            // Three taps at 1 energy each make three floating "1" texts, all gone after a second.
            Play.Do("tap 3");
            Assert.Equal(3, (int)GLOBAL.fEnergy);
            Assert.Equal("3", Play.Text("hud.energy"));
            Assert.Equal(3, Play.Count("float.energy"));
            Assert.Equal("1", Play.Text("float.energy"));
            Assert.Equal(3, (int)GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.TOUCH_COUNT]);
            Play.Do("wait 1");
            Assert.Equal(0, Play.Count("float.energy"));
        }

        [Fact]
        public void FeverMultipliesTheTouchEnergyByTwelveTenthsInIntegers()
        {
            Play.GameWith(() => GLOBAL.fEnergy = 0);
            // Fever multiplies in whole numbers: 5 becomes 6, and 7 becomes 8 because 8.4 is cut
            // down, for 14 in all.
            GLOBAL.bFever = true;
            GLOBAL.TouchEnergy = 5;
            Play.Do("tap 1");
            Assert.Equal(6, (int)GLOBAL.fEnergy);
            GLOBAL.TouchEnergy = 7;
            Play.Do("tap 1");
            Assert.Equal(14, (int)GLOBAL.fEnergy);
        }

        [Fact]
        public void FeverFillsWithTapsThenDrainsBackToNormal()
        {
            Play.GameWith();
            // One tap short of DEFINE.FEVER_COUNT the gauge reads 98%. The last tap starts fever
            // with its face, animation, music and x1.2 label.
            Play.Do("tap " + (DEFINE.FEVER_COUNT - 1));
            Assert.False(GLOBAL.bFever);
            Assert.Contains("fever.gauge: 98%", Play.Screen());
            Play.Do("tap 1", "wait 0.2");
            Assert.True(GLOBAL.bFever);
            Assert.True(Play.Shown("FeverFace"));
            Assert.True(CharacterMgr.Inst.ani.GetCurrentAnimatorStateInfo(0).IsName("Test 0"));
            Assert.Contains("music: " + SOUND.BGM_GAME_FEVER, Play.Screen());
            Assert.Equal("x1.2", Play.Text("fever.multiplier"));

            // Fever is still on after about 5 seconds and over by about 11, when face, animation
            // and music return to normal.
            Play.Do("wait 5");
            Assert.True(GLOBAL.bFever);
            Play.Do("wait 6");
            Assert.False(GLOBAL.bFever);
            Assert.False(Play.Shown("FeverFace"));
            Assert.True(CharacterMgr.Inst.ani.GetCurrentAnimatorStateInfo(0).IsName("Body_Idle"));
            Assert.Contains("music: " + SOUND.BGM_GAME, Play.Screen());
        }

        [Fact]
        public void IdleIncomeFollowsTheRatesOnScreenWithHomeAndVehicleBuffs()
        {
            Play.GameWith(() =>
            {
                // 120 energy per minute gives 2 a second, while money comes in at 100 a second.
                // The 1.05 wait puts the checks between ticks.
                GLOBAL.WaitEnergy = 120;
                GLOBAL.WaitMoney = 100;
            });
            Play.Do("wait 1.05");
            var energy = GLOBAL.fEnergy;
            var money = GLOBAL.fMoney;
            Play.Do("wait 1");
            Assert.Equal(2, (int)(GLOBAL.fEnergy - energy));
            Assert.Equal(100, (int)(GLOBAL.fMoney - money));

            // Home 4 and vehicle 4 raise both rates by half, to 3 energy and 150 money a second.
            // SetMusclePoint refreshes the rates, so the HUD shows 180 energy and 9.00K money per
            // minute.
            GLOBAL.iSelectBG = 4;
            GLOBAL.iSelectVehicle = 4;
            Prj.UI.UiMgr.Inst.SetMusclePoint();
            energy = GLOBAL.fEnergy;
            money = GLOBAL.fMoney;
            Play.Do("wait 1");
            Assert.Equal(3, (int)(GLOBAL.fEnergy - energy));
            Assert.Equal(150, (int)(GLOBAL.fMoney - money));
            Assert.Equal("9.00K", Play.Text("hud.moneyPerMin"));
            Assert.Equal("180", Play.Text("hud.energyPerMin"));
        }
    }
}
