/*
 * Checks that DataMgr.SaveData writes progress a fresh start reads back. Play.Start restores every
 * static to its first value, so jewels read 0 until one Engine.Frame lets the load run. The
 * 30-digit money must return exactly as a BigInteger, and bFirst must be false for a returning
 * player.
 */
using System.Numerics;
using ELNOVO.Global;
using ELNOVO.Manager;
using UnityEngine;
using Xunit;

namespace MuscleKing.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ProgressSavedByDataMgrComesBackOnAFreshStart()
        {
            string save = Play.Game();
            GLOBAL.iJewel = 250;
            GLOBAL.MuscleStat[(int)DEFINE.MUSCLE_UP.HIP].iLevel = 7;
            GLOBAL.MyJob = DEFINE.JOB.BOUNCER;
            GLOBAL.bJobUnlock[(int)DEFINE.JOB.BOUNCER] = true;
            GLOBAL.bHomeUnlock[2] = true;
            GLOBAL.iSelectBG = 2;
            GLOBAL.fMoney = BigInteger.Parse("123456789012345678901234567890");
            DataMgr.Inst.SaveData();

            Play.Start(save);
            Assert.Equal(0, GLOBAL.iJewel);
            Engine.Frame();

            Assert.Equal(250, GLOBAL.iJewel);
            Assert.Equal(7, GLOBAL.MuscleStat[(int)DEFINE.MUSCLE_UP.HIP].iLevel);
            Assert.Equal(DEFINE.JOB.BOUNCER, GLOBAL.MyJob);
            Assert.True(GLOBAL.bJobUnlock[(int)DEFINE.JOB.BOUNCER]);
            Assert.True(GLOBAL.bHomeUnlock[2]);
            Assert.Equal(2, GLOBAL.iSelectBG);
            Assert.Equal(BigInteger.Parse("123456789012345678901234567890"), GLOBAL.fMoney);
            Assert.False(GLOBAL.bFirst);
        }
    }
}
