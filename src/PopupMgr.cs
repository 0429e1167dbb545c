/*
 * Shows one popup at a time and queues the rest. GLOBAL.bPopupShow is the gate: ShowPopup loads
 * the prefab and sets the flag, and requests made while it is set go to a waiting list. Update
 * calls ShowWaitPopup every frame, which shows the head of that list once the flag is false again.
 * The blocker object is enabled while a popup is shown, and the list of active popups decides what
 * the hide methods act on.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.util;
using System.Collections;
using System.Collections.Generic;
using Prj.Slide;
using Prj.Tuto;

namespace Prj.Popup
{
    public class PopupMgr : MonoBehaviour
    {
        // Singleton
        public static PopupMgr Inst;

        public delegate void OnDelegateShowCallBack();
        
        public GameObject goParent; // Current Scene Root
        public GameObject gBlocker;

        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;

        /// <summary>
        /// Only the most recently loaded popup instance is kept, and every hide method calls into
        /// this one.
        /// </summary>
        private GameObject Popup;

        public DEFINE.POPUP curIdx;

        [HideInInspector]
        public int m_iPopupCount;
        [HideInInspector]
        public int m_iSlideCount;

        [HideInInspector]
        public bool m_bisWaiting;

        [HideInInspector]
        public bool m_bisWaitingSlide;

        /// <summary>
        /// Waiting popups are shown front first; m_ActivePopup lists the popups currently shown.
        /// </summary>
        private List<DEFINE.POPUP> m_RevPopupList = new List<DEFINE.POPUP>();
        private List<DEFINE.POPUP> m_ActivePopup = new List<DEFINE.POPUP>();

        private void Awake()
        {
            gBlocker.SetActive(false);
            Inst = this;
            m_iPopupCount = 0;
        }

        private void Update()
        {
            // Show Wait Popup
            ShowWaitPopup();
        }

        #region Popup Show & Hide

        public void ShowPopup(DEFINE.POPUP popupIdx, bool callback = false)
        {
            
            // In tutorial mode the request is dropped rather than queued.
            if(GLOBAL.bTuto)
                return;

            string name = DEFINE.POPUP_NAME[(int)popupIdx];

            // show popup
            if (!GLOBAL.bPopupShow)
            {
                GLOBAL.bPopupShow = true;

                gBlocker.SetActive(true);

                m_iPopupCount++;

      

                Popup = Utils.LoadPopupPrefab(goParent, name);

                Popup.GetComponent<BasePopup>().OnShowPopup(false);

                m_ActivePopup.Add(popupIdx);

                curIdx = popupIdx;

                // Removes a queued copy of the same popup so it is not shown a second time.
                if(m_RevPopupList.Contains(popupIdx))
                {
                    m_RevPopupList.Remove(popupIdx);
                }
            }
            else // not show(it has already been shown)
            {
                AddWaitPopup(popupIdx);
            }
        }

        public void HidePopup(DEFINE.POPUP popupIdx, bool callback = false)
        {
            
            // Ids that are not in the active list are ignored.
            if (m_ActivePopup.Contains(popupIdx))
            {
                m_iPopupCount--;

                Popup.GetComponent<BasePopup>().OnHidePopup(callback);

                m_ActivePopup.Remove(popupIdx);

                gBlocker.SetActive(false);
            }
            else
            {
            }

        }

        public void HidePopup(bool callback = false)
        {

            if (m_ActivePopup.Count > 0)
            {
                // Hides the earliest entry of the active list.
                DEFINE.POPUP popupIdx = m_ActivePopup[0];

                m_iPopupCount--;

                Popup.GetComponent<BasePopup>().OnHidePopup(callback);

                m_ActivePopup.Remove(popupIdx);

                gBlocker.SetActive(false);
            }
            else
            {
            }

        }

        public void HidePopupNow(bool callback = false)
        {

            if (m_ActivePopup.Count > 0)
            {
                DEFINE.POPUP popupIdx = m_ActivePopup[0];

                m_iPopupCount--;

                // Same as HidePopup() except that it calls OnHidePopupNow on the popup.
                Popup.GetComponent<BasePopup>().OnHidePopupNow(callback);

                m_ActivePopup.Remove(popupIdx);

                gBlocker.SetActive(false);
            }
            else
            {
            }

        }
        #endregion

        #region Popup Queue System

        public void AddWaitPopup(DEFINE.POPUP popupIdx)
        {
            // A popup that is already waiting is not added twice; InsertWaitPopup has no such
            // check and puts its entry at the front.
            if (m_RevPopupList.Contains(popupIdx))
                return;

            if (m_ActivePopup.Count > 0)
            {
                m_bisWaiting = true;           
            }

            else
            {
                m_bisWaiting = false;
            }

            m_RevPopupList.Add(popupIdx);
        }

        public void InsertWaitPopup(DEFINE.POPUP popupIdx)
        {
            if (m_ActivePopup.Count > 0)
            {
                m_bisWaiting = true;
            }

            else
            {
                m_bisWaiting = false;
            }

            m_RevPopupList.Insert(0, popupIdx);
        }

        public void ShowWaitPopup()
        {
            if (m_RevPopupList.Count > 0 && !GLOBAL.bPopupShow)
            {
                m_bisWaiting = true;

                DEFINE.POPUP idx = m_RevPopupList[0];

                // ShowPopup removes one copy of idx itself, and the Remove below takes another
                // copy if there is one; in tutorial mode ShowPopup returns early, so the entry is
                // dropped without being shown.
                ShowPopup(idx, true);

                m_RevPopupList.Remove(idx);
            }       
        }
        #endregion
    }
}
