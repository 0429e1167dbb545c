/*
 * Entry for one muscle type's level-up, indexed into GLOBAL.MuscleStat by muscleType. TouchUpgrade
 * levels the muscle through LevelMgr, derives the next cost and gain, redraws, and advances
 * tutorial step 6 if a step is running. SetUpgrade stores affordability in the stat's own bLevelUp
 * and lights the muscle slide's upgrade flag. SetData fills the second button's texts only when
 * bLevelUp is set.
 */
using UnityEngine;

using Prj.Game;
using Prj.UI;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

using Prj.Tuto;

namespace Prj.Slide {
	public class SldObjectMuscle : SldObject {
		public DEFINE.MUSCLE_UP muscleType;
		public GameObject gMaxBtn;
		bool bFirst=true;

		public override void TouchUpgrade ()
		{
			LevelMgr.Inst.LevelUpMuscle (muscleType);
			SetNeedAmount();

			SetUpgrade();

			if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[6]==false && GLOBAL.bTuto==true) {
				TutoMgr.Inst.NextTuto();
			}
		}

		void SetNeedAmount() {
			// The first call skips saved levels above 1, so loaded cost and gain are not grown a
			// second time.
			if(bFirst==true && GLOBAL.MuscleStat[(int)muscleType].iLevel!=1)
				return;

			if(GLOBAL.MuscleStat[(int)muscleType].iLevel==1) {
				// Level 1 seeds a cost of 60, a stat of 1 and a gain of 1.
				GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost = 60;
				GLOBAL.MuscleStat[(int)muscleType].fCurStat = 1;
				GLOBAL.MuscleStat[(int)muscleType].fPlusStat = 1;
			}
			else if(GLOBAL.MuscleStat[(int)muscleType].iLevel>=DEFINE.MAX_LEVEL) {
				gMaxBtn.SetActive (true);
			}
			else {
				// The cost grows by the percentage in iMuscleCostVar for the current level; at 50,
				// a cost of 60 becomes 90. Levels reaching here are below MAX_LEVEL, so both
				// tables need entries up to MAX_LEVEL - 1.
				GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost += 
					GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost*DEFINE.iMuscleCostVar[GLOBAL.MuscleStat[(int)muscleType].iLevel]/100;
				
				// The gain is the percentage in iMuscleEpcVar of the current stat; for example, a
				// stat of 200 at 30 gives 60.
				GLOBAL.MuscleStat[(int)muscleType].fPlusStat = GLOBAL.MuscleStat[(int)muscleType].fCurStat*DEFINE.iMuscleEpcVar[GLOBAL.MuscleStat[(int)muscleType].iLevel]/100;
			}
		}

		public override void SetUpgrade ()
		{
			if(bFirst==true) {
				SetNeedAmount();
				
				bFirst=false;
			}

			// At max level bLevelUp is cleared, so SetData leaves the second button's texts as
			// they were.
			if(GLOBAL.MuscleStat[(int)muscleType].iLevel>=DEFINE.MAX_LEVEL) {
				GLOBAL.MuscleStat [(int)muscleType].bLevelUp = false;
				gBtnAble.SetActive (false);
				gMaxBtn.SetActive(true);
			}
			else if(GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost <= GLOBAL.fEnergy) {
				GLOBAL.MuscleStat [(int)muscleType].bLevelUp = true;
				gBtnAble.SetActive (true);

				GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_MUSCLE] = true;
			}
			else {
				GLOBAL.MuscleStat [(int)muscleType].bLevelUp = false;
				gBtnAble.SetActive (false);
			}

			SetData ();
		}
		
		public override void SetData ()
		{
			tLv.text = "lv. "+GLOBAL.MuscleStat[(int)muscleType].iLevel;
			tEnergy.text = Utils.formatNumberBI(GLOBAL.MuscleStat[(int)muscleType].fCurStat);
			tBtnUp [0].text = "+"+Utils.formatNumberBI(GLOBAL.MuscleStat[(int)muscleType].fPlusStat);
			tBtnEnergy [0].text = Utils.formatNumberBI(GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost);
			
			if(GLOBAL.MuscleStat[(int)muscleType].bLevelUp==true) {
				tBtnUp [1].text = "+"+Utils.formatNumberBI(GLOBAL.MuscleStat[(int)muscleType].fPlusStat);
				tBtnEnergy [1].text = Utils.formatNumberBI(GLOBAL.MuscleStat[(int)muscleType].fLevelUpCost);
			}
		}
	}
}
