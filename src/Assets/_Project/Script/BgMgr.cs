/*
 * Loads and swaps a background prefab and an optional vehicle prefab as children of this object,
 * picked from the global background and vehicle indices in Awake and replaceable later through the
 * select methods. Other code reaches the instance through the static Inst field. MoveUpBg and
 * MoveDownBg switch between a raised and a lowered layout. They hand the background's layer motion
 * to its BgObject and tween the vehicle between local Y 370 and 320, the same two heights
 * SelectVehicles uses for slideshow and normal mode.
 */
using UnityEngine;

using DG.Tweening;
using ELNOVO.Global;
using ELNOVO.util;

using Debug = UnityEngine.Debug;

namespace Prj.UI
{
    public class BgMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one callers reach.
        /// </summary>
        public static BgMgr Inst;

        GameObject gBG;
        GameObject gVehicles;

        void Awake()
        {
            Inst = this;  
            SelectBg(GLOBAL.iSelectBG);
            SelectVehicles(GLOBAL.iSelectVehicle);
        }

        public void SelectBg(int _idx)
        {
            // The previous background is destroyed first so only one background child exists at a
            // time.
            if (gBG != null)
            {
                DestroyObject(gBG);
                gBG = null;
            }

            gBG = Utils.LoadPrefab(gameObject, "BG/Background_" + Utils.formatNumber4(_idx), new Vector3(0f, 122f, 0f));

            // In slideshow mode the new background snaps straight to the raised layout, matching a
            // vehicle placed at Y 370.
            if (GLOBAL.bSlideShow == true)
                gBG.GetComponent<BgObject>().MoveUpBgNow();
            gBG.transform.localScale =  new Vector3(90f, 90f, 90f);
        }

        public void SelectVehicles(int _idx)
        {
            // An index of -1 means no vehicle, and in that case the current vehicle is left in
            // place rather than removed.
            if (_idx != -1)
            {
                if (gVehicles != null)
                {
                    DestroyObject(gVehicles);
                    gVehicles = null;
                }
                if (GLOBAL.bSlideShow == true)
                    gVehicles = Utils.LoadPrefab(gameObject, "Vehicles/Vehicles_" + Utils.formatNumber4(_idx), new Vector3(225f, 370f, 0f));
                else
                    gVehicles = Utils.LoadPrefab(gameObject, "Vehicles/Vehicles_" + Utils.formatNumber4(_idx), new Vector3(225f, 320f, 0f));
                gVehicles.transform.localScale =  new Vector3(90f, 90f, 90f);
            }
        } // end of public void SelectVehicles(int _idx)

        public void MoveUpBg()
        {
            Debug.Log("MoveUpBg");
            gBG.GetComponent<BgObject>().MoveUpBg();
            // This also checks the global selection, so a vehicle kept after selecting -1 is not
            // moved.
            if (GLOBAL.iSelectVehicle != -1 && gVehicles != null)
            {
                gVehicles.transform.DOLocalMoveY(370f, DEFINE.SLIDE_IN_TIME);
            }
        }

        public void MoveDownBg()
        {
            Debug.Log("MoveDownBg");
            gBG.GetComponent<BgObject>().MoveDownBg();
            if (GLOBAL.iSelectVehicle != -1 && gVehicles != null)
            {
                gVehicles.transform.DOLocalMoveY(320f, DEFINE.SLIDE_IN_TIME);
            }
        }
    }
}
