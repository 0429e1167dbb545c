/*
 * Base for the slide panels, keeping shared GLOBAL flags in step as a panel shows and hides.
 * OnShowSlide marks a slide as shown and animating, and EndShowSlide ends the animation and
 * re-enables touch. OnHideSlide blocks touch; OnHideSlideNow and EndHideSlide deactivate the
 * object, clear bSlideShow and restore touch. Subclasses override SetDisplay to refresh their
 * contents.
 */
using UnityEngine;

using Prj.Game;
using Prj.Slide;

using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

namespace Prj.Slide {
	public class BaseSlide : MonoBehaviour {
		public GameObject gUpIcon;
		public GameObject gUpIconSelected;

		protected Transform m_Trans;

		public delegate void OnDelegateShowCallBack();
		public OnDelegateShowCallBack ShowDelegate;
		public OnDelegateShowCallBack HideDelegate;

		public DEFINE.SLIDE type;

		public virtual void OnSetPopupData() {

		}
		public virtual void OnSetPopupButton() {
			m_Trans = transform;
		}

		public virtual void OnShowSlide(bool callback, int iType=0) {
			GLOBAL.bSlideAni = true;
			GLOBAL.bSlideShow = true;
		}
		public virtual void OnReload() {
			
		}
		
		public virtual void SetDisplay() {
			
		}
		public virtual void EndShowSlide() {
			GLOBAL.bSlideAni = false;
			GLOBAL.bTouch = true;
		}
		public virtual void OnHideSlide(bool callback) {
			GLOBAL.bTouch = false;
		}
		public virtual void OnHideSlideNow(bool callback) {
			gameObject.SetActive(false);
			GLOBAL.bSlideShow = false;
			GLOBAL.bTouch = true;
		}
		
		private void EndHideSlide ()
		{
			gameObject.SetActive (false);
			GLOBAL.bSlideShow = false;

			GLOBAL.bTouch = true;
		}
	}
}
