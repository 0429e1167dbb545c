/*
 * Saves and restores game state kept in the static fields of ELNOVO.Global.GLOBAL, using the ES2
 * key-value store with one key per value. LoadData loads the sound options first, then rebuilds
 * the GLOBAL arrays and big-number counters with defaults, and overwrites them from storage only
 * when the "GAMESAVEDATA" marker key exists; otherwise it writes a fresh save through SaveData,
 * which sets that marker. Skill cooldowns and the offline reward are advanced by the time elapsed
 * since the stored "nowTime" and "tRewardTime" stamps, which SaveTime and SaveRewardTime refresh.
 * The instance registers itself in Inst during Awake.
 */
using System;

namespace ELNOVO.Manager
{
    public class DataMgr : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Null until Awake runs; if more than one DataMgr awakens, the last one to do so is kept.
        /// </summary>
        public static DataMgr Inst = null;

        private void Awake()
        {
            Inst = this;
            Init();
        }

        public void Init()
        {
        }

        #region Option

        /// <summary>
        /// 옵션 세이브
        /// </summary>
        public void SaveOption()
        {
            // The keys "BGM" and "EFF" are read back by LoadOption under the same names, so
            // renaming one here without renaming it there loses the setting.
            ES2.Save(ELNOVO.Global.GLOBAL.bBGM, "BGM");
            ES2.Save(ELNOVO.Global.GLOBAL.bSFX, "EFF");

            // This marker is what LoadOption tests, so it must be written for the stored flags to
            // be used on the next load.
            ES2.Save(true, "OPTION_SAVE");
        }

        /// <summary>
        /// 옵션 로드
        /// </summary>
        public void LoadOption()
        {
            // With no marker, both sounds default to on and are saved at once, so the next call
            // takes the loading branch.
            if (ES2.Exists("OPTION_SAVE"))
            {
                ELNOVO.Global.GLOBAL.bBGM = ES2.Load<bool>("BGM");
                ELNOVO.Global.GLOBAL.bSFX = ES2.Load<bool>("EFF");
            }
            else
            {
                ELNOVO.Global.GLOBAL.bBGM = true;
                ELNOVO.Global.GLOBAL.bSFX = true;

                SaveOption();
            }
        }
        #endregion

        #region Save

