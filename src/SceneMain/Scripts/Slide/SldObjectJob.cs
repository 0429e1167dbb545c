/*
 * One job entry. SetData shows the earnings and the required muscle points, then picks the
 * buttons. The current job shows gBtns[1]; an unlocked job, or one whose point requirement is met,
 * shows gBtns[0]; otherwise neither is shown. TouchUpgrade advances tutorial step 8 if a step is
 * running, selects the job through LevelMgr and CharacterMgr, and redraws every slot through
 * jobSld.SetSlot.
 */
using UnityEngine;
using UnityEngine.UI;

using Prj.Game;
using Prj.UI;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

namespace Prj.Slide {
	public class SldObjectJob : SldObject {	
		public DEFINE.JOB jobType;
		public GameObject[] gBtns;
		public Text tNeedPoint;
		public JobSld jobSld;

		public override void TouchUpgrade ()
		{
			Debug.Log ("TouchUpgrade : " + jobType);

			if(GLOBAL.bTutoCompleted==false && GLOBAL.bTutoProcess[8]==false && GLOBAL.bTuto==true) {
				Tuto.TutoMgr.Inst.NextTuto();
			}

			LevelMgr.Inst.SelectJob (jobType);
			CharacterMgr.Inst.SetJob ();

			SetUpgrade();

			jobSld.SetSlot();
		}

		public override void SetUpgrade ()
		{

			SetData ();
		}
		
		public override void SetData ()
		{
			// The shown amount is iJobEarnMoney times 60, so 5 is shown as 300.
			tEnergy.text = Utils.formatNumberBI(DEFINE.iJobEarnMoney[(int)jobType] * 60);
			tNeedPoint.text = DEFINE.iJobNeedPoint[(int)jobType]+"";

			if(GLOBAL.MyJob==jobType) {
				gBtns[0].SetActive(false);
				gBtns[1].SetActive(true);
			}
			else {
				if(GLOBAL.bJobUnlock[(int)jobType]) {
					gBtns[0].SetActive(true);
					gBtns[1].SetActive(false);
				}
				else {
					if(DEFINE.iJobNeedPoint[(int)jobType]<=GLOBAL.iMusclePoint) {
						gBtns[0].SetActive(true);
						gBtns[1].SetActive(false);
						// A locked job whose requirement is met lights the job slide's upgrade
						// icon.
						GLOBAL.bUpgrade[(int)DEFINE.SLIDE.SLIDE_JOB] = true;
					}
					else {
						gBtns[0].SetActive(false);
						gBtns[1].SetActive(false);
					}
				}
			}
		}
	}
}
