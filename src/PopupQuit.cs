/*
 * Quit confirmation popup built on BasePopup. It registers its show and hide callbacks, starts
 * parked at DEFINE.STARTPOS and inactive, and returns there when hidden. Both buttons are gated by
 * GLOBAL.bTouch. Close clears the flag, plays a button sound and hides the popup through PopupMgr,
 * while quit ends the application.
 */
using Prj.Slide;
using Prj.Tuto;
using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Manager;
using Prj.UI;
using ELNOVO.Global;

namespace Prj.Popup
{
    public class PopupQuit : BasePopup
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

            // The delegates are stored on BasePopup. The hide callback resets the position and
            // deactivates the object, mirroring the setup below.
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

		public void TouchClose() {
            Debug.Log("TouchClose");
            // GLOBAL.bTouch is a shared input gate. When it is false the tap is ignored, and
            // clearing it blocks further taps until something sets it again.
            if (!GLOBAL.bTouch) {
                return;
            }
            GLOBAL.bTouch = false;
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            PopupMgr.Inst.HidePopup();
        }

        public void TouchQuit() {
            Debug.Log("TouchMoreGame");
            if (!GLOBAL.bTouch) {
                return;
            }


            // Application.Quit ends a player build and has no effect inside the Unity editor.
            Application.Quit();
        }

        #endregion
    }
}
