/*
 * Runs the game scene's timed loops and save points. Start seeds TouchEnergy from the mental stat
 * and starts once-per-second energy and money income coroutines, each guarded by a global flag. It
 * also plays the BGM, loads the reward time, and shows the reward popup when bShowRewardPopup is
 * set. A drone loop waits DRON_APPEAR_TIME, then flies the drone across the top of the screen, and
 * touching it opens the ad popup. Game data and reward time are saved on pause and when this
 * component is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Prj.Game
{
    public class GameMgr : MonoBehaviour
    {
        public static GameMgr Inst = null;

        public CharacterMgr chaMgr = null;
        public LevelMgr levMgr = null;
        public TouchMgr touchMgr = null;
        public Prj.Slide.SlideMgr sldMgr = null;

        public GameObject gDron = null;

        /// <summary>
        /// Created in Start; AppearDron appends each drone flight to this one sequence.
        /// </summary>
        private Sequence mySequence = null;

        private void Start()
        {
            Inst = this;

            ELNOVO.Global.GLOBAL.TouchEnergy = ELNOVO.Global.GLOBAL.MentalStat.fCurStat;

            StartGetEnergy();
            StartGetMoney();

            ELNOVO.Manager.SoundMgr.Inst.PlayBGM ( ELNOVO.Global.SOUND.BGM_GAME, false );

            ELNOVO.Manager.DataMgr.Inst.LoadRewardTime ();
            if ( ELNOVO.Global.GLOBAL.bShowRewardPopup )
            {
                Popup.PopupMgr.Inst.ShowPopup ( ELNOVO.Global.DEFINE.POPUP.POPUP_REWARD, false );
            }

            mySequence = DOTween.Sequence();

            // Started by name; EndDron and DronSet itself restart it the same way.
            StartCoroutine("DronSet");
        }

        void OnApplicationFocus ( bool hasFocus )
        {
        }

        void OnApplicationPause ( bool pauseStatus )
        {
            // Saves only when entering pause, not on resume.
            if ( pauseStatus )
            {
                Debug.Log ( "OnApplicationPause" );
                ELNOVO.Manager.DataMgr.Inst.SaveData ();
                ELNOVO.Manager.DataMgr.Inst.SaveRewardTime ();
            }
        }

        void OnEnable ()
        {
        }

        void OnDisable ()
        {
            Debug.Log ( "OnDisable" );
            // Also runs when the object is destroyed, so data is saved when the scene is unloaded
            // too.
            ELNOVO.Manager.DataMgr.Inst.SaveData ();
            ELNOVO.Manager.DataMgr.Inst.SaveRewardTime ();
        }

        public void StartGetEnergy()
        {
            // bEnergyStart is a global flag, so a repeated call never starts a second income loop.
            // With WaitEnergy 0 nothing starts and the flag stays false, so a later call can start
            // it.
            if ( ELNOVO.Global.GLOBAL.bEnergyStart )
                return;

            if ( ELNOVO.Global.GLOBAL.WaitEnergy != 0 )
            {
                ELNOVO.Global.GLOBAL.bEnergyStart = true;
                StartCoroutine ( "GetEnergy" );
            }
        }

        public void StartGetMoney()
        {
            // Same guard as StartGetEnergy, using bMoneyStart and WaitMoney.
            if ( ELNOVO.Global.GLOBAL.bMoneyStart )
                return;

            if ( ELNOVO.Global.GLOBAL.WaitMoney != 0 )
            {
                ELNOVO.Global.GLOBAL.bMoneyStart = true;
                StartCoroutine ( "GetMoney" );
            }
        }

        IEnumerator DronSet()
        {
            yield return new WaitForSeconds(ELNOVO.Global.DEFINE.DRON_APPEAR_TIME);

            // With no energy income the drone does not appear; the coroutine restarts and checks
            // again after another full wait.
            if ( ELNOVO.Global.GLOBAL.WaitEnergy == 0 )
                StartCoroutine("DronSet");
            else
                AppearDron();
        }

        void AppearDron()
        {
            gDron.SetActive(true);

            // Starts at x -550 and flies to x 550 over DRON_FLYING_TIME; EndDron runs on arrival
            // and starts the next wait.
            gDron.GetComponent<RectTransform>().localPosition = new Vector3(-550f, 490f, 0f);

            mySequence.Append(gDron.GetComponent<RectTransform>().DOLocalMoveX(550f, ELNOVO.Global.DEFINE.DRON_FLYING_TIME, false).OnComplete(EndDron));
        }

        void EndDron()
        {
            gDron.SetActive(false);
            StartCoroutine("DronSet");
        }

        public void TouchDron()
        {
            gDron.SetActive(false);
            Popup.PopupMgr.Inst.ShowPopup ( ELNOVO.Global.DEFINE.POPUP.POPUP_AD, false );
        }

        private System.Collections.IEnumerator GetEnergy()
        {
            yield return new WaitForSeconds(1.0f);
            // Each tick adds one sixtieth of WaitEnergy. When iSelectBG is not 0, it also adds
            // iHomeBuffVar percent of that sixtieth, e.g. WaitEnergy 600 and buff 10 give 10 + 1 =
            // 11.
            if( ELNOVO.Global.GLOBAL.iSelectBG != 0 )
                ELNOVO.Global.GLOBAL.fEnergy += ELNOVO.Global.GLOBAL.WaitEnergy / 60 + ELNOVO.Global.GLOBAL.WaitEnergy * ELNOVO.Global.DEFINE.iHomeBuffVar[ELNOVO.Global.GLOBAL.iSelectBG] / 6000;
            else
                ELNOVO.Global.GLOBAL.fEnergy += ELNOVO.Global.GLOBAL.WaitEnergy / 60;
            ELNOVO.Global.GLOBAL.AchiveData [ ( int ) ELNOVO.Global.DEFINE.ACHIVEMENT.ENERGY ] = ELNOVO.Global.GLOBAL.fEnergy;

            UI.UiMgr.Inst.SetEnergy();
            Slide.SlideMgr.Inst.SetDisplay();
            // Restarts itself by name each second instead of looping, so one instance runs at a
            // time.
            StartCoroutine("GetEnergy");
        }

        private System.Collections.IEnumerator GetMoney()
        {
            yield return new WaitForSeconds(1.0f);

            // With iSelectVehicle -1 there is no bonus; otherwise iVehicleBuffVar percent of
            // WaitMoney is added, e.g. WaitMoney 200 and buff 15 give 200 + 30 = 230 per second.
            if( ELNOVO.Global.GLOBAL.iSelectVehicle != -1 )
                ELNOVO.Global.GLOBAL.fMoney += ELNOVO.Global.GLOBAL.WaitMoney + ELNOVO.Global.GLOBAL.WaitMoney * ELNOVO.Global.DEFINE.iVehicleBuffVar[ELNOVO.Global.GLOBAL.iSelectVehicle] / 100;
            else
                ELNOVO.Global.GLOBAL.fMoney += ELNOVO.Global.GLOBAL.WaitMoney;

            UI.UiMgr.Inst.SetMoney();

            ELNOVO.Global.GLOBAL.AchiveData [ ( int ) ELNOVO.Global.DEFINE.ACHIVEMENT.MONEY ] = ELNOVO.Global.GLOBAL.fMoney;
            StartCoroutine("GetMoney");
        }
    }

}
