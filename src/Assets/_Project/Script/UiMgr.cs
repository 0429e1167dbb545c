/*
 * Drives the main HUD: money, energy, jewel and income texts, the fever gauge, and a badge that
 * appears when any achievement can level up. Awake fills the texts, resets fever and starts a
 * check coroutine that reruns itself about once a second. AddFever counts touches up to
 * DEFINE.FEVER_COUNT, then switches to the drain image, swaps music and character action, and
 * starts StartFever. StartFever ticks every 0.1 seconds until the gauge empties, when SetFever
 * restores normal play. Fever state lives in GLOBAL, so resetting it touches shared flags as well
 * as images.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine.UI;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using Prj.Game;

using Debug = UnityEngine.Debug;

namespace Prj.UI
{
    public class UiMgr : MonoBehaviour
    {
        public static UiMgr Inst;

        public Text tMuscleLevel;
        public Text tMusclePoint;
        public Text tMoney;
        public Text tWaitMoney;
        public Text tWaitEnergy;
        public Text tTouchEnergy;

        public Text tJewel;

        // Fever
        public GameObject gFever;
        public Image[] imgFever;

        public GameObject gFeverEff;
        public GameObject gFeverMuli;

        public GameObject gAchiveUp;

        /// <summary>
        /// Recomputed from scratch on each achievement check.
        /// </summary>
        bool bAchivement = false;

        void Awake()
        {
            Inst = this; 

            SetMusclePoint();
            SetMoney();
            SetFever();

            StartCoroutine("CheckAchivement");
        }

        public void SetMoney()
        {
            tMoney.text = Utils.formatNumberBI(GLOBAL.fMoney);
        }

        public void SetEnergy()
        {
            tMusclePoint.text = Utils.formatNumberBI(GLOBAL.fEnergy);
        }

        public void SetJewel()
        {  
            tJewel.text = GLOBAL.iJewel.ToString();
        }

        /// <summary>
        /// The displayed income includes the percentage buffs of the selected background and
        /// vehicle; the stored GLOBAL values are not changed.
        /// </summary>
        public void SetMusclePoint()
        {
            // 배경 버프
            if(GLOBAL.iSelectBG != 0)
            {
                // Background 0 gives no buff. For example, WaitEnergy 200 with a 10 percent buff
                // displays 220.
                tWaitEnergy.text = Utils.formatNumberBI(GLOBAL.WaitEnergy + (GLOBAL.WaitEnergy * DEFINE.iHomeBuffVar[GLOBAL.iSelectBG] / 100));
            }
            else
            {
                tWaitEnergy.text = Utils.formatNumberBI(GLOBAL.WaitEnergy);
            }
            
            // 탈것 버프
            if(GLOBAL.iSelectVehicle != -1)
            {
                // The buff is applied before multiplying by 60. For example, WaitMoney 5 with a 20
                // percent buff gives 6, displayed as 360.
                tWaitMoney.text = Utils.formatNumberBI((GLOBAL.WaitMoney + (GLOBAL.WaitMoney * DEFINE.iVehicleBuffVar[GLOBAL.iSelectVehicle] / 100)) * 60);
            }
            else
            {
                tWaitMoney.text = Utils.formatNumberBI(GLOBAL.WaitMoney * 60);
            }
            
            SetEnergy();
            tMuscleLevel.text = GLOBAL.iMusclePoint.ToString();
            tTouchEnergy.text = Utils.formatNumberBI(GLOBAL.TouchEnergy);

            SetJewel();
        }

        /// <summary>
        /// Also called when a fever ends, so it clears the shared fever flag and gauge as well as
        /// resetting the images.
        /// </summary>
        public void SetFever()
        {
            GLOBAL.bFever = false;
            GLOBAL.fFeverGauge = 0;

            imgFever[0].enabled = true;
            imgFever[0].fillAmount = 0f;
            imgFever[1].enabled = false;
            gFeverEff.SetActive(false);
            gFeverMuli.SetActive(false);

        }

        public void AddFever()
        {
            // Touches during a fever do not fill the gauge.
            if (GLOBAL.bFever == true)
                return;

            GLOBAL.fFeverGauge++;

            // Fill is the share of touches collected; with FEVER_COUNT 50, 25 touches give half a
            // bar.
            imgFever[0].fillAmount = GLOBAL.fFeverGauge / DEFINE.FEVER_COUNT;            

            if (GLOBAL.fFeverGauge >= DEFINE.FEVER_COUNT)
            {
                GLOBAL.bFever = true;
                SoundMgr.Inst.StopBGM();
                imgFever[0].enabled = false;
                imgFever[1].enabled = true;
                imgFever[1].fillAmount = 1;
                GLOBAL.fFeverTime = 0;
                CharacterMgr.Inst.SetFeverAction(true);
                gFeverEff.SetActive(true);
                gFeverMuli.SetActive(true);
                // The gauge is reloaded with FEVER_COUNT2 and from here counts down the remaining
                // fever.
                GLOBAL.fFeverGauge = DEFINE.FEVER_COUNT2;
                StartCoroutine("StartFever");
            }
        }


        IEnumerator CheckAchivement()
        {
            yield return new WaitForSeconds(1f);
            bAchivement = false;

            // Checks achievements 0 to 21 and skips any already at level 5.
            for (int a = 0; a < 22; a++)
            {
                if (GLOBAL.AchiveLv[a] < 5)
                {
                    // The threshold row is indexed by the current level, so each level has its own
                    // target amount.
                    if (GLOBAL.AchiveData[a] >= DEFINE.ACHIVEMENT_AMOUNT[a][GLOBAL.AchiveLv[a]])
                    {
                        // Noti 가 온요
                        bAchivement = true;
                    }
                }
            }

            if (bAchivement == true)
            {
                gAchiveUp.SetActive(true);
            }
            else
            {
                if (gAchiveUp.activeSelf == true)
                    gAchiveUp.SetActive(false);
            }



            // Restarts itself, so the check keeps repeating while this object stays active.
            StartCoroutine("CheckAchivement");
        }

        IEnumerator StartFever()
        {
            yield return new WaitForSeconds(0.1f);
            // Called on every tick for as long as the fever runs.
            SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME_FEVER, false);

            // Each tick removes FEVER_TIME / FEVER_COUNT2 from a gauge that started at
            // FEVER_COUNT2, and the drain image shows the fraction left.
            GLOBAL.fFeverGauge -= (DEFINE.FEVER_TIME / DEFINE.FEVER_COUNT2);

            imgFever[1].fillAmount =  GLOBAL.fFeverGauge / DEFINE.FEVER_COUNT2;
            if (GLOBAL.fFeverGauge <= 0)
            {
                SoundMgr.Inst.StopBGM();
                SetFever();
                CharacterMgr.Inst.SetFeverAction(false);
                // EndFever switches back to the normal game track after a 0.1 second wait.
                StartCoroutine("EndFever");
            }
            else
            {
                StartCoroutine("StartFever");
            }
        }

        IEnumerator EndFever()
        {
            yield return new WaitForSeconds(0.1f);
            SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME, false);
        }

        /// <summary>
        /// Slides the fever gauge with the same duration as the background slide, and moves the
        /// effect only if it is already visible.
        /// </summary>
        public void MoveUp()
        {
            gFever.transform.DOLocalMoveY(636, DEFINE.SLIDE_IN_TIME);
            if(gFeverEff.activeSelf == true)
                gFeverEff.transform.DOLocalMoveY(2.45f, DEFINE.SLIDE_IN_TIME);
        }

        public void MoveDown()
        {
            gFever.transform.DOLocalMoveY(470, DEFINE.SLIDE_IN_TIME);
            if(gFeverEff.activeSelf == true)
                gFeverEff.transform.DOLocalMoveY(0.8f, DEFINE.SLIDE_IN_TIME);
        }

        public void TouchShare()
        {
            Debug.Log("TouchShare 0");
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Debug.Log("TouchShare 1");
            Prj.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_SHARE);
        }

        public void TouchLike()
        {
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Application.OpenURL(URLs.FACEBOOK);
        }

        public void TouchAchieve()
        {
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Prj.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_ACHIVEMENT);
        }

        public void TouchSetup()
        {
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Prj.Popup.PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_CONFIG);
        }

    }
}
