/*
 * Each frame, checks the Escape key, which is also the Android back button. With no popup open, it
 * opens the quit popup. With the quit, config or achievement popup open, it plays the button sound
 * and hides that popup; other popups ignore the key.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using Prj.Popup;

namespace ELNOVO.Manager
{
    public class BackKeyMgr : MonoBehaviour
    {
        public static BackKeyMgr Inst;
        // Use this for initialization
        void Awake()
        {
            Inst = this;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                if (GLOBAL.bPopupShow)
                {
                    switch (PopupMgr.Inst.curIdx)
                    {
                        case DEFINE.POPUP.POPUP_QUIT:
                            // Clearing GLOBAL.bTouch blocks further presses until something sets
                            // it back to true.
                            if (GLOBAL.bTouch == false) return;
                            GLOBAL.bTouch = false;
                            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                            PopupMgr.Inst.HidePopup(false);
                            break;
                        case DEFINE.POPUP.POPUP_CONFIG:
                            if (GLOBAL.bTouch == false) return;
                            GLOBAL.bTouch = false;
                            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                            PopupMgr.Inst.HidePopup(false);
                            break;
                        case DEFINE.POPUP.POPUP_ACHIVEMENT:
                            if (GLOBAL.bTouch == false) return;
                            GLOBAL.bTouch = false;
                            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                            PopupMgr.Inst.HidePopup(false);
                            break;
                    }
                }
                else
                    PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_QUIT);
            }
        }
    }
}
