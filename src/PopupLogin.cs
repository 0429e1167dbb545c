/*
 * Login reward popup that shows the GLOBAL energy and money rewards and adds them to the player's
 * totals. TouchClose grants them once and GetReward grants them doubled. OnSetPopupData registers
 * the show and hide callbacks, parks the popup at DEFINE.STARTPOS and deactivates it, and the hide
 * callback restores that position and inactive state. Both reward paths refresh the muscle point
 * UI and the slide display before hiding the popup through PopupMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using Prj.UI;
using Prj.Slide;
using ELNOVO.util;
using ELNOVO.Global;
using ELNOVO.Manager;

namespace Prj.Popup
{
    public class PopupLogin : BasePopup
    {
		public Text tEnergy;
		public Text tMoney;
		
        #region Inherited methods

        // Show Callback
        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
			
			// The labels are formatted again each time the popup shows, so they match the current
			// GLOBAL reward amounts.
			tEnergy.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biRewardEnergy);
			tMoney.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biRewardMoney);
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
		public void TouchClose() {
			Debug.Log ("TouchClose");
			// Sets the shared touch gate to false while the popup closes.
			GLOBAL.bTouch = false;
			
			tEnergy.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biRewardEnergy);
			tMoney.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biRewardMoney);
			
			// Adds the single reward to the totals; for example, energy 100 with a reward of 50
			// gives 150.
			GLOBAL.fEnergy += GLOBAL.biRewardEnergy;
			GLOBAL.fMoney += GLOBAL.biRewardMoney;
			
			UiMgr.Inst.SetMusclePoint();
			SlideMgr.Inst.SetDisplay();
			
			PopupMgr.Inst.HidePopup();
		}
		
		public void TouchDoubleReward() {
			if(!GLOBAL.bTouch) {
                return;
            }
			
			// This only requests the ad video under the login tag and grants nothing here. The
			// doubled grant is in GetReward.
			AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_LOGIN);
			
		}
		
		public void GetReward() {
			// Doubled grant: a reward of 50 energy adds 100.
			GLOBAL.fEnergy += GLOBAL.biRewardEnergy*2;
			GLOBAL.fMoney += GLOBAL.biRewardMoney*2;
			
			UiMgr.Inst.SetMusclePoint();
			SlideMgr.Inst.SetDisplay();
			
			PopupMgr.Inst.HidePopup();
		}
        #endregion
    }
}
