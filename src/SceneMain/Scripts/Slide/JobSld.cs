/*
 * Slide listing jobs. SetDisplay clears the job upgrade flag and has every SldObjectJob refresh;
 * any locked job whose requirement is met sets the flag again. It then shows or hides the upgrade
 * icons and may start tutorial step 7. SetSlot refreshes the entries alone.
 */
using UnityEngine;

using Prj.Game;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

using Prj.Tuto;
using Prj.UI;

namespace Prj.Slide { 
	public class JobSld : BaseSlide {
		public SldObjectJob[] SldObjList;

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
			GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_JOB] = false;

			for(int i=0; i<SldObjList.Length; i++) {
				SldObjList[i].SetUpgrade();
			}

			if(GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_JOB]==true) {
				gUpIcon.SetActive(true);
				gUpIconSelected.SetActive(true);
				if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[7]==false && GLOBAL.bTuto==false) {
					TutoMgr.Inst.SetTuto();
				}
			}
			else {
				gUpIcon.SetActive(false);
				gUpIconSelected.SetActive(false);
			}
		}
		
		/// <summary>
		/// This does not reset GLOBAL.bUpgrade first, so a flag set earlier stays true until the
		/// next SetDisplay.
		/// </summary>
		public void SetSlot() {
			for(int i=0; i<SldObjList.Length; i++) {
				SldObjList[i].SetUpgrade();
			}
		}
		
		public void TouchLevelUp() {
			Debug.Log ("TouchLevelUp");
			SetDisplay();
		}
	}
}
