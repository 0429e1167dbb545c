/*
 * Share popup that lets the player post to a chosen network and counts each share toward an
 * achievement. Setup and the hide callback follow the shared popup pattern: the popup starts at
 * DEFINE.STARTPOS and inactive, and it returns there on hide. Each button checks and clears
 * GLOBAL.bTouch before acting, so a second tap is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using Prj.UI;

using ELNOVO.Manager;
using ELNOVO.Global;
using Prj.Slide;
using Prj.Tuto;

namespace Prj.Popup
{
    public class PopupShare : BasePopup
    {

        #region Inherited methods

        // Show Callback
        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
        }

        // Hide Callback
        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);


        }

        // Hide Popup
        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }

        // Update Popup
        public override void OnUpdatePopup()
        {
            base.OnUpdatePopup();
            
        }

        // set Popup Data
        public override void OnSetPopupData()
        {
            base.OnSetPopupData();

            ShowDelegate = new OnDelegateShowCallBack(OnShowCallBack);
            HideDelegate = new OnDelegateShowCallBack(OnHideCallBack);

            // set default position
            this.m_Trans.localPosition = DEFINE.STARTPOS;

            this.gameObject.SetActive(false);
        }

        // set Popup Button
        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();

        }
        #endregion

        #region CallBack methods
        private void OnShowCallBack()
        {

        }
        private void OnHideCallBack()
        {
            this.m_Trans.localPosition = DEFINE.STARTPOS;
            this.gameObject.SetActive(false);
        }
        #endregion

        #region signal methods
        public void TouchClose()
        {
            if (!GLOBAL.bTouch)
            {
                return;
            }

            // Clearing the flag before hiding stops repeated taps from issuing a second HidePopup.
            GLOBAL.bTouch = false;
            PopupMgr.Inst.HidePopup();
        }

        /// <summary>
        /// type selects the target as wired from the button: 0 shares to Facebook, 1 to Twitter and
        /// 2 uses the generic share. Any other value shares nothing but still hides the popup and
        /// counts toward the achievement.
        /// </summary>
        public void TouchShare(int type)
        {
            if(!GLOBAL.bTouch) {
                return; 
            }
            GLOBAL.bTouch = false;
            switch (type)
            {
                case 0:
                    ELNOVO.Platform.ShareManager.Inst.shareToFacebook();
                    break;
                case 1:
                    ELNOVO.Platform.ShareManager.Inst.shareToTwitter();
                    break;
                case 2:
                    ELNOVO.Platform.ShareManager.Inst.shareGeneric();
                    break;
            }
            PopupMgr.Inst.HidePopup();
            // The SNS_SHARE enum value is the index into GLOBAL.AchiveData, so this counts one
            // share for each call that passes the touch gate.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.SNS_SHARE]++;
        }
        #endregion
    }
}