        /// <summary>
        /// 로드 데이터
        /// </summary>
        public void LoadData(bool bReset = false)
        {
            LoadOption();

            // Every array is rebuilt with Init-ed entries before loading, so any slot whose key is
            // missing below keeps a default. The sizes 9, 4, 22, 20 and 12 are repeated as loop
            // bounds here, in SetSkill and in the save methods, and must all agree.
            ELNOVO.Global.GLOBAL.MuscleStat = new Prj.Data.BaseStat[9];
            for (int i = 0; i < 9; i++)
            {
                ELNOVO.Global.GLOBAL.MuscleStat[i] = new Prj.Data.BaseStat();
                ELNOVO.Global.GLOBAL.MuscleStat[i].Init();
            }

            ELNOVO.Global.GLOBAL.MentalStat = new Prj.Data.BaseStat();
            ELNOVO.Global.GLOBAL.MentalStat.Init();

            ELNOVO.Global.GLOBAL.bUpgrade = new bool[5];

            ELNOVO.Global.GLOBAL.bJobUnlock = new bool[20];

            ELNOVO.Global.GLOBAL.fEnergy = new BigInteger();
            ELNOVO.Global.GLOBAL.fMoney = new BigInteger();
            ELNOVO.Global.GLOBAL.iMusclePoint = new BigInteger();
            ELNOVO.Global.GLOBAL.WaitEnergy = new BigInteger();
            ELNOVO.Global.GLOBAL.WaitMoney = new BigInteger();
            ELNOVO.Global.GLOBAL.TouchEnergy = new BigInteger();

            ELNOVO.Global.GLOBAL.skills = new Prj.Data.BaseSkillStat[4];
            for (int i = 0; i < 4; i++)
            {
                ELNOVO.Global.GLOBAL.skills[i] = new Prj.Data.BaseSkillStat();
                ELNOVO.Global.GLOBAL.skills[i].Init();
            }

            ELNOVO.Global.GLOBAL.AchiveData = new BigInteger[22];
            ELNOVO.Global.GLOBAL.AchiveLv = new int[22];
            for (int i = 0; i < 22; i++)
            {
                ELNOVO.Global.GLOBAL.AchiveData[i] = new BigInteger();
                ELNOVO.Global.GLOBAL.AchiveLv[i] = 0;
            }

            ELNOVO.Global.GLOBAL.bHomeUnlock = new bool[Global.DEFINE.MAX_HOME];
            for (int i = 0; i < Global.DEFINE.MAX_HOME; i++)
                ELNOVO.Global.GLOBAL.bHomeUnlock[i] = false;

            // The first home is always unlocked; this is set again after loading so a stored false
            // cannot lock it.
            ELNOVO.Global.GLOBAL.bHomeUnlock[0] = true;

            ELNOVO.Global.GLOBAL.bVehicleUnlock = new bool[Global.DEFINE.MAX_VEHICLE];
            for (int i = 0; i < Global.DEFINE.MAX_VEHICLE; i++)
                ELNOVO.Global.GLOBAL.bVehicleUnlock[i] = false;

            ELNOVO.Global.GLOBAL.bTutoProcess = new bool[12];

            // Each key below is loaded on its own with a fallback, so a save that lacks newer keys
            // still loads.
            if (ES2.Exists("GAMESAVEDATA"))
            {
                // bFirst falls back to true when missing, but SaveData always stores false, so it
                // reads false once any save has been written.
                ELNOVO.Global.GLOBAL.bFirst = ES2.Exists("bFirst") ? ES2.Load<bool>("bFirst") : true;
                ELNOVO.Global.GLOBAL.bTutoCompleted = ES2.Exists("bTutoCompleted") ? ES2.Load<bool>("bTutoCompleted") : false;
                ELNOVO.Global.GLOBAL.tutoIdx = ES2.Exists("tutoIdx") ? ES2.Load<int>("tutoIdx") : 0;
                // The stored keys "tutoIdx1" and "tutoIdx2" differ from the field names; SaveData
                // writes the same keys and the two must stay matched.
                ELNOVO.Global.GLOBAL.tutoStageIdx = ES2.Exists("tutoIdx1") ? ES2.Load<int>("tutoIdx1") : 0;

                ELNOVO.Global.GLOBAL.tutoSubIdx = ES2.Exists("tutoIdx2") ? ES2.Load<int>("tutoIdx2") : 0;

                for (int i = 0; i < 12; i++)
                {
                    ELNOVO.Global.GLOBAL.bTutoProcess[i] = ES2.Exists("bTutoProcess" + i) ? ES2.Load<bool>("bTutoProcess" + i) : false;
                }

                ELNOVO.Global.GLOBAL.iJewel = ES2.Exists("iJewel") ? ES2.Load<int>("iJewel") : 0;
                // A missing stamp falls back to now, which makes the elapsed time seen by SetSkill
                // zero.
                ELNOVO.Global.GLOBAL.nowTime = ES2.Exists("nowTime") ? ES2.Load<System.DateTime>("nowTime") : System.DateTime.Now;

                for (int i = 0; i < 9; i++)
                {
                    if (ES2.Exists("MuscleStat" + i))
                    {
                        ELNOVO.Global.GLOBAL.MuscleStat[i] = ES2.Load<Prj.Data.BaseStat>("MuscleStat" + i);
                    }
                }

                for (int i = 0; i < 22; i++)
                {
                    if (ES2.Exists("AchiveData" + i))
                    {
                        ELNOVO.Global.GLOBAL.AchiveData[i] = ES2.Load<BigInteger>("AchiveData" + i);
                        // The level is read only when its data key exists; SaveData always writes
                        // both keys together.
                        ELNOVO.Global.GLOBAL.AchiveLv[i] = ES2.Load<int>("AchiveLv" + i);
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    if (ES2.Exists("skills" + i))
                    {
                        ELNOVO.Global.GLOBAL.skills[i] = ES2.Load<Prj.Data.BaseSkillStat>("skills" + i);
                    }
                }
                // Must run after the skills and nowTime are loaded, since it subtracts the seconds
                // elapsed since that stamp.
                SetSkill();

                if (ES2.Exists("MentalStat"))
                {
                    ELNOVO.Global.GLOBAL.MentalStat = ES2.Load<Prj.Data.BaseStat>("MentalStat");
                }

                for (int i = 0; i < 20; i++)
                {
                    ELNOVO.Global.GLOBAL.bJobUnlock[i] = ES2.Exists("bJobUnlock" + i) ? ES2.Load<bool>("bJobUnlock" + i) : false;
                }

                for (int i = 0; i < Global.DEFINE.MAX_HOME; i++)
                {
                    ELNOVO.Global.GLOBAL.bHomeUnlock[i] = ES2.Exists("bHomeUnlock" + i) ? ES2.Load<bool>("bHomeUnlock" + i) : false;
                }
                ELNOVO.Global.GLOBAL.bHomeUnlock[0] = true;
                ELNOVO.Global.GLOBAL.iSelectBG = ES2.Exists("iSelectBG") ? ES2.Load<int>("iSelectBG") : 0;

                for (int i = 0; i < Global.DEFINE.MAX_VEHICLE; i++)
                {
                    ELNOVO.Global.GLOBAL.bVehicleUnlock[i] = ES2.Exists("bVehicleUnlock" + i) ? ES2.Load<bool>("bVehicleUnlock" + i) : false;
                }
                // Defaults to -1 here and in the no-save branch below, like the MyJob fallback.
                ELNOVO.Global.GLOBAL.iSelectVehicle = ES2.Exists("iSelectVehicle") ? ES2.Load<int>("iSelectVehicle") : -1;

                // Stored as an int and cast back to the enum; the -1 fallback is cast as is.
                ELNOVO.Global.GLOBAL.MyJob = (ELNOVO.Global.DEFINE.JOB)(ES2.Exists("MyJob") ? ES2.Load<int>("MyJob") : -1);

                ELNOVO.Global.GLOBAL.fEnergy = ES2.Exists("fEnergy") ? ES2.Load<BigInteger>("fEnergy") : 0;
                ELNOVO.Global.GLOBAL.fMoney = ES2.Exists("fMoney") ? ES2.Load<BigInteger>("fMoney") : 0;

                ELNOVO.Global.GLOBAL.iMusclePoint = ES2.Exists("iMusclePoint") ? ES2.Load<BigInteger>("iMusclePoint") : 0;

                ELNOVO.Global.GLOBAL.WaitEnergy = ES2.Exists("WaitEnergy") ? ES2.Load<BigInteger>("WaitEnergy") : 0;

                ELNOVO.Global.GLOBAL.WaitMoney = ES2.Exists("WaitMoney") ? ES2.Load<BigInteger>("WaitMoney") : 0;

                // Unlike the other counters, this one falls back to 1 rather than 0.
                ELNOVO.Global.GLOBAL.TouchEnergy = ES2.Exists("TouchEnergy") ? ES2.Load<BigInteger>("TouchEnergy") : 1;
            }
            else
            {
                // No save exists, so the defaults built above are written out, which also creates
                // the marker.
                ELNOVO.Global.GLOBAL.iSelectVehicle = -1;
                SaveData();
            }


        }

        /// <summary>
        /// For each stored skill, subtracts the seconds since nowTime from fCooltime. When not yet
        /// cooling down and the time runs out, the overshoot is carried into a full
        /// fSkillCoolTime[i]; for example 10 left, 30 elapsed and a cooldown of 60 gives -20 + 60 =
        /// 40 with bCooldown set, while 100 elapsed gives -90 + 60 = -30 and both flags cleared. An
        /// inactive skill still marked cooling down is cleared outright.
        /// </summary>
        private void SetSkill()
        {
            for (int i = 0; i < 4; i++)
            {
                if (ES2.Exists("skills" + i))
                {
                    if (ELNOVO.Global.GLOBAL.skills[i].bActive)
                    {
                        if (ELNOVO.Global.GLOBAL.skills[i].bCooldown)
                        {
                            // Already cooling down: for example 5 left and 8 elapsed gives -3, so
                            // both flags are cleared.
                            ELNOVO.Global.GLOBAL.skills[i].fCooltime -= (float)(System.DateTime.Now - ELNOVO.Global.GLOBAL.nowTime).TotalSeconds;
                            if (ELNOVO.Global.GLOBAL.skills[i].fCooltime < 0)
                            {
                                ELNOVO.Global.GLOBAL.skills[i].bCooldown = false;
                                ELNOVO.Global.GLOBAL.skills[i].bActive = false;
                            }
                        }
                        else
                        {
                            ELNOVO.Global.GLOBAL.skills[i].fCooltime -= (float)(System.DateTime.Now - ELNOVO.Global.GLOBAL.nowTime).TotalSeconds;
                            if (ELNOVO.Global.GLOBAL.skills[i].fCooltime < 0)
                            {
                                ELNOVO.Global.GLOBAL.skills[i].fCooltime += Global.DEFINE.fSkillCoolTime[i];
                                if (ELNOVO.Global.GLOBAL.skills[i].fCooltime < 0)
                                {
                                    ELNOVO.Global.GLOBAL.skills[i].bCooldown = false;
                                    ELNOVO.Global.GLOBAL.skills[i].bActive = false;
                                }
                                else
                                    ELNOVO.Global.GLOBAL.skills[i].bCooldown = true;
                            }
                        }
                    }
                    else if (ELNOVO.Global.GLOBAL.skills[i].bCooldown)
                    {
                        // An inactive skill that is still marked as cooling down is reset with
                        // zero time left.
                        ELNOVO.Global.GLOBAL.skills[i].fCooltime = 0;
                        ELNOVO.Global.GLOBAL.skills[i].bCooldown = false;
                        ELNOVO.Global.GLOBAL.skills[i].bActive = false;
                    }
                }
            }
        }

        public void SaveMuscle()
        {
            for (int i = 0; i < 9; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.MuscleStat[i], "MuscleStat" + i);
            }
        }

