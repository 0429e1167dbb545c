/*
 * Runs the tutorial from progress kept in GLOBAL fields: SetTuto loads the prefab for the current
 * stage and sub-step into gTuto, and NextTuto records the step, advances the indices and removes
 * the prefab. Stage 0 steps advance on their own two seconds after loading via AutoNext. The
 * component destroys itself when the tutorial is already completed.
 */
using UnityEngine;
using System.Collections;
using ELNOVO.Global;
using ELNOVO.Platform;
using ELNOVO.util;
using Debug = UnityEngine.Debug;

namespace Prj.Tuto
{
    public class TutoMgr : MonoBehaviour
    {
        public static TutoMgr Inst;

        GameObject gTuto;

        void Awake()
        {
            Inst = this;

            if (GLOBAL.bTutoCompleted == true)
            {
                Destroy(this);
                return;
            }

            // The first step is shown automatically only if step 0 is not yet done.
            if (GLOBAL.bTutoCompleted == false && GLOBAL.bTutoProcess[0] == false)
                SetTuto();
        }

        public void SetTuto()
        {

            // While a popup is open, nothing loads and GLOBAL.bTuto is left unchanged.
            if (GLOBAL.bPopupShow == true)
                return;

            GLOBAL.bTuto = true;

            if (gTuto != null)
            {
                DestroyObject(gTuto);
                gTuto = null;
            }

            gTuto = Utils.LoadPrefabTuto(gameObject, GLOBAL.tutoStageIdx, GLOBAL.tutoSubIdx);

            if (GLOBAL.tutoStageIdx == 0)
            {                
                StartCoroutine("AutoNext");
            }
        }

        IEnumerator AutoNext()
        {
            yield return new WaitForSeconds(2f);

            // At sub-step 0 AutoNext chains into loading the next step; at other sub-steps it only
            // advances and leaves loading to other callers.
            if (GLOBAL.tutoSubIdx == 0)
            {
                NextTuto();
                SetTuto();
            }
            else
            {
                NextTuto();
            }
        }

        public void NextTuto()
        {
            Analytics.Inst.onTutoCompleted(GLOBAL.tutoIdx);
            GLOBAL.bTutoProcess[GLOBAL.tutoIdx] = true;
            GLOBAL.tutoIdx++;

            // 다음 인덱스로 처리
            GLOBAL.tutoSubIdx++;
            // TUTO_MAX_SUB holds the last sub-step per stage: with 1, sub-steps 0 and 1 run, then
            // 2 exceeds it and moves to the next stage at sub-step 0.
            if (DEFINE.TUTO_MAX_SUB[GLOBAL.tutoStageIdx] < GLOBAL.tutoSubIdx)
            {
                GLOBAL.tutoStageIdx++;
                GLOBAL.tutoSubIdx = 0;
                
                if (DEFINE.TUTO_MAX < GLOBAL.tutoStageIdx)
                {
                    GLOBAL.bTutoCompleted = true;
                }
            }
            GLOBAL.bTuto = false;

            if (gTuto != null)
            {
                DestroyObject(gTuto);
                gTuto = null;
            }
        }
    }
}
