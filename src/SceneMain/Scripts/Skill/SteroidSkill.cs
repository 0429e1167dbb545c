/*
 * A skill that, when used, adds a one-shot energy bonus scaled by touch energy and the skill's
 * level, then runs a per-second cooldown shown as a draining gauge and a countdown label. Its
 * state lives in the shared GLOBAL.skills entry for its type, so bActive and bCooldown outlive
 * this object, and SetState uses bFirst to resume a countdown that was still running. InvokeSkill
 * starts the StartCoolTime coroutine, which restarts itself each second until the cooldown reaches
 * zero. ResetSkill stops that coroutine and clears both flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using Prj.Game;
using Prj.Slide;
using Prj.Tuto;
using Prj.UI;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using ELNOVO.Platform;

namespace Prj.Skill {
	public class SteroidSkill : BaseSkill {
		public SteroidSkill ()
		{

		}

		public override void InvokeSkill ()
		{
			Debug.Log ("InvokeSkill : " + type);

			// Use requires the skill to be unlocked, inactive and not cooling down, so a second
			// tap during the cooldown does nothing.
			if(bUnlock==true && GLOBAL.skills[(int)type].bActive==false && GLOBAL.skills[(int)type].bCooldown==false) {
				GLOBAL.skills[(int)type].bActive=true;
				// The bonus is TouchEnergy times the value for the current level, and iLevel is
				// 1-based, hence the -1. For example, TouchEnergy 10 with a value of 5 adds 50
				// energy.
				GLOBAL.fEnergy += GLOBAL.TouchEnergy*DEFINE.iSkillVal[(int)type][GLOBAL.skills[(int)type].iLevel-1];
				GLOBAL.skills[(int)type].fCooltime = DEFINE.fSkillCoolTime[(int)type];
				GLOBAL.skills[(int)type].bCooldown=true;
				imgGuage.fillAmount=1.0f;
				tTime.enabled = true;
				gBgTimer.SetActive(true);

				// The coroutine is started by name so that StopCoroutine("StartCoolTime") in
				// ResetSkill can stop it.
				StartCoroutine("StartCoolTime");

				GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SKILL_USE]++;

			}
		}

		public override void ResetSkill() {
			if(GLOBAL.skills[(int)type].bActive==true) {
				StopCoroutine("StartCoolTime");
				
				imgGuage.fillAmount=0.0f;
				gLock.SetActive(false);
				gCooltime.SetActive(true);
				tTime.enabled = false;
				gBgTimer.SetActive(false);
				bUnlock=true;

				GLOBAL.skills[(int)type].bActive=false;
				GLOBAL.skills[(int)type].bCooldown=false;
			}
		}

		public override void SetState() {
			if(GLOBAL.skills[(int)type].iLevel==0) {
				if(GLOBAL.MentalStat.iLevel >= DEFINE.iSkillUnlockLevel[(int)type]) {
					GLOBAL.skills[(int)type].iLevel = 1;

					imgGuage.fillAmount=0.0f;
					gLock.SetActive(false);
					gCooltime.SetActive(true);
					tTime.enabled = false;
					gBgTimer.SetActive(false);
					bUnlock=true;

					GLOBAL.skills[(int)type].bActive=false;
				}
				else {
					gLock.SetActive(true);
					gCooltime.SetActive(false);
					bUnlock=false;
					GLOBAL.skills[(int)type].bActive=false;
				}
			}
			else {
				if(bFirst==true) {
					bUnlock=true;
					bFirst=false;
					// A skill saved as active with its cooldown still running picks up the
					// countdown from the stored fCooltime.
					if(GLOBAL.skills[(int)type].bActive==true) {
						gLock.SetActive(false);
						gCooltime.SetActive(true);

						if(GLOBAL.skills[(int)type].bCooldown==true) {
							StartCoroutine("StartCoolTime");
						}
					}
					else {
						gLock.SetActive(false);
						gCooltime.SetActive(true);
						tTime.enabled = false;
						gBgTimer.SetActive(false);
						bUnlock=true;
						
						GLOBAL.skills[(int)type].bActive=false;
					}
				}
				else {
					bUnlock=true;

					if(GLOBAL.skills[(int)type].bActive==false) {
						gLock.SetActive(false);
						gCooltime.SetActive(true);
						tTime.enabled = false;
						gBgTimer.SetActive(false);
						bUnlock=true;
						
						GLOBAL.skills[(int)type].bActive=false;
					}
				}
				
			}
		}
		
		/// <summary>
		/// Each run waits one second, counts down one, then starts a fresh copy of itself instead
		/// of looping. A 30 s cooldown therefore gives 30 ticks, and the gauge drops by 1/30 on
		/// each.
		/// </summary>
		IEnumerator StartCoolTime ()
		{
			yield return new WaitForSeconds(1.0f);
			GLOBAL.skills[(int)type].fCooltime -= 1.0f;
			
			tTime.text = ELNOVO.util.Utils.formatTimeMS((int)GLOBAL.skills[(int)type].fCooltime);
			
			imgGuage.fillAmount = GLOBAL.skills[(int)type].fCooltime/DEFINE.fSkillCoolTime[(int)type];
			
			// At zero both flags are cleared, so InvokeSkill accepts the skill again.
			if(GLOBAL.skills[(int)type].fCooltime <= 0.0f) {
				GLOBAL.skills[(int)type].bCooldown = false;
				GLOBAL.skills[(int)type].bActive = false;
				imgGuage.fillAmount=0.0f;
			}
			else {
				StartCoroutine("StartCoolTime");
			}
		}

		public override void CheckTimer() {
			Debug.Log ("CheckTimer");
		}

		public override void SetCooldown() {
			Debug.Log ("SetCooldown");
		}
	}
}