        public void SaveMental()
        {
            ES2.Save(ELNOVO.Global.GLOBAL.MentalStat, "MentalStat");
        }

        public void SaveJob()
        {
            for (int i = 0; i < 20; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.bJobUnlock[i], "bJobUnlock" + i);
            }
            ES2.Save((int)ELNOVO.Global.GLOBAL.MyJob, "MyJob");
            // WaitMoney is also written by SaveData; saving it here keeps it current when only job
            // data is saved.
            ES2.Save(ELNOVO.Global.GLOBAL.WaitMoney, "WaitMoney");
        }


        public void SaveSkill()
        {
            for (int i = 0; i < 4; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.skills[i], "skills" + i);
            }

            // The stamp is refreshed with the skills so the next SetSkill measures elapsed time
            // from this save.
            SaveTime();
        }

        /// <summary>
        /// Stamps the current time under "nowTime", which LoadData and SetSkill use to measure
        /// elapsed seconds.
        /// </summary>
        public void SaveTime()
        {
            UnityEngine.Debug.Log("SaveTime");
            ES2.Save(System.DateTime.Now, "nowTime");
        }

        /// <summary>
        /// 세이브 데이터
        /// </summary>
        public void SaveData()
        {
            // Writes the marker LoadData checks, then each key LoadData reads back.
            ES2.Save(true, "GAMESAVEDATA");

            SaveMuscle();
            SaveJob();
            SaveMental();
            SaveSkill();

            // Stored as false on every save, so only a missing key makes LoadData report a first
            // run.
            ES2.Save(false, "bFirst");

            ES2.Save(ELNOVO.Global.GLOBAL.iJewel, "iJewel");

            ES2.Save(ELNOVO.Global.GLOBAL.iSelectBG, "iSelectBG");
            ES2.Save(ELNOVO.Global.GLOBAL.iSelectVehicle, "iSelectVehicle");

            ES2.Save(ELNOVO.Global.GLOBAL.bTutoCompleted, "bTutoCompleted");
            ES2.Save(ELNOVO.Global.GLOBAL.tutoIdx, "tutoIdx");
            ES2.Save(ELNOVO.Global.GLOBAL.tutoStageIdx, "tutoIdx1");
            ES2.Save(ELNOVO.Global.GLOBAL.tutoSubIdx, "tutoIdx2");
            for (int i = 0; i < 12; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.bTutoProcess[i], "bTutoProcess" + i);
            }

            ES2.Save(ELNOVO.Global.GLOBAL.fEnergy, "fEnergy");
            ES2.Save(ELNOVO.Global.GLOBAL.fMoney, "fMoney");
            ES2.Save(ELNOVO.Global.GLOBAL.iMusclePoint, "iMusclePoint");

            ES2.Save(ELNOVO.Global.GLOBAL.WaitEnergy, "WaitEnergy");
            ES2.Save(ELNOVO.Global.GLOBAL.WaitMoney, "WaitMoney");
            ES2.Save(ELNOVO.Global.GLOBAL.TouchEnergy, "TouchEnergy");

            for (int i = 0; i < Global.DEFINE.MAX_HOME; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.bHomeUnlock[i], "bHomeUnlock" + i);
            }

            for (int i = 0; i < Global.DEFINE.MAX_VEHICLE; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.bVehicleUnlock[i], "bVehicleUnlock" + i);
            }

            for (int i = 0; i < 22; i++)
            {
                ES2.Save(ELNOVO.Global.GLOBAL.AchiveData[i], "AchiveData" + i);
                ES2.Save(ELNOVO.Global.GLOBAL.AchiveLv[i], "AchiveLv" + i);
            }
        }
        #endregion

        #region Push
        public void LoadPushNoti()
        {
            // Notifications fall back to on and bNotiSet to off when their keys are missing.
            ELNOVO.Global.GLOBAL.bNoti = ES2.Exists("bNoti") ? ES2.Load<bool>("bNoti") : true;
            ELNOVO.Global.GLOBAL.bNotiSet = ES2.Exists("bNotiSet") ? ES2.Load<bool>("bNotiSet") : false;
        }

        public void SavePushNoti()
        {
            ES2.Save(ELNOVO.Global.GLOBAL.bNoti, "bNoti");
            ES2.Save(ELNOVO.Global.GLOBAL.bNotiSet, "bNotiSet");
        }
        #endregion

        #region Getter / Setter

        /// <summary>
        /// 보상 시간 로드.
        /// </summary>
        public void LoadRewardTime()
        {
            // A missing stamp falls back to now, giving zero minutes and so no reward.
            ELNOVO.Global.GLOBAL.tRewardTime = ES2.Exists("tRewardTime") ? ES2.Load<System.DateTime>("tRewardTime") : System.DateTime.Now;

            // With no energy rate the reward fields are left untouched and no popup is flagged.
            if (ELNOVO.Global.GLOBAL.WaitEnergy != 0)
            {
                // Minutes are truncated and capped at 360. For example 500 minutes away with
                // WaitEnergy 3 and WaitMoney 2 gives 360 × 3 = 1080 energy and 360 × 2 = 720
                // money; a clock set back gives negative minutes, which fail the check below.
                long offMin = (long)((System.DateTime.Now - ELNOVO.Global.GLOBAL.tRewardTime).TotalMinutes);

                if (offMin > 360)
                    offMin = 360;

                ELNOVO.Global.GLOBAL.biRewardEnergy = offMin * ELNOVO.Global.GLOBAL.WaitEnergy;
                if (ELNOVO.Global.GLOBAL.WaitMoney != 0)
                    ELNOVO.Global.GLOBAL.biRewardMoney = offMin * ELNOVO.Global.GLOBAL.WaitMoney;
                else
                    ELNOVO.Global.GLOBAL.biRewardMoney = 0;

                // The stamp is reset only when something is paid out, so the same minutes are not
                // counted twice; when nothing is paid, minutes keep adding up to the cap.
                if (ELNOVO.Global.GLOBAL.biRewardEnergy > 0 || ELNOVO.Global.GLOBAL.biRewardMoney > 0)
                {
                    ELNOVO.Global.GLOBAL.bShowRewardPopup = true;

                    // 타임 재갱신
                    SaveRewardTime();
                }
            }
        }

        /// <summary>
        /// 보상 시간 세이브.
        /// </summary>
        public void SaveRewardTime()
        {
            // Stamps the current time that LoadRewardTime measures offline minutes from.
            ES2.Save(System.DateTime.Now, "tRewardTime");
        }

        #endregion
    }
}
