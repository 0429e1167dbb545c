/*
 * Applies level-ups and job selection to the shared static GLOBAL state. Each public method plays
 * a sound, deducts energy or money, raises a level, recomputes touch, per-second or income values,
 * refreshes the UI and slides, and reports to Analytics. Most then record achievement progress.
 * Other classes reach it through the static Inst.
 */
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using Prj.Popup;
using Prj.Slide;
using Prj.UI;
using UnityEngine;

namespace Prj.Game
{
    /// <summary>
    /// 게임 레벨과 관련된 처리를 담당 ( 매 시간마다 필요한 값 계산 )
    /// </summary>
    public class LevelMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. It is null until then, and the last instance to wake wins.
        /// </summary>
        public static LevelMgr Inst;

        #region Init
        void Awake()
        {
            Inst = this;
        }

        /// <summary>
        /// Starts at 60 and grows by 80% per muscle point: 0 points gives 60, 1 point gives 108.
        /// </summary>
        void SetMuscleLevelCost()
        {
            GLOBAL.iMuscleUpCost = 60;
            for(int i = 0; i < GLOBAL.iMusclePoint; i++)
            {
                GLOBAL.iMuscleUpCost += GLOBAL.iMuscleUpCost * 80 / 100;
            }
        }
        #endregion

        void Update()
        {
            
        }

        public void LevelUpMental()
        {
            //회원 획득 레벨 증가
            SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP1);

            GLOBAL.MentalStat.iLevel++;
            //사용한 에너지만큼 감소
            GLOBAL.fEnergy -= GLOBAL.MentalStat.fLevelUpCost;
            //터치당 획득 에너지 설정
            GLOBAL.TouchEnergy = (GLOBAL.MentalStat.fPlusStat + GLOBAL.MentalStat.fCurStat);
            GLOBAL.MentalStat.fCurStat = GLOBAL.TouchEnergy;
            //현재 근육 개수 설정 (변하는 값이 근육임)
            UiMgr.Inst.SetMusclePoint();
            SlideMgr.Inst.SlideList[(int)DEFINE.SLIDE.SLIDE_MENTAL].GetComponent<BaseSlide>().SetDisplay();

            Analytics.Inst.onMentalLevelUp(GLOBAL.MentalStat.iLevel);
            // Stores the current level itself, not an increment.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.MENTAL_LEVELUP] = GLOBAL.MentalStat.iLevel;
        }

        public void LevelUpMuscle(DEFINE.MUSCLE_UP muscleType)
        {
            //회원 근육량 레벨 증가
            SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP2);

            GLOBAL.MuscleStat[(int)muscleType].iLevel++;
            GLOBAL.fEnergy -= GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost;

            CharacterMgr.Inst.MuscleLevelUp(muscleType, false);

            //근육 레벨로 초당 에너지 설정
            GLOBAL.MuscleStat[(int)muscleType].fCurStat += GLOBAL.MuscleStat[(int)muscleType].fPlusStat;
            // Adds the whole new fCurStat, not just fPlusStat. With cur 0 and plus 1, WaitEnergy
            // gains 1, then 2 on the next level.
            GLOBAL.WaitEnergy += GLOBAL.MuscleStat[(int)muscleType].fCurStat;
                        
            GLOBAL.iMusclePoint++;
            UiMgr.Inst.SetMusclePoint();

            SlideMgr.Inst.SlideList[(int)DEFINE.SLIDE.SLIDE_MUSCLE].GetComponent<BaseSlide>().SetDisplay();
            // Runs after WaitEnergy is updated so the new rate is used.
            GameMgr.Inst.StartGetEnergy();

            Analytics.Inst.onMuscleLevelUp((int)muscleType, GLOBAL.MuscleStat[(int)muscleType].iLevel);
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.MUSCLE_LEVELUP] = GLOBAL.iMusclePoint;
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.PER_SEC_ENERGY] = GLOBAL.WaitEnergy;
            // Offsets from MUSCLE_QUAD, so the per-muscle achievements must follow MUSCLE_UP
            // order.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.MUSCLE_QUAD+(int)muscleType] = GLOBAL.MuscleStat[(int)muscleType].iLevel;
        }

        public void LevelUpSkill(DEFINE.SKILL skillType)
        {
            //각 능력 레벨 증가
            SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP1);

            // The price is read before the increment; level 1 pays SkillPrice[0]. A level of 0
            // would index -1 and throw.
            GLOBAL.fMoney -= DEFINE.SkillPrice[GLOBAL.skills[(int)skillType].iLevel - 1];
            GLOBAL.skills[(int)skillType].iLevel++;

            SlideMgr.Inst.SlideList[(int)DEFINE.SLIDE.SLIDE_MENTAL].GetComponent<BaseSlide>().SetDisplay();
            
            Analytics.Inst.onSkillLevelUp((int)skillType, GLOBAL.skills[(int)skillType].iLevel);
        }

        public void SelectJob(DEFINE.JOB jobType)
        {
            //직업 선택
            SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP3);
            GLOBAL.MyJob = jobType;
            PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_NEWJOB, false);            

            // Replaces the income with the chosen job's rate rather than adding to it.
            GLOBAL.WaitMoney = DEFINE.iJobEarnMoney[(int)GLOBAL.MyJob];

            GLOBAL.bJobUnlock[(int)jobType] = true;
            UiMgr.Inst.SetMusclePoint();

            GameMgr.Inst.StartGetMoney();

            Analytics.Inst.onJobSelect((int)jobType);
            int count = 0;
            // Counts unlocks among the first 20 jobs, so bJobUnlock needs at least 20 entries.
            for (int i = 0; i < 20; i++)
            {
                if (GLOBAL.bJobUnlock[i])
                {
                    count++;
                }
            }
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.JOB_COMPLETE] = count;
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.PER_SEC_MONEY] = GLOBAL.WaitMoney;
        }
    }
}
