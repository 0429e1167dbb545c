/*
 * Drives the growth loop end to end through Play, which boots the game on a fresh save, restarts
 * it with the given setup stored, then presses named buttons, runs script lines such as "tap n"
 * and "wait s", and reads named on-screen texts. Each test checks both the GLOBAL state and the
 * screen after spending energy on mental and muscle levels, muscle points on jobs, money on homes
 * and vehicles, and jewels or billing in the shop.
 */
using System.Linq;
using ELNOVO.Global;
using Prj.Game;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace MuscleKing.Tests
{
    public class GrowTests
    {
        [Fact]
        public void MentalLevelsUpWhenTheEnergySufficesAndStopsAtMax()
        {
            // 20 energy against a cost of 15 leaves 5. The level-up also raises touch energy to 2,
            // so the one tap afterwards brings energy to 7. The next cost of 27 is then out of
            // reach, which is why the up button disappears.
            Play.GameWith(() => GLOBAL.fEnergy = 20);
            Play.Press("tab.mental");
            Assert.Equal("15", Play.Text("mental.up.cost"));
            Assert.True(Play.Press("mental.up"));
            Assert.Equal(2, GLOBAL.MentalStat.iLevel);
            Assert.Equal(5, (int)GLOBAL.fEnergy);
            Assert.Equal(2, (int)GLOBAL.TouchEnergy);
            Assert.Equal("27", Play.Text("mental.cost"));
            Assert.False(Play.OnScreen("mental.up"));
            Play.Do("tap 1");
            Assert.Equal(7, (int)GLOBAL.fEnergy);

            // The level is set one short of the maximum, with exactly its cost in energy. The tap
            // before pressing lets the screen refresh so the up button is offered again.
            GLOBAL.MentalStat.iLevel = DEFINE.MAX_LEVEL - 1;
            GLOBAL.fEnergy = GLOBAL.MentalStat.fLevelUpCost;
            Play.Do("tap 1");
            Assert.True(Play.Press("mental.up"));
            Assert.Equal(DEFINE.MAX_LEVEL, GLOBAL.MentalStat.iLevel);
            Assert.Equal("MAX", Play.Text("mental.max"));
            // Even after 100 more taps the button stays hidden once the level is at
            // DEFINE.MAX_LEVEL.
            Play.Do("tap 100");
            Assert.False(Play.OnScreen("mental.up"));
        }

        [Fact]
        public void MuscleLevelUpRaisesTheEnergyRateAndReshapesTheBodyEveryFiveLevels()
        {
            // One chest level costs 60, raises the idle rate to 2 per minute, grants one muscle
            // point and sets the next cost to 66.
            Play.GameWith(() => GLOBAL.fEnergy = 100000);
            Play.Press("tab.muscle");
            Transform chest = CharacterMgr.Inst.gMuscleList[(int)DEFINE.MUSCLE.CHESTL].transform;
            float start = chest.localScale.x;
            Assert.True(Play.Press("muscle.chest.up"));
            Assert.Equal(2, GLOBAL.MuscleStat[(int)DEFINE.MUSCLE_UP.CHEST].iLevel);
            Assert.Equal(100000 - 60, (int)GLOBAL.fEnergy);
            Assert.Equal(2, (int)GLOBAL.WaitEnergy);
            Assert.Equal("2", Play.Text("hud.energyPerMin"));
            Assert.Equal("1", Play.Text("hud.musclePoints"));
            Assert.Equal("66", Play.Text("muscle.chest.cost"));
            // The scale is read after a wait so any reshaping has had time to apply. At level 2 it
            // must still equal the starting scale.
            Play.Do("wait 1");
            Assert.Equal(start, chest.localScale.x);

            // Three more presses take the chest to level 5, the first level where its scale grows.
            // Each press adds a muscle point, for 4 in all.
            for (int i = 0; i < 3; i++) Play.Press("muscle.chest.up");
            Play.Do("wait 1");
            Assert.Equal(5, GLOBAL.MuscleStat[(int)DEFINE.MUSCLE_UP.CHEST].iLevel);
            Assert.True(chest.localScale.x > start);
            Assert.Equal(4, (int)GLOBAL.iMusclePoint);

            // Skip(1) leaves out the first MUSCLE_UP value. Each remaining stat gets one press
            // that must succeed and add a point, so 12 is the chest's 4 plus one per other stat.
            foreach (DEFINE.MUSCLE_UP m in System.Enum.GetValues(typeof(DEFINE.MUSCLE_UP)).Cast<DEFINE.MUSCLE_UP>().Skip(1))
                Assert.True(Play.Press("muscle." + m.ToString().ToLower() + ".up"));
            Assert.All(GLOBAL.MuscleStat.Skip(1), s => Assert.Equal(2, s.iLevel));
            Assert.Equal(12, (int)GLOBAL.iMusclePoint);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void AJobOpensAtItsMusclePointsAndPaysWithItsCostume()
        {
            // One muscle point is enough to open delivery but not mover.
            Play.GameWith(() => GLOBAL.iMusclePoint = 1);
            Play.Press("tab.job");
            Assert.True(Play.OnScreen("job.delivery"));
            Assert.False(Play.OnScreen("job.mover"));
            Assert.True(Play.Press("job.delivery"));
            Play.Do("wait 1");
            // The NEWJOB popup shows job index 0 with its image and first costume, and the job row
            // is then marked as current.
            Assert.Equal(DEFINE.POPUP.POPUP_NEWJOB, Prj.Popup.PopupMgr.Inst.curIdx);
            Assert.Equal(DEFINE.JOB_NAME[0], Play.Text("newjob.name"));
            Assert.Equal(DEFINE.JOB_DISCRIPTION[0], Play.Text("newjob.description"));
            Assert.True(Play.Shown("JobImg_0000"));
            Assert.True(Play.Shown("Costume_0000_0000"));
            Assert.Equal("my job", Play.Text("job.delivery.current"));
            var money = GLOBAL.fMoney;
            // The job then pays 1 money per second, which the HUD shows as 60 per minute.
            Play.Do("wait 1");
            Assert.Equal(1, (int)(GLOBAL.fMoney - money));
            Assert.Equal("60", Play.Text("hud.moneyPerMin"));
        }

        [Fact]
        public void HomesAndVehiclesAreBoughtSelectedAndShown()
        {
            // With 700 money, home 1 costs 100 and home 2 is not yet offered. Selecting the owned
            // home 0 costs nothing and swaps the background object.
            Play.GameWith(() => GLOBAL.fMoney = 700);
            Play.Press("tab.home");
            Assert.False(Play.OnScreen("home.2.buy"));
            Assert.True(Play.Press("home.1.buy"));
            Play.Do("wait 0.5");
            Assert.Equal(600, (int)GLOBAL.fMoney);
            Assert.True(Play.Shown("Background_0001"));
            Assert.Equal("selected", Play.Text("home.1.selected"));
            Assert.True(Play.Press("home.0.select"));
            Assert.True(Play.Shown("Background_0000"));
            Assert.False(Play.Shown("Background_0001"));
            Assert.Equal(600, (int)GLOBAL.fMoney);

            // Vehicle 0 takes the remaining 500, leaving 100, and becomes the selection. Home 1
            // stays selectable because it is owned.
            Assert.True(Play.Press("view.vehicles"));
            Assert.True(Play.Press("vehicle.0.buy"));
            Assert.True(Play.Shown("Vehicles_0000"));
            Assert.Equal(100, (int)GLOBAL.fMoney);
            Assert.Equal(0, GLOBAL.iSelectVehicle);
            Assert.True(Play.Press("view.homes"));
            Assert.True(Play.OnScreen("home.1.select"));
        }

        [Fact]
        public void ShopPacksCostJewelsAndJewelPacksGoThroughBilling()
        {
            Play.GameWith(() =>
            {
                // The two packs below cost 200 jewels together. Their yields are checked against
                // the rates set here: 3000 energy with rate 10 and 36000 money with rate 2.
                GLOBAL.iJewel = 250;
                GLOBAL.WaitEnergy = 10;
                GLOBAL.WaitMoney = 2;
            });
            Play.Press("tab.shop");
            var energy = GLOBAL.fEnergy;
            Assert.True(Play.Press("shop.energy"));
            Assert.Equal(3000, (int)(GLOBAL.fEnergy - energy));
            var money = GLOBAL.fMoney;
            Assert.True(Play.Press("shop.money"));
            Assert.Equal(36000, (int)(GLOBAL.fMoney - money));
            Assert.Equal(50, GLOBAL.iJewel);
            Assert.False(Play.OnScreen("shop.energy"));

            // With no paid purchase queued, the jewel pack leaves jewels at 50, and bTouch must be
            // true again so input is not left blocked.
            Assert.True(Play.Press("shop.jewel1"));
            Play.Do("wait 0.1");
            Assert.Equal(50, GLOBAL.iJewel);
            Assert.True(GLOBAL.bTouch);

            // Queues the next purchase to succeed, so pack 2 adds its DEFINE.JewelAmount entry in
            // memory, on the HUD and in the ES2 save under "iJewel".
            UnityPurchasing.PayNextPurchaseForTest();
            Assert.True(Play.Press("shop.jewel2"));
            Play.Do("wait 0.1");
            Assert.Equal(50 + DEFINE.JewelAmount[1], GLOBAL.iJewel);
            Assert.Equal((50 + DEFINE.JewelAmount[1]).ToString(), Play.Text("hud.jewel"));
            Assert.Equal(50 + DEFINE.JewelAmount[1], ES2.Load<int>("iJewel"));
        }
    }
}
