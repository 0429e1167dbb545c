/*
 * Holds a reference for effects, set in Awake, and a MuscleUpEff entry point that picks a branch
 * by the DEFINE.MUSCLE_UP body part passed in.
 */
using UnityEngine;
using ELNOVO.Global;
using Debug = UnityEngine.Debug;

namespace Prj.Util
{
    public class EffMgr : MonoBehaviour
    {

        /// <summary>
        /// Overwritten by each instance that wakes, so callers reach whichever one woke last.
        /// </summary>
        public static EffMgr Inst;

        void Awake()
        {
            Inst = this;
        }

        /// <summary>
        /// There is one case per body part, from chest down to lower leg; a value not listed falls
        /// through the switch untouched.
        /// </summary>
        public void MuscleUpEff(DEFINE.MUSCLE_UP muscleType)
        {
            switch (muscleType)
            {
                case DEFINE.MUSCLE_UP.CHEST:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.SHOULDER:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.LATISSIMUS:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.ABS:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.ARM_UPPER:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.ARM_LOWER:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.HIP:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.LEG_UPPER:
                {
                }
                break;
                case DEFINE.MUSCLE_UP.LEG_LOWER:
                {
                }
                break;
            }
        }
    }
}
