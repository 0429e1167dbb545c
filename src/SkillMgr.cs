/*
 * Holds the skill components in one inspector-filled array and passes calls on to them through the
 * static Inst set in Awake.
 */
using UnityEngine;
using ELNOVO.Global;

namespace Prj.Skill
{
    public class SkillMgr : MonoBehaviour
    {
        public static SkillMgr Inst;

        public BaseSkill[] skills;

        private void Awake()
        {
            Inst = this;
        }

        public void SetDisplay()
        {
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].SetState();
            }
        }

        public void ResetSkill()
        {
            // The loop stops at Length - 1, so the last skill in the array is never reset by this
            // call.
            for (int i = 0; i < skills.Length-1; i++)
            {
                skills[i].ResetSkill();
            }
        }

        public void TouchMeditation()
        {
            // While a popup is shown the touch is ignored, and otherwise it is only logged; the
            // other three touch handlers work the same way.
            if (GLOBAL.bPopupShow)
                return;
            Debug.Log("TouchMeditation");
        }

        public void TouchProtein()
        {
            if (GLOBAL.bPopupShow)
                return;
            Debug.Log("TouchProtein");
        }

        public void TouchSteroid()
        {
            if (GLOBAL.bPopupShow)
                return;
            Debug.Log("TouchSteroid");
        }

        public void TouchRecharge()
        {
            if (GLOBAL.bPopupShow)
                return;
            Debug.Log("TouchRecharge");
        }
    }
}
