/*
 * Entry for the mental stat's level-up. TouchUpgrade asks LevelMgr to level up, then SetNeedAmount
 * derives the next cost and per-level gain in GLOBAL.MentalStat, and SetUpgrade and SetData
 * redraw. The bFirst guard means the first SetUpgrade only seeds values at level 1 and never grows
 * values that are already stored.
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
	public class SldObjectMental : SldObject {
		bool bFirst=true;
		bool bLevelUp;
		public GameObject gMaxBtn;

		public override void TouchUpgrade ()
		{
			LevelMgr.Inst.LevelUpMental ();
			SetNeedAmount();
			SetUpgrade();

			if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[3]==false && GLOBAL.bTuto==true) {
				TutoMgr.Inst.NextTuto();
				TutoMgr.Inst.SetTuto();
			}
		}

		void SetNeedAmount() {
			// On the first refresh, a saved level above 1 already has its cost and gain, so those
			// values are kept as loaded.
			if(bFirst==true && GLOBAL.MentalStat.iLevel!=1)
				return;

			// Level 1 seeds a cost of 15, a stat of 1 and a gain of 1, and also sets TouchEnergy
			// to the stat.
			if(GLOBAL.MentalStat.iLevel==1) {
				GLOBAL.MentalStat.fLevelUpCost = 15;
				GLOBAL.MentalStat.fCurStat = 1;
				GLOBAL.TouchEnergy = GLOBAL.MentalStat.fCurStat;
				GLOBAL.MentalStat.fPlusStat = 1;
			}
			else if(GLOBAL.MentalStat.iLevel>=DEFINE.MAX_LEVEL) {
				gMaxBtn.SetActive (true);
			}
			else {
				// Each level-up adds 80% to the cost, so 15 becomes 27.
				GLOBAL.MentalStat.fLevelUpCost += GLOBAL.MentalStat.fLevelUpCost*80/100;

				if(GLOBAL.MentalStat.iLevel==2) {
					GLOBAL.MentalStat.fPlusStat = 2;
				}
				else {
					// From level 3 onward the gain is 62% of the current stat; for example, a stat
					// of 100 gives 62.
					GLOBAL.MentalStat.fPlusStat = GLOBAL.MentalStat.fCurStat*62/100;
				}
			}
		}

		public override void SetUpgrade ()
		{
			if(bFirst==true) {
				SetNeedAmount();

				bFirst=false;
			}

			if(GLOBAL.MentalStat.iLevel>=DEFINE.MAX_LEVEL) {
				gMaxBtn.SetActive (true);
				gBtnAble.SetActive (false);
				bLevelUp = false;
			}
			else if(GLOBAL.MentalStat.fLevelUpCost <= GLOBAL.fEnergy) {
				gBtnAble.SetActive (true);
				bLevelUp = true;

				GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_MENTAL] = true;
			}
			else {
				gBtnAble.SetActive (false);
				bLevelUp = false;
			}

			SetData ();
		}
		
		public override void SetData ()
		{
			tLv.text = "lv. "+GLOBAL.MentalStat.iLevel;
			tEnergy.text = Utils.formatNumberBI(GLOBAL.MentalStat.fCurStat);
			tBtnUp [0].text = "+"+Utils.formatNumberBI(GLOBAL.MentalStat.fPlusStat);
			tBtnEnergy [0].text = Utils.formatNumberBI(GLOBAL.MentalStat.fLevelUpCost);

			if(bLevelUp==true) {
				tBtnUp [1].text = "+"+Utils.formatNumberBI(GLOBAL.MentalStat.fPlusStat);
				tBtnEnergy [1].text = Utils.formatNumberBI(GLOBAL.MentalStat.fLevelUpCost);
			}
		}
	}
}
