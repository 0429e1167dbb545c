/*
 * Slide for the mental stat and the skills. SetDisplay clears the mental upgrade flag and
 * refreshes the mental level slot, the skill manager and each skill slot in that order. The flag
 * they leave behind then shows the upgrade icons and may start tutorial step 2.
 */
using UnityEngine;

using Prj.Game;
using Prj.Slide;
using Prj.Skill;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

using Prj.Tuto;
using Prj.UI;

namespace Prj.Slide { 
	public class MentalSld : BaseSlide {
		public SldObjectMental slot;
		public SldObjectSkill[] skillSlot;

		public override void OnShowSlide(bool callback, int iType=0) {
			base.OnShowSlide(callback, iType);

			SetDisplay();
		}
		public override void EndShowSlide() {
			base.EndShowSlide();
		}
		public override void OnHideSlide(bool callback) {
			base.OnHideSlide(callback);
			
		}
		public override void OnHideSlideNow(bool callback) {
			base.OnHideSlideNow(callback);
		}
		public override void OnReload() {
			base.OnReload();
			
			SetDisplay();
		}
		public override void SetDisplay() {
			// Cleared first so that only this refresh decides the icons;
			// SldObjectMental.SetUpgrade sets it when a level-up is affordable.
			GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_MENTAL] = false;

			slot.SetUpgrade ();

			SkillMgr.Inst.SetDisplay ();

			for(int i=0; i<skillSlot.Length; i++) {
				skillSlot[i].SetUpgrade();
			}

			if(GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_MENTAL]==true) {
				gUpIcon.SetActive(true);
				gUpIconSelected.SetActive(true);
				if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[2]==false && GLOBAL.bTuto==false) {
					TutoMgr.Inst.SetTuto();
				}
			}
			else {
				gUpIcon.SetActive(false);
				gUpIconSelected.SetActive(false);
			}
		}

		public void TouchLevelUp() {
			Debug.Log ("TouchLevelUp");
			SetDisplay();
		}
	}
}
