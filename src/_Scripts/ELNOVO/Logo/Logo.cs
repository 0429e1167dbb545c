/*
 * Records the system language name in GLOBAL.sLocale. After fSceneChangeTime seconds of scaled
 * time, it loads the intro scene if GLOBAL.bFirst is true and the game scene otherwise.
 */
#region

using System.Collections;
using ELNOVO.Global;
using ELNOVO.Manager;
using UnityEngine;

#endregion

namespace ELNOVO.Logo
{
    public class Logo : MonoBehaviour
    {
        public float fSceneChangeTime;

        void Awake()
        {
            GLOBAL.sLocale = Application.systemLanguage.ToString();
            // Started by name, so it can also be stopped by name.
            StartCoroutine("GoMain");
        }

        IEnumerator GoMain()
        {
            yield return new WaitForSeconds(fSceneChangeTime);
            if (GLOBAL.bFirst == true)
            {
                SceneMgr.Inst.ChangeScene(DEFINE.SCENE.INTRO);
            }
            else
            {
                SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME);
            }
        }
    }
}
