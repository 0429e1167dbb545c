/*
 * Opens and closes the bottom panels for the mental, muscle, job, home and shop slides. The Touch
 * handlers call ShowSlide: while a slide is already shown it swaps the active panel in place, and
 * otherwise it moves the character, background and UI up and tweens the panel container in.
 * HideSlide moves everything down and tweens the container out, and the tween's completion,
 * HideSlideEnd, clears GLOBAL.bSlideShow, hides the panel and resets curIdx. curIdx indexes
 * gSlideList, SlideList and the tab arrays by the DEFINE.SLIDE value, so it must be a real slide
 * whenever a slide is shown.
 */
using UnityEngine;
using DG.Tweening;
using ELNOVO.Global;
using ELNOVO.Manager;
using Prj.Game;
using Prj.UI;
using Debug = UnityEngine.Debug;

namespace Prj.Slide
{
    public class SlideMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other classes, such as the shop entry, reach this manager through it.
        /// </summary>
        public static SlideMgr Inst;
        /// <summary>
        /// Parallel to SlideList by (int)DEFINE.SLIDE: these objects are toggled active, while
        /// SlideList receives the show, hide and display calls.
        /// </summary>
        public GameObject[] gSlideList;
        public BaseSlide[] SlideList;

        /// <summary>
        /// Tab highlight pairs; the loops index gNoneSelected with gSelected.Length, so both arrays
        /// need the same length.
        /// </summary>
        public GameObject[] gSelected;
        public GameObject[] gNoneSelected;

        /// <summary>
        /// NONE means no slide is open; HideSlideEnd resets it once the close tween finishes.
        /// </summary>
        public DEFINE.SLIDE curIdx;

        /// <summary>
        /// Container that moves between DEFINE.SLIDE_STARTPOS (off screen) and
        /// DEFINE.SLIDE_ANI_ENDPOS (open).
        /// </summary>
        public RectTransform rect;

        public GameObject gCloseBtn;

        public GameObject[] gUpAni;
        public GameObject[] gUpAniSelected;


        void Awake()
        {
            Init();
        }
        void Init()
        {
            Inst = this;
            curIdx = DEFINE.SLIDE.NONE;
        }

        private float fMoveX;
        private int iMoveCnt;
        /// <summary>
        /// Uses GLOBAL.bSlideShow to choose between switching from the open slide and a fresh open;
        /// the int passed on is 1 for a switch and 0 for a fresh open.
        /// </summary>
        public void ShowSlide(DEFINE.SLIDE slideIdx, bool callback = false)
        {
            if (GLOBAL.bSlideShow == true)
            {
                // Picking the slide already shown does nothing, so it is not hidden and shown
                // again.
                if (curIdx == slideIdx)
                    return;

                // Relies on curIdx being a real slide while bSlideShow is true; NONE here would be
                // an invalid index.
                gSlideList[(int) curIdx].SetActive(false);

                curIdx = slideIdx;
                gSlideList[(int) curIdx].SetActive(true);
                SlideList[(int) curIdx].OnShowSlide(false, 1);                
                
                ShowUpAni(1);
                ShowSideObj(1);
                SetAni();
            }
            else
            {
                SoundMgr.Inst.PlaySFX(SOUND.SFX_SLIDE0);

                // A fresh open moves the character, background and UI up in the same frame the
                // panel starts tweening in.
                CharacterMgr.Inst.MoveUp();
                BgMgr.Inst.MoveUpBg();
                UiMgr.Inst.MoveUp();

                 // curIdx must be set before it is used as the index on the next lines.
                 curIdx = slideIdx;                
                gSlideList[(int) curIdx].SetActive(true);
                SlideList[(int) curIdx].OnShowSlide(false, 0);

                ShowUpAni(0);
                ShowSideObj(0);
                
                SetAni();
            }
        }

        void ShowUpAni(int iType)
        {
        }

        void ShowSideObj(int iType)
        {
            if (iType == 0)
            {
                // Snaps to the start position and then tweens only Y to the open height over
                // SLIDE_IN_TIME, so X and Z keep the start values.
                rect.localPosition = DEFINE.SLIDE_STARTPOS;
                rect.DOLocalMoveY(DEFINE.SLIDE_ANI_ENDPOS.y, DEFINE.SLIDE_IN_TIME);
                gCloseBtn.SetActive(true);
            }
            else
            {
                // When switching, the container is already open, so it is placed at the end
                // position without animation.
                rect.localPosition = DEFINE.SLIDE_ANI_ENDPOS;
            }
        }

        /// <summary>
        /// Does not check GLOBAL.bSlideShow; it relies on curIdx still naming the open slide when
        /// HideSlideEnd runs after the tween.
        /// </summary>
        public void HideSlide(bool callback = false)
        {
            { 
                // select button pressed ani reset
                for (int a = 0; a < gSelected.Length; a++)
                {
                    gSelected[a].SetActive(false);
                    gNoneSelected[a].SetActive(true);
                }
                
                SoundMgr.Inst.PlaySFX(SOUND.SFX_SLIDE1);

                CharacterMgr.Inst.MoveDown();
                BgMgr.Inst.MoveDownBg();
                UiMgr.Inst.MoveDown();

                // Uses the same duration as the slide-in; the panel stays active and curIdx stays
                // set until HideSlideEnd runs on completion.
                rect.DOLocalMoveY(DEFINE.SLIDE_STARTPOS.y, DEFINE.SLIDE_IN_TIME).OnComplete(HideSlideEnd);
                gCloseBtn.SetActive(false);
                HideUpAni();
                HideSideObj();
            }
        }

        
        void HideUpAni()
        {
        }

