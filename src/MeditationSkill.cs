/*
 * Runs a timed skill that, once triggered, adds touch energy ten times a second until its duration
 * runs out, then counts down a cooldown before it can be used again. All run state lives in
 * GLOBAL.skills, indexed by the skill type, so it outlives this component and SetState can resume
 * it on its first call. InvokeSkill starts the StartSkill coroutine, which starts itself again on
 * each tick and hands over to StartCoolTime at zero. StartCoolTime repeats once a second until it
 * clears both flags. Coroutines are started by string name so that ResetSkill can stop the
 * cooldown chain with StopCoroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Prj.UI;
using Prj.Slide;
using ELNOVO.util;
using ELNOVO.Manager;
using ELNOVO.Global;
using Prj.Tuto;
using Prj.Game;

namespace Prj.Skill
{
    public class MeditationSkill : BaseSkill
    {
        public GameObject gSkillObj;
        public Text tTimer;

        /// <summary>
        /// Amount added on the latest tick, used by StartSkill for both the energy total and
        /// TouchMgr's touch effect.
        /// </summary>
        private BigInteger TouchEnergy = new BigInteger ();

        public override void InvokeSkill ()
        {
            
            // Advances the tutorial on each press while tutorial mode is on, the tutorial is not
            // completed and step 4 has not been processed, even when the skill itself does not
            // start.
            if ( !GLOBAL.bTutoCompleted && !GLOBAL.bTutoProcess [ 4 ] && GLOBAL.bTuto )
                TutoMgr.Inst.NextTuto ();
        
            // Starts only from idle: unlocked, not running and not cooling down, so presses during
            // a run or a cooldown do nothing.
            if ( bUnlock &&
                            !GLOBAL.skills [ ( int )type ].bActive &&
                            !GLOBAL.skills [ ( int )type ].bCooldown ) 
            {
                GLOBAL.skills [ ( int )type ].bActive = true;
                // Duration is read from the per-level table at index iLevel - 1, so iLevel must be
                // at least 1 here; fCooltime holds the remaining run time until StartSkill reloads
                // it with the cooldown length.
                GLOBAL.skills [ ( int )type ].fCooltime = DEFINE.iSkillVal [ ( int )type ] [ GLOBAL.skills [ ( int )type ].iLevel - 1 ];

                tTime.enabled = true;
                gBgTimer.SetActive ( true );
                gSkillObj.SetActive ( true );
                imgGuageActive.fillAmount = 1.0f;
                GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SKILL_USE]++;
                StartCoroutine ( "StartSkill" );
            }
        }

        public override void ResetSkill ()
        {
            // Acts only during cooldown, when the skill is both active and cooling down; a skill
            // still running its effect is left alone.
            if ( GLOBAL.skills [ ( int )type ].bActive && GLOBAL.skills [ ( int )type ].bCooldown ) 
            {
                // Stopping by name ends the current link of the self-restarting cooldown chain,
                // and both flags are cleared below so InvokeSkill accepts the next press.
                StopCoroutine ( "StartCoolTime" );

                gLock.SetActive ( false );
                gCooltime.SetActive ( true );
                imgGuageActive.fillAmount = 0.0f;
                imgGuage.fillAmount = 0.0f;
                tTime.enabled = false;
                gBgTimer.SetActive ( false );
                bUnlock = true;
                GLOBAL.skills [ ( int )type ].bActive = false;
                GLOBAL.skills [ ( int )type ].bCooldown = false;
            }
        }

        public override void SetState ()
        {
            // Level 0 means not yet learned: the skill becomes level 1 as soon as the mental stat
            // level reaches its unlock level, and otherwise the lock overlay is shown.
            if ( GLOBAL.skills [ ( int )type ].iLevel == 0 ) {
                if ( GLOBAL.MentalStat.iLevel >= DEFINE.iSkillUnlockLevel [ ( int )type ] ) {
                    GLOBAL.skills [ ( int )type ].iLevel = 1;

                    imgGuage.fillAmount = 0.0f;
                    gLock.SetActive ( false );
                    gCooltime.SetActive ( true );
                    tTime.enabled = false;
                    gBgTimer.SetActive ( false );
                    bUnlock = true;
                    GLOBAL.skills [ ( int )type ].bActive = false;
                }
                else
                {
                    gLock.SetActive ( true );
                    gCooltime.SetActive ( false );
                    bUnlock = false;
                    GLOBAL.skills [ ( int )type ].bActive = false;
                }
            }
            else if( bFirst )
            {
                Debug.Log("111");
                bFirst = false;
                bUnlock = true;
                // On the first call after the skill is learned, a saved active skill resumes from
                // the stored fCooltime, in its cooldown or its effect phase according to
                // bCooldown.
                if ( GLOBAL.skills [ ( int )type ].bActive ) {
                    Debug.Log("222");
                    gLock.SetActive ( false );
                    gCooltime.SetActive ( true );
                    if(GLOBAL.skills [ ( int )type ].bCooldown)
                    {
                        StartCoroutine ( "StartCoolTime" );
                    }
                    else
                    {
                        gSkillObj.SetActive ( true );
                        StartCoroutine ( "StartSkill" );
                    }
                    
                }
                else
                {
                    Debug.Log("333");
                    gLock.SetActive ( false );
                    gCooltime.SetActive ( true );
                    tTime.enabled = false;
                    gBgTimer.SetActive ( false );
                    bUnlock = true;
                    GLOBAL.skills [ ( int )type ].bActive = false;
                }
            }
            else
            {
                
                    // Later calls leave a running skill's UI to its coroutine and only refresh the
                    // idle display.
                    bUnlock = true;
                    if ( GLOBAL.skills [ ( int )type ].bActive ) {
                    }
                    else
                    {
                        gLock.SetActive(false);
                        gCooltime.SetActive(true);
                        tTime.enabled = false;
                        gBgTimer.SetActive(false);
                        bUnlock = true;
                        GLOBAL.skills[(int)type].bActive = false;
                    }
                
            }      
        }

        private IEnumerator StartSkill ()
        {
            // One tick is 0.1 s, matching the 0.1 subtracted from fCooltime below.
            yield return new WaitForSeconds ( 0.1f );

            if(GLOBAL.bFever)
            {
                // Fever multiplies by 12 before dividing by 10, e.g. 25 becomes 300 / 10 = 30.
                TouchEnergy = GLOBAL.TouchEnergy * 12 / 10;
            }
            else
            {
                TouchEnergy = GLOBAL.TouchEnergy;
            }
            GLOBAL.fEnergy += TouchEnergy;
            TouchMgr.Inst.TouchEff ( TouchEnergy );

            GLOBAL.skills [ ( int )type ].fCooltime -= 0.1f;
            // Fill is remaining time over full duration, e.g. a 10 s run shows 9.9 / 10 = 0.99
            // after one tick; the timer text casts to int, so 9.9 is displayed as 9 seconds.
            imgGuageActive.fillAmount = GLOBAL.skills [ ( int )type ].fCooltime / DEFINE.iSkillVal[(int)type][GLOBAL.skills[(int)type].iLevel-1];
            tTime.text = Utils.formatTimeMS ( ( int )GLOBAL.skills [ ( int )type ].fCooltime );
            tTimer.text = Utils.formatTimeMS ( ( int )GLOBAL.skills [ ( int )type ].fCooltime );
            // At zero the run ends and the same fCooltime field is reloaded with the cooldown
            // length before the cooldown chain takes over.
            if ( GLOBAL.skills [ ( int )type ].fCooltime <= 0 ) {
                gSkillObj.SetActive ( false );


                GLOBAL.skills [ ( int )type ].bCooldown = true;
                imgGuage.fillAmount = 1.0f;
                imgGuageActive.fillAmount = 0.0f;
                GLOBAL.skills [ ( int )type ].fCooltime = DEFINE.fSkillCoolTime [ ( int )type ];
                StartCoroutine ( "StartCoolTime" );
            }
            else {
                // Each tick starts a fresh coroutine instead of looping, so the chain ends only
                // when this branch is not taken.
                StartCoroutine ( "StartSkill" );
            }
        }

        private IEnumerator StartCoolTime ()
        {

            // Cooldown counts in whole seconds, one per tick.
            yield return new WaitForSeconds ( 1.0f );
            GLOBAL.skills [ ( int )type ].fCooltime --;

            tTime.text = Utils.formatTimeMS ( ( int )GLOBAL.skills [ ( int )type ].fCooltime );
            // e.g. a 60 s cooldown fills 59 / 60 after one tick.
            imgGuage.fillAmount = GLOBAL.skills [ ( int )type ].fCooltime / DEFINE.fSkillCoolTime [ ( int )type ];

            if ( GLOBAL.skills [ ( int )type ].fCooltime <= 0 ) {
                // Clearing both flags returns the skill to idle, which is the state InvokeSkill
                // checks.
                GLOBAL.skills [ ( int )type ].bCooldown = false;
                GLOBAL.skills [ ( int )type ].bActive = false;
                imgGuage.fillAmount = 0.0f;
            }
            else {
                StartCoroutine ( "StartCoolTime" );
            }

        }

        /// <summary>
        /// Only logs; the base implementation is not called, and SetCooldown below does the same.
        /// </summary>
        public override void CheckTimer ()
        {
            Debug.Log ( "CheckTimer" );

        }

        public override void SetCooldown ()
        {
            Debug.Log ( "SetCooldown" );
        }

    }
}
