/*
 * Lets the player watch a rewarded video that triggers SkillMgr.ResetSkill, after which this skill
 * goes through its own cooldown. InvokeSkill only requests the video. CompletedAd does the actual
 * work and starts the StartCoolTime chain, which starts itself again each second until it clears
 * the active and cooldown flags in GLOBAL.skills. The skill has no effect phase and goes straight
 * from idle to cooldown.
 */
using Prj.Slide;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ELNOVO.util;
using ELNOVO.Manager;
using ELNOVO.Global;
using Prj.Tuto;

namespace Prj.Skill
{
    public class RechargeSkill : BaseSkill
    {
        public override void InvokeSkill()
        {
            Debug.Log("InvokeSkill");
            if (bUnlock &&
                !GLOBAL.skills[(int)type].bActive &&
                !GLOBAL.skills[(int)type].bCooldown)
            {
                // Only the video is requested here, and no flags change until CompletedAd runs.
                AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_SKILL);
            }
        }

        public void CompletedAd()
        {
            // Active and cooldown are both set at once, with the cooldown length as the remaining
            // time.
            GLOBAL.skills[(int)type].bActive = true;
            GLOBAL.skills[(int)type].fCooltime = DEFINE.fSkillCoolTime[(int)type];

            GLOBAL.skills[(int)type].bCooldown = true;
            imgGuage.fillAmount = 1.0f;

            tTime.enabled = true;
            gBgTimer.SetActive(true);
            // SkillMgr.ResetSkill calls ResetSkill on each entry of its array except the last, and
            // each of those clears a skill only while it is both active and cooling down.
            SkillMgr.Inst.ResetSkill();
            StartCoroutine("StartCoolTime");
        }

        /// <summary>
        /// Leaves all flags untouched, so the skill stays ready for another attempt.
        /// </summary>
        public void CancelAd()
        {
        }

        private IEnumerator StartCoolTime()
        {

            yield return new WaitForSeconds(1.0f);
            GLOBAL.skills[(int)type].fCooltime -= 1.0f;

            tTime.text = Utils.formatTimeMS((int)GLOBAL.skills[(int)type].fCooltime);
            // e.g. with a 300 s cooldown, one tick leaves 299 / 300.
            imgGuage.fillAmount = GLOBAL.skills[(int)type].fCooltime / DEFINE.fSkillCoolTime[(int)type];

            if (GLOBAL.skills[(int)type].fCooltime <= 0)
            {
                GLOBAL.skills[(int)type].bCooldown = false;
                GLOBAL.skills[(int)type].bActive = false;
                imgGuage.fillAmount = 0.0f;
            }
            else
            {
                StartCoroutine("StartCoolTime");
            }

        }

        public override void SetState()
        {
            // Availability follows the meditation skill's level, not this skill's own.
            if (GLOBAL.skills[(int)DEFINE.SKILL.MEDITATION].iLevel == 0)
            {
                gLock.SetActive(true);
                gCooltime.SetActive(false);
                bUnlock = false;
                GLOBAL.skills[(int)type].bActive = false;
            }
            else if (bFirst)
            {
                bFirst = false;
                // On the first call, a saved active state resumes its cooldown from the stored
                // fCooltime.
                if (GLOBAL.skills[(int)type].bActive)
                {
                    gLock.SetActive(false);
                    gCooltime.SetActive(true);
                    StartCoroutine("StartCoolTime");
                }
                else
                {
                    gLock.SetActive(false);
                    gCooltime.SetActive(true);
                    imgGuage.fillAmount = 0.0f;
                    tTime.enabled = false;
                    gBgTimer.SetActive(false);
                    bUnlock = true;
                    GLOBAL.skills[(int)type].bActive = false;
                }
            }
            else
            {
                if (GLOBAL.skills[(int)type].bActive)
                {
                }
                else
                {
                    gLock.SetActive(false);
                    gCooltime.SetActive(true);
                    tTime.enabled = false;
                    imgGuage.fillAmount = 0.0f;
                    gBgTimer.SetActive(false);
                    bUnlock = true;
                    GLOBAL.skills[(int)type].bActive = false;
                }
            }
        }

        public override void CheckTimer()
        {
            Debug.Log("CheckTimer");
            // Logs and then defers to the base implementation, as SetCooldown does.
            base.CheckTimer();
        }

        public override void SetCooldown()
        {
            Debug.Log("SetCooldown");

            base.SetCooldown();
        }
    }
}
