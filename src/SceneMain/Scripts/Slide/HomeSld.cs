/*
 * Slide listing homes and vehicles, with iSelectView choosing the visible list (0 homes, 1
 * vehicles). SetDisplay clears the home upgrade flag and lets each visible entry refresh; an entry
 * sets the flag again when an unbought item is affordable. The flag left behind then drives the
 * upgrade icons and may start a tutorial step. Showing, reloading, touching level-up and switching
 * tabs all rerun SetDisplay.
 */
using UnityEngine;

using Prj.Game;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using ELNOVO.util;

using Prj.Tuto;
using Prj.UI;

namespace Prj.Slide { 
	public class HomeSld : BaseSlide {
		public GameObject[] gView;
		public GameObject[] gHome;
		public GameObject[] gVehicle;
		public SldObjectHome[] SldHomeObjList;
		public SldObjectHome[] SldVehicleObjList;

		public int iSelectView=0;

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
			// This is reset before the entries run so that only the current refresh decides the
			// flag. SldObjectHome.SetData sets it for both homes and vehicles.
			GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_HOME] = false;

			// Any value other than 0 or 1 toggles no views and refreshes no entries, leaving the
			// flag false.
			if(iSelectView==0) {
				gView[0].SetActive(true);
				gView[1].SetActive(false);
				gHome[0].SetActive(false);
				gHome[1].SetActive(true);
				gVehicle[0].SetActive(true);
				gVehicle[1].SetActive(false);

				for(int i=0; i<SldHomeObjList.Length; i++) {
					SldHomeObjList[i].SetUpgrade();
				}
			}
			else if(iSelectView==1) {
				gView[0].SetActive(false);
				gView[1].SetActive(true);
				gHome[0].SetActive(true);
				gHome[1].SetActive(false);
				gVehicle[0].SetActive(false);
				gVehicle[1].SetActive(true);

				for(int i=0; i<SldVehicleObjList.Length; i++) {
					SldVehicleObjList[i].SetUpgrade();
				}
			}

			if(GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_HOME]==true) {
				gUpIcon.SetActive(true);
				gUpIconSelected.SetActive(true);
				// Tutorial step 9 is started only while the tutorial is unfinished, that step is
				// not done yet and no tutorial step is running.
				if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[9]==false && GLOBAL.bTuto==false) {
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

		public void TouchSelect(int _idx) {
			iSelectView = _idx;
			SetDisplay ();
		}
	}
}
