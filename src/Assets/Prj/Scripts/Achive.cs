/*
 * Popup windows for achievements, ad rewards, settings and job unlocks, plus the achievement row
 * they display. BasePopup gives every popup the same pop-in animation and the same teardown:
 * showing sets GLOBAL.bPopupShow, and hiding clears that flag and destroys the popup object
 * straight away. Each subclass caches m_Trans in OnSetPopupButton, and that must run before its
 * OnSetPopupData, which moves m_Trans to DEFINE.STARTPOS and deactivates the object. Close buttons
 * check and clear GLOBAL.bTouch before asking PopupMgr to hide, so another tap before the flag is
 * set again returns early. Achievement progress, rewards and sound options are read from and
 * written to shared GLOBAL state.
 */
using ELNOVO.Global;
using ELNOVO.Platform;
using ELNOVO.util;
using DG.Tweening;
using Prj.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Prj.Popup
{
    /// <summary>
    /// One achievement row: progress toward the next of five tiers for the achievement chosen by
    /// type, a claim state once the goal is met, and one star per tier already claimed.
    /// </summary>
    public class AchiveObj : MonoBehaviour
    {
        /// <summary>
        /// Index into GLOBAL.AchiveLv, GLOBAL.AchiveData and DEFINE.ACHIVEMENT_AMOUNT; the current
        /// tier GLOBAL.AchiveLv[type] picks which entry of ACHIVEMENT_AMOUNT[type] is the goal.
        /// </summary>
        public DEFINE.ACHIVEMENT type;
        /// <summary>
        /// Two states: index 0 is shown while the goal is unmet and index 1 once it is met; both
        /// are hidden from tier 5 on.
        /// </summary>
        public GameObject[] gBtns;
        public Text tAchive;
        /// <summary>
        /// Needs at least five entries, one per tier, because Init always walks indices 0 to 4.
        /// </summary>
        public GameObject[] gStar;

        /// <summary>
        /// Redraws the row from global state. Call it again after the level or the counter changes,
        /// as TouchGetJewel does.
        /// </summary>
        public void Init()
        {
            //5단계까지왔을때 버튼 처리
            if (GLOBAL.AchiveLv[(int)type] >= 5)
            {
                gBtns[0].SetActive(false);
                gBtns[1].SetActive(false);
                // The threshold table is not read in this branch, so levels of 5 and above skip
                // the tier lookup entirely.
                tAchive.text = "모두 완료";
            }
            else
            {
                // Types below 8 show raw counts. The rest pass both sides through
                // Utils.formatNumberBI, the same formatter used for energy and money amounts
                // elsewhere here.
                if((int)type < 8)
                {
                    tAchive.text = GLOBAL.AchiveData[(int)type] + " / " + DEFINE.ACHIVEMENT_AMOUNT[(int)type][GLOBAL.AchiveLv[(int)type]];
                }
                else
                {
                    tAchive.text = Utils.formatNumberBI(GLOBAL.AchiveData[(int)type]) 
                        + " / " + Utils.formatNumberBI(DEFINE.ACHIVEMENT_AMOUNT[(int)type][GLOBAL.AchiveLv[(int)type]]);
                }
                //변경점 확인
                if (GLOBAL.AchiveData[(int)type] >= DEFINE.ACHIVEMENT_AMOUNT[(int)type][GLOBAL.AchiveLv[(int)type]])
                {
                    // Example: with a goal of 50, a counter of 40 shows "40 / 50" and keeps button
                    // 0. At 50 the row switches to button 1 and stays there until the tier is
                    // claimed, because nothing here lowers the counter.
                    gBtns[0].SetActive(false);
                    gBtns[1].SetActive(true);
                }
                else
                {
                    //미달성
                    gBtns[0].SetActive(true);
                    gBtns[1].SetActive(false);
                }
            }

            //현재까지 달성한 단계 별 표시를 해준다
            for( int i=0; i < 5; i++)
            {
                // Example: at level 3, stars 0 to 2 are on and 3 to 4 are off; at level 5 or more
                // all five are on.
                if( i < GLOBAL.AchiveLv[(int)type])
                {
                    gStar[i].SetActive(true);
                }
                else
                {
                    gStar[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 업적 달성시 버튼 누르면 보상 처리 코드
        /// </summary>
        public void TouchGetJewel()
        {
            // Grants a fixed 10 jewels per tier, then advances the tier without resetting the
            // counter, so the next goal is compared against the same running total. Init then
            // redraws the row, which shows the completed state once the level reaches 5.
            GLOBAL.iJewel += 10;
            GLOBAL.AchiveLv[(int)type]++;
            Init();
            //보석 표시 추가
            UiMgr.Inst.SetJewel();
        }
    }

    /// <summary>
    /// Shared popup behaviour: pop-in animation, touch locking through GLOBAL.bTouch and immediate
    /// destroy on hide. Each subclass here calls the base version first in its overrides.
    /// </summary>
    public class BasePopup : MonoBehaviour
    {
        public delegate void OnDelegateShowCallBack();

        /// <summary>
        /// Set by OnSetPopupButton and null until that runs.
        /// </summary>
        protected Transform m_Trans;
        /// <summary>
        /// Subclasses point these at their own handlers in OnSetPopupData.
        /// </summary>
        public OnDelegateShowCallBack ShowDelegate = null;
        public OnDelegateShowCallBack HideDelegate = null;

        /// <summary>
        /// Identifies the popup as a DEFINE.POPUP value.
        /// </summary>
        public DEFINE.POPUP type;
        private bool ShowCallBack;
        private bool HideCallBack;

        public virtual void OnSetPopupData() { }
        /// <summary>
        /// Must run before a subclass's OnSetPopupData, which dereferences m_Trans.
        /// </summary>
        public virtual void OnSetPopupButton() { m_Trans = transform; }
        public virtual void OnShowPopup( bool callback )
        {
            // While this is set, TouchMgr ignores screen taps behind the popup.
            GLOBAL.bPopupShow = true;
            // Starts at DEFINE.POPUP_STARTPOS and the minimum scale so the tween below grows it
            // from there.
            gameObject.transform.localPosition = DEFINE.POPUP_STARTPOS;
            gameObject.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);

            // Grows to POPUP_SCALE_MAX over POPUP_ANI_TIME, then punches with vibrato 10 and
            // elasticity 1. SetUpdate(true) makes the sequence ignore Time.timeScale, so it still
            // plays while game time is scaled or paused.
            DOTween.Sequence()
                .Append(gameObject.transform.DOScale(DEFINE.POPUP_SCALE_MAX,DEFINE.POPUP_ANI_TIME))
                .Append(gameObject.transform.
                DOPunchScale(new Vector3(DEFINE.POPUP_PUNCH_SCALE,DEFINE.POPUP_PUNCH_SCALE,DEFINE.POPUP_PUNCH_SCALE), DEFINE.POPUP_ANI_TIME2, 10, 1f)).SetUpdate(true)
                .OnComplete(EndShowPopup);
        }

        /// <summary>
        /// Runs when the sequence ends. It sets the scale exactly to POPUP_SCALE_MAX and sets
        /// GLOBAL.bTouch so the guarded buttons accept taps again.
        /// </summary>
        public virtual void EndShowPopup()
        {
            gameObject.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MAX, DEFINE.POPUP_SCALE_MAX, DEFINE.POPUP_SCALE_MAX);
            GLOBAL.bTouch = true;
        }

        /// <summary>
        /// Hides with no animation: touch is locked, and then EndHidePopup destroys the object in
        /// the same call.
        /// </summary>
        public virtual void OnHidePopup( bool callback )
        {
            GLOBAL.bTouch = false;
            EndHidePopup();
        }

        //강제 닫힘 서비스 종료 등
        public virtual void OnHidePopupNow( bool callback )
        {
            //무조건 바로 삭제
            GLOBAL.bPopupShow = false;
            DestroyObject(gameObject);
            GLOBAL.bTouch = true;
        }

        /// <summary>
        /// Unity defers the destruction to the end of the frame, so setting bTouch on the last line
        /// still runs.
        /// </summary>
        private void EndHidePopup()
        {
            GLOBAL.bPopupShow = false;
            DestroyObject(gameObject);
            GLOBAL.bTouch = true;
        }

        public virtual void OnUpdatePopup() { }
    }

    /// <summary>
    /// 업적 보상 처리
    /// </summary>
    public class PopupAchivement : BasePopup
    {        
        /// <summary>
        /// One row per achievement type, each refreshed on every show.
        /// </summary>
        public AchiveObj[] achiveList;

        public override void OnShowPopup(bool callback)
        {
            // The base call starts the pop-in first, so the rows are refreshed while the animation
            // plays.
            base.OnShowPopup(callback);

            //업적UI 초기화
            for(int i = 0; i < achiveList.Length; i++)
            {
                achiveList[i].Init();
            }
        }
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }
        public override void OnUpdatePopup() { base.OnUpdatePopup(); }
        
        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            // The handlers put the popup back at DEFINE.STARTPOS and deactivate it. The same reset
            // is applied right away so the popup starts out hidden.
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }
        void OnShowCallBack() { }
        void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            Debug.Log("TouchClose");
            // Ignores the tap while touch is locked. Touch is locked before hiding, so another tap
            // before the popup is gone returns here.
            if(!GLOBAL.bTouch)
            {
                return;
            }            
            GLOBAL.bTouch = false;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup(false);
        }

        /// <summary>
        /// Only logs and plays the click sound; it changes no achievement state.
        /// </summary>
        public void TouchAchievement()
        {
            Debug.Log("TouchAchievement");
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }
    }

    /// <summary>
    /// 광고보상 박스 팝업
    /// </summary>
    public class PopupAd : BasePopup
    {
        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
        }
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }
        public override void OnUpdatePopup() { base.OnUpdatePopup(); }
        
        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }
        void OnShowCallBack() { }
        void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            if(!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;
            PopupMgr.Inst.HidePopup(false);
        }

        public void TouchReward()
        {
            // Checks bTouch but does not clear it, so the popup stays interactive while AdsMgr
            // handles the video for DEFINE.AD.AD_BOX.
            if(!GLOBAL.bTouch)
            {
                return;
            }

            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_BOX);            
        }

        /// <summary>
        /// Swaps this box popup for POPUP_AD_REWARD, showing the new popup before hiding this one.
        /// </summary>
        public void GetReward()
        {            
            PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_AD_REWARD, false);
            PopupMgr.Inst.HidePopup(false);
        }
    }

    /// <summary>
    /// 광고보상 박스 팝업
    /// </summary>
    public class PopupAdReward : BasePopup
    {
        /// <summary>
        /// Index 0 is the energy reward view and index 1 the money view. Both are hidden first, so
        /// exactly one is visible per showing.
        /// </summary>
        public GameObject[] gReward;
        public Text[] tReward;

        /// <summary>
        /// Set in OnShowPopup and read in TouchClose, where 1 pays energy and any other value pays
        /// money.
        /// </summary>
        private int idx;            //1 = energy, 2 = money
        /// <summary>
        /// Chosen when the popup opens; it is credited only in TouchClose.
        /// </summary>
        private BigInteger tempReward;
        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
            gReward[0].SetActive(false);
            gReward[1].SetActive(false);
            tempReward = new BigInteger();
            // The parity of a value from Utils.RandomRange(1, 20) picks the reward: odd gives 1
            // (energy), even gives 0 (money).
            idx = Utils.RandomRange(1, 20) % 2;
            if(idx==1)
            {
                gReward[0].SetActive(true);
                // The reward is 300 times the waiting amount; for example, a GLOBAL.WaitEnergy of
                // 5 gives 1500.
                tempReward = GLOBAL.WaitEnergy * 300;
                tReward[0].text = Utils.formatNumberBI(tempReward);                
            }
            else
            {
                //회원수를 벌지 않고있다면 대체
                if(GLOBAL.WaitMoney != 0)
                {
                    gReward[1].SetActive(true);
                    tempReward = GLOBAL.WaitMoney * 300;
                    tReward[1].text = Utils.formatNumberBI(tempReward);
                }
                else
                {
                    // Setting idx to 1 makes TouchClose credit energy, which matches the view
                    // shown in this fallback.
                    idx = 1;
                    gReward[0].SetActive(true);
                    tempReward = GLOBAL.WaitEnergy * 300;
                    tReward[0].text = Utils.formatNumberBI(tempReward);
                }
            }
            
        }
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }
        public override void OnUpdatePopup() { base.OnUpdatePopup(); }

        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }
        void OnShowCallBack() { }
        void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            if(!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;
            // The payout happens here, on close; closing through OnHidePopupNow credits nothing.
            if(idx==1)
            {
                GLOBAL.fEnergy += tempReward;
                UiMgr.Inst.SetEnergy();
            }
            else
            {
                GLOBAL.fMoney += tempReward;
                UiMgr.Inst.SetMoney();
            }
            // Refreshes the slide display after the balance changes, as TouchMgr does after a tap.
            Prj.Slide.SlideMgr.Inst.SetDisplay();
            PopupMgr.Inst.HidePopup(false);
        }
    }

    public class PopupConfig : BasePopup
    {
        /// <summary>
        /// Two icons each: index 1 is shown while the option is on and index 0 while it is off.
        /// </summary>
        public GameObject[] gBgm;
        public GameObject[] gSfx;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            SetBgm();
            SetSfx();
        }
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }
        public override void OnUpdatePopup() { base.OnUpdatePopup(); }

        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }
        void OnShowCallBack() { }
        void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            Debug.Log("TouchClose");
            if(!GLOBAL.bTouch)
            {
                return;
            }
            GLOBAL.bTouch = false;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup(false);
        }

        public void TouchBgm()
        {
            Debug.Log("TouchBgm");
            GLOBAL.bBGM = !GLOBAL.bBGM;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            SetBgm();
            // Picks the track from the fever state, so turning music back on during fever resumes
            // the fever track.
            if (GLOBAL.bBGM == true)
            {
                ELNOVO.Manager.SoundMgr.Inst.PlayBGM(GLOBAL.bFever ? SOUND.BGM_GAME_FEVER : SOUND.BGM_GAME);
            }
            else
            {
                ELNOVO.Manager.SoundMgr.Inst.StopBGM();
            }
            // Both toggles save the options at once, after the flag and icons are updated.
            ELNOVO.Manager.DataMgr.Inst.SaveOption();
        }

        public void TouchSfx()
        {
            Debug.Log("TouchSfx");
            GLOBAL.bSFX = !GLOBAL.bSFX;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            SetSfx();
            ELNOVO.Manager.DataMgr.Inst.SaveOption();
        }

        public void TouchRate()
        {
            Debug.Log("TouchRate");
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            // Records the access with Analytics before leaving for the page in URLs.RATE_AND.
            Analytics.Inst.onAppRatingAccessed();
            Application.OpenURL(URLs.RATE_AND);
        }

        public void TouchMoregame()
        {
            Debug.Log("TouchRate");
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Analytics.Inst.onMoregameAccessed();
            Application.OpenURL(URLs.MORE_GAME_AND);
        }

        void SetBgm()
        {
            // Turns the matching icon on and the other off; with bBGM true, index 1 is shown and
            // index 0 hidden.
            gBgm[GLOBAL.bBGM ? 1 : 0].SetActive(true);
            gBgm[!GLOBAL.bBGM ? 1 : 0].SetActive(false);
        }

        void SetSfx()
        {
            gSfx[GLOBAL.bSFX ? 1 : 0].SetActive(true);
            gSfx[!GLOBAL.bSFX ? 1 : 0].SetActive(false);
        }

    }

    public class PopupJobunlock : BasePopup
    {
        public Text tJobName;
        public Text tJobDescription;
        public GameObject gShare;   //공유하기버튼
        public GameObject gImgParent; //그림 prefab Parent
        /// <summary>
        /// The job image instance from the last showing, kept so it can be destroyed before the
        /// next one is loaded.
        /// </summary>
        private GameObject gJobImg;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
            // Both text tables are indexed by GLOBAL.MyJob, the job this popup presents.
            tJobName.text = DEFINE.JOB_NAME[(int)GLOBAL.MyJob];
            tJobDescription.text = DEFINE.JOB_DISCRIPTION[(int)GLOBAL.MyJob];

            //그림
            if (gJobImg != null)
            {
                DestroyObject(gJobImg);
                gJobImg = null;
            }
            // The new image is created under gImgParent, and its instance is kept for the cleanup
            // on the next show.
            gJobImg = ELNOVO.util.Utils.LoadPrefabJobImg(gImgParent, (int)GLOBAL.MyJob);
        }
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }
        public override void OnUpdatePopup() { base.OnUpdatePopup(); }

        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }
        void OnShowCallBack() { }
        void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public void TouchClose()
        {
            Debug.Log("TouchClose");
            if(!GLOBAL.bTouch)
            {
                return;
            }
            GLOBAL.bTouch = false;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup(false);
        }

        public void TouchShareActive()
        {
            Debug.Log("TouchShareActive");
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            if(gShare.activeSelf)
            {
                gShare.SetActive(false);
            }
            else
            {
                gShare.SetActive(true);
            }
        }

        public void TouchShare( int _iType )
        {
            Debug.Log("TouchShare : " + _iType);
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            // 0, 1 and 2 pick the share target. Any other value shares nothing but still closes
            // the menu and counts a share below.
            switch (_iType)
            {
                case 0://페이스북
                    ShareManager.Inst.shareToFacebook();                    
                    break;
                case 1://트위터
                    ShareManager.Inst.shareToTwitter();
                    break;
                case 2://그외
                    ShareManager.Inst.shareGeneric();
                    break;
            }
            gShare.SetActive(false);
            // Counts toward SNS_SHARE on every button press, whether or not the share itself goes
            // through.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SNS_SHARE]++;
        }
    }
}
