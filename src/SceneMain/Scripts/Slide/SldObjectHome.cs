/*
 * One buy-or-select entry for a home (iType 0) or a vehicle (iType 1) at index iIdx. TouchUpgrade
 * either selects an owned item, or deducts its price, unlocks it and selects it. It then refreshes
 * the home slide, restarts money and energy gain, plays a sound and redraws itself. SetData picks
 * which of three buttons stays visible from ownership, selection and money, and marks the home
 * slide upgradable when an unbought item is affordable.
 */
using UnityEngine;
using UnityEngine.UI;

using Prj.Game;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.Platform;
using ELNOVO.util;

using Prj.Tuto;
using Prj.UI;

namespace Prj.Slide {
	public class SldObjectHome : SldObject {	
		public GameObject[] gBtn;
		public int iType;
		public int iIdx;
		public Text[] tPrice;

		public override void TouchUpgrade ()
		{
			Debug.Log ("GLOBAL.fMoney : " + GLOBAL.fMoney);
			Debug.Log ("iType : " + iType);
			Debug.Log ("iIdx : " + iIdx);

			// Any iType other than 0 or 1 changes nothing here, but the refresh, restarts and
			// sound below still run.
			if(iType==0) {
				if(GLOBAL.bHomeUnlock[iIdx]==true) {
					GLOBAL.iSelectBG = iIdx;
					BgMgr.Inst.SelectBg (iIdx);
					
					UiMgr.Inst.SetMoney();
				}
				else {
					// The price is taken from fMoney directly; whether the item is affordable is
					// decided by which button SetData leaves visible.
					GLOBAL.fMoney -= DEFINE.iHomeNeedPoint[iIdx];
					GLOBAL.bHomeUnlock[iIdx] = true;
					GLOBAL.iSelectBG = iIdx;
					BgMgr.Inst.SelectBg (iIdx);
					
					UiMgr.Inst.SetMoney();

					Analytics.Inst.onHomeLevelUp(iIdx);

					GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.HOME_BUY]++;

					// Tutorial step 10 advances only while a tutorial step is running (bTuto
					// true); the next step is then started.
					if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[10]==false && GLOBAL.bTuto==true) {
						TutoMgr.Inst.NextTuto();
						
						TutoMgr.Inst.SetTuto();
					}
				}
			}
			else if(iType==1) {
				if(GLOBAL.bVehicleUnlock[iIdx]==true) {
					GLOBAL.iSelectVehicle = iIdx;
					BgMgr.Inst.SelectVehicles (iIdx);
					
					UiMgr.Inst.SetMoney();
				}
				else {
					GLOBAL.fMoney -= DEFINE.iVehicleNeedPoint[iIdx];
					GLOBAL.bVehicleUnlock[iIdx] = true;
					GLOBAL.iSelectVehicle = iIdx;
					BgMgr.Inst.SelectVehicles (iIdx);
					
					UiMgr.Inst.SetMoney();

					Analytics.Inst.onVehiclesLevelUp(iIdx);

					GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.VEHICLE_BUY]++;
				}	
			}

			SlideMgr.Inst.SlideList [(int)DEFINE.SLIDE.SLIDE_HOME].GetComponent<BaseSlide>().SetDisplay();

			// These run on every touch, whether the item was bought or only reselected.
			GameMgr.Inst.StartGetMoney ();
			GameMgr.Inst.StartGetEnergy ();
			
			SoundMgr.Inst.PlaySFX (SOUND.SFX_LEVELUP4);

			SetUpgrade ();
		}

		public override void SetUpgrade ()
		{

			SetData ();
		}

		public override void SetData ()
		{
			// All three buttons start visible and each branch hides the rest. Owned and selected
			// leaves gBtn[1], owned only leaves gBtn[2], affordable leaves gBtn[0], and
			// unaffordable leaves none.
			gBtn [0].SetActive (true);
			gBtn [1].SetActive (true);
			gBtn [2].SetActive (true);

			if(iType==0) {
				tEnergy.text = "+ "+DEFINE.iHomeBuffVar[iIdx].ToString()+" %";
				tPrice [0].text = Utils.formatNumberBI (DEFINE.iHomeNeedPoint[iIdx]) + "";
				tPrice [1].text = Utils.formatNumberBI (DEFINE.iHomeNeedPoint[iIdx]) + "";
				if(GLOBAL.bHomeUnlock[iIdx]==true) {
					if(GLOBAL.iSelectBG==iIdx) {
						gBtn [0].SetActive (false);
						gBtn [2].SetActive (false);
					}
					else {
						gBtn [0].SetActive (false);
						gBtn [1].SetActive (false);
					}
				}
				else {
					if(GLOBAL.fMoney >= DEFINE.iHomeNeedPoint[iIdx]) {
						GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_HOME] = true;
						gBtn [1].SetActive (false);
						gBtn [2].SetActive (false);
					}	
					else {
						gBtn [0].SetActive (false);
						gBtn [1].SetActive (false);
						gBtn [2].SetActive (false);
					}	
				}
			}
			else if(iType==1) {
				tEnergy.text = "+ "+DEFINE.iVehicleBuffVar[iIdx].ToString()+" %";
				tPrice [0].text = Utils.formatNumberBI (DEFINE.iVehicleNeedPoint[iIdx]) + "";
				tPrice [1].text = Utils.formatNumberBI (DEFINE.iVehicleNeedPoint[iIdx]) + "";
				if(GLOBAL.bVehicleUnlock[iIdx]==true) {
					if(GLOBAL.iSelectVehicle==iIdx) {
						gBtn [0].SetActive (false);
						gBtn [2].SetActive (false);
					}
					else {
						gBtn [0].SetActive (false);
						gBtn [1].SetActive (false);
					}
				}
				else {
					if(GLOBAL.fMoney >= DEFINE.iVehicleNeedPoint[iIdx]) {
						// Vehicles also set the SLIDE_HOME flag, since both lists are shown on the
						// home slide.
						GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_HOME] = true;
						gBtn [1].SetActive (false);
						gBtn [2].SetActive (false);

					}	
					else {
						gBtn [0].SetActive (false);
						gBtn [1].SetActive (false);
						gBtn [2].SetActive (false);
					}	
				}
			}
		}
	}
}
