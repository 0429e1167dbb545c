/*
 * Base MonoBehaviour for a skill slot. It holds the skill's type, an unlock flag, the timer, lock
 * and cooldown UI references and a cooldown value, and it exposes empty virtual hooks for
 * subclasses to override.
 */
using UnityEngine;
using UnityEngine.UI;

using Prj.UI;
using Prj.Slide;
using ELNOVO.util;
using ELNOVO.Manager;
using ELNOVO.Global;

namespace Prj.Skill
{
    public class BaseSkill : MonoBehaviour
    {
        public DEFINE.SKILL type;
        public bool bUnlock;

        public Text tTime;
        public GameObject gBgTimer;
        public GameObject gLock;
        public GameObject gCooltime;

        public Image imgGuage;

        public Image imgGuageActive;

        public float fCooldown;

        public bool bFirst = true;

        private void Awake()
        {
            // bFirst is set true here as well as in its initializer, so each instance starts
            // flagged as first once it wakes, whatever value the inspector holds.
            bFirst = true;   
        }

        public virtual void InvokeSkill()
        {
            
        }

        public virtual void SetState()
        {
        }

        public virtual void CheckTimer()
        {
        }

        public virtual void SetCooldown()
        {
        }

        public virtual void ResetSkill()
        {          
        }
    }
}