        /// <summary>
        /// Turns off both animation objects at each index, bounded by gUpAniSelected.Length, so
        /// gUpAni must be at least as long.
        /// </summary>
        void SetHideAni()
        {
            for (int a = 0; a < gUpAniSelected.Length; a++)
            {
                gUpAniSelected[a].SetActive(false);
                gUpAni[a].SetActive(false);
            }
        }

        void HideSideObj()
        {
            switch (curIdx)
            {
                case DEFINE.SLIDE.SLIDE_MENTAL:
                    break;
                case DEFINE.SLIDE.SLIDE_MUSCLE:
                    break;
                case DEFINE.SLIDE.SLIDE_JOB:
                    break;
                case DEFINE.SLIDE.SLIDE_HOME:
                    break;
                case DEFINE.SLIDE.SLIDE_SHOP:
                    break;
            }
        }

        /// <summary>
        /// Calls OnHideSlide before deactivating the panel, then sets curIdx to NONE so the next
        /// ShowSlide counts as a fresh open.
        /// </summary>
        void HideSlideEnd()
        {
            GLOBAL.bSlideShow = false;

            SlideList[(int) curIdx].OnHideSlide(false);
            gSlideList[(int) curIdx].SetActive(false);

            curIdx = DEFINE.SLIDE.NONE;
        }

        public void SetAni()
        {
            // Only while a slide is shown: the tab whose index equals curIdx is highlighted and
            // every other tab is shown unselected.
            if (GLOBAL.bSlideShow == true)
            {
                for (int a = 0; a < gSelected.Length; a++)
                {
                    if ((int) curIdx == a)
                    {
                        gSelected[a].SetActive(true);
                        gNoneSelected[a].SetActive(false);
                    }
                    else
                    {
                        gSelected[a].SetActive(false);
                        gNoneSelected[a].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes every slide; SetCurDisplay below refreshes only the open one and is guarded
        /// because curIdx is NONE when nothing is shown.
        /// </summary>
        public void SetDisplay()
        {
            for(int a = 0; a < SlideList.Length; a++)
                SlideList[a].SetDisplay();
        }

        public void SetCurDisplay()
        {
            if (GLOBAL.bSlideShow == true)
                SlideList[(int) curIdx].SetDisplay();
        }

        /// <summary>
        /// All Touch handlers ignore input while a popup is open.
        /// </summary>
        public void TouchClose()
        {
            if (GLOBAL.bPopupShow == true)
                return;
            HideSlide();
            Debug.Log("TouchClose");
        }

        public void TouchMental()
        {
            if (GLOBAL.bPopupShow == true)
                return;

            ShowSlide(DEFINE.SLIDE.SLIDE_MENTAL);


            // After opening, advances the tutorial only when it is unfinished, the matching step
            // (2 here; 5, 7, 9 and 11 for the other tabs) is not yet done, and that step is
            // current.
            if (GLOBAL.bTutoCompleted == false)
            {
                if (GLOBAL.bTutoProcess[2] == false)
                {
                    if (GLOBAL.bTuto == true && GLOBAL.tutoIdx == 2)
                    {
                        Tuto.TutoMgr.Inst.NextTuto();
                        Tuto.TutoMgr.Inst.SetTuto();
                    }
                }
            }
        }

        public void TouchMuscle()
        {
            if (GLOBAL.bPopupShow == true)
                return;

            ShowSlide(DEFINE.SLIDE.SLIDE_MUSCLE);
            
            if (GLOBAL.bTutoCompleted == false)
            {
                if (GLOBAL.bTutoProcess[5] == false)
                {
                    if (GLOBAL.bTuto == true && GLOBAL.tutoIdx == 5)
                    {
                        Tuto.TutoMgr.Inst.NextTuto();
                        Tuto.TutoMgr.Inst.SetTuto();
                    }
                }
            }
        }

        public void TouchJob()
        {
            if (GLOBAL.bPopupShow == true)
                return;

            ShowSlide(DEFINE.SLIDE.SLIDE_JOB);
            
            if (GLOBAL.bTutoCompleted == false)
            {
                if (GLOBAL.bTutoProcess[7] == false)
                {
                    if (GLOBAL.bTuto == true && GLOBAL.tutoIdx == 7)
                    {
                        Tuto.TutoMgr.Inst.NextTuto();
                        Tuto.TutoMgr.Inst.SetTuto();
                    }
                }
            }
        }

        public void TouchHome()
        {
            if (GLOBAL.bPopupShow == true)
                return;

            ShowSlide(DEFINE.SLIDE.SLIDE_HOME);
            
            if (GLOBAL.bTutoCompleted == false)
            {
                if (GLOBAL.bTutoProcess[9] == false)
                {
                    if (GLOBAL.bTuto == true && GLOBAL.tutoIdx == 9)
                    {
                        Tuto.TutoMgr.Inst.NextTuto();
                        Tuto.TutoMgr.Inst.SetTuto();
                    }
                }
            }
        }

        public void TouchShop()
        {
            if (GLOBAL.bPopupShow == true)
                return;

            ShowSlide(DEFINE.SLIDE.SLIDE_SHOP);
            
            if (GLOBAL.bTutoCompleted == false)
            {
                if (GLOBAL.bTutoProcess[11] == false)
                {
                    if (GLOBAL.bTuto == true && GLOBAL.tutoIdx == 11)
                    {
                        // Unlike the other tabs, the shop step only advances here; SetTuto is not
                        // called, so no next tutorial prefab is loaded.
                        Tuto.TutoMgr.Inst.NextTuto();
                    }
                }
            }
        }
    }
}
