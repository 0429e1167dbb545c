/*
 * Drives the character's body shape from the global muscle levels. Each MUSCLE_UP group maps to a
 * fixed set of sprites in gMuscleList and bones in gBoneList, and SetMuscle and getVector set
 * their local scale and/or position between DEFINE min and max vectors. On Start every group is
 * applied once without effects, then SetJob loads the job-specific overlay objects. A later
 * level-up disables the Animator and spawns half-transparent copies of the changed sprites that
 * punch in scale; AniCompleted removes the copies and resumes the stored animation. SetFeverAction
 * switches the base animation, and MoveUp/MoveDown slide the whole character vertically.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Prj.Game
{
    public class CharacterMgr : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it stays null until a CharacterMgr has run Start.
        /// </summary>
        public static CharacterMgr Inst = null;

        //Muscle
        public GameObject[] gMuscleList		= null;
		/// <summary>
		/// Bone objects that are moved rather than scaled when a neighbouring muscle grows;
		/// MuscleLevelUp uses indices 0 to 7.
		/// </summary>
		public GameObject[] gBoneList		= null;
        /// <summary>
        /// Parent handed to LoadPrefabJob for each job slot; SetJob reads indices 0 to 35, so it
        /// needs at least 36 entries.
        /// </summary>
        public GameObject[] gJobMuscleParent= null;
        /// <summary>
        /// Job overlay objects created by SetJob, one slot per JOB_MUSCLE flag; slots whose flag is
        /// false stay null.
        /// </summary>
        private GameObject[] gJobMuscleList = null;

        //Movement
        public Animator ani                 = null;
        /// <summary>
        /// Shown during fever for every job except YUZIRO.
        /// </summary>
        public GameObject gFeverFace        = null;

        /// <summary>
        /// Scratch value for reading, changing and writing back a SpriteRenderer colour; Color is a
        /// struct, so the whole value has to be reassigned.
        /// </summary>
        private Color tempColor				= default(Color);
        /// <summary>
        /// Half-transparent copies for the level-up punch effect. AniCompleted leaves this null
        /// until the next animated SetMuscle call with bAniFirst rebuilds it.
        /// </summary>
        private List<GameObject> gAniList	= null;

        /// <summary>
        /// Base animation state that AniCompleted replays, so a level-up during fever returns to
        /// the fever state rather than to idle.
        /// </summary>
        private string sAniName				= "";

        private void Start()
        {
            Inst = this;

            // Created before InitMuscle runs; InitMuscle passes bFirst, so no copies are spawned
            // during setup.
            gAniList = new List<GameObject> ();

            sAniName = "Body_Idle";

            InitMuscle ();
        }

        /// <summary>
        /// Applies the stored level of all 9 groups by casting the loop index straight to
        /// MUSCLE_UP, so the enum's first nine values must follow MuscleStat order. It then calls
        /// SetJob to load the job overlays.
        /// </summary>
        private void InitMuscle()
        {
            for ( int i = 0; i < 9; i++ )
            {
                MuscleLevelUp ( (ELNOVO.Global.DEFINE.MUSCLE_UP)i, true );
                // Copies each level into achievement slot MUSCLE_QUAD + i, which relies on the
                // nine muscle achievements following MUSCLE_QUAD in the same order.
                ELNOVO.Global.GLOBAL.AchiveData [ ( int ) ELNOVO.Global.DEFINE.ACHIVEMENT.MUSCLE_QUAD + i ] = ELNOVO.Global.GLOBAL.MuscleStat [ i ].iLevel;
            }

            SetJob ();
        }

        /// 피버 상태 제어
        public void SetFeverAction ( bool bStart )
        {
            // Both branches store the chosen state in sAniName before playing it, so AniCompleted
            // later replays that same state.
            if ( bStart )
            {
                // YUZIRO never shows or hides the fever face; for every other job gFeverFace must
                // be assigned.
                if ( ELNOVO.Global.GLOBAL.MyJob != ELNOVO.Global.DEFINE.JOB.YUZIRO )
                {
                    gFeverFace.SetActive ( true );
                }
                sAniName = "Test 0";
            }
            else
            {
                if ( ELNOVO.Global.GLOBAL.MyJob != ELNOVO.Global.DEFINE.JOB.YUZIRO )
                {
                    gFeverFace.SetActive ( false );
                }
                sAniName = "Body_Idle";
            }
            ani.Play ( sAniName );
        }

        public void SetJob()
        {
            // With no job selected nothing is loaded and any existing overlays are left in place.
            if ( ELNOVO.Global.GLOBAL.MyJob == ELNOVO.Global.DEFINE.JOB.NONE )
                return;

            //직업 변경시 기존 외형 삭제
            if ( gJobMuscleList != null )
            {
                // Destroys the previous job's overlays; null slots from unflagged parts are
                // skipped.
                for(int i = gJobMuscleList.Length - 1; i > -1; i--)
                {
                    if (gJobMuscleList [i] != null)
                    {
                        Destroy (gJobMuscleList [i]);
                    }
                }
                gJobMuscleList = null;
            }
            
            //직업 외형 불러오기
            gJobMuscleList = new GameObject[36];

            // Reads 36 slots, both from the job's JOB_MUSCLE row and from gJobMuscleParent.
            for (int i = 0; i < 36; i++)
            {
                // JOB_MUSCLE is indexed first by the job value, then by the slot; only flagged
                // slots get a prefab, loaded with the slot's parent, the job number and the slot
                // index.
                if ( ELNOVO.Global.DEFINE.JOB_MUSCLE[( int ) ELNOVO.Global.GLOBAL.MyJob] [i] )
                {
                    gJobMuscleList [i] = ELNOVO.util.Utils.LoadPrefabJob ( gJobMuscleParent [i], ( int ) ELNOVO.Global.GLOBAL.MyJob, i );
                }
            }
        }

        /// <summary>
        /// Reshapes every sprite and bone tied to one muscle group from that group's current
        /// MuscleStat level, so the caller must update the level before calling. In each case the
        /// first call passes bAniFirst. That call clears old copies and owns the tween that
        /// re-enables the Animator, so it must stay first; later calls with bAni add their copies
        /// to the same batch. Bone entries use POSITION with no animation, shifting joints as the
        /// neighbouring muscle grows.
        /// </summary>
        public void MuscleLevelUp ( ELNOVO.Global.DEFINE.MUSCLE_UP muscleType, bool bFirst = false )
        {
            // Turned back on by SetMuscle when bFirst is set; otherwise only the AniCompleted
            // callback of the bAniFirst tween turns it back on.
            ani.enabled = false;
        
            switch ( muscleType )
            {
                case ELNOVO.Global.DEFINE.MUSCLE_UP.CHEST:
                    // The chest level also scales and moves both neck sprites and shifts the
                    // upper-arm bones.
                    SetMuscle ( bFirst, gMuscleList [ 2 ], ELNOVO.Global.DEFINE.MUSCLE.CHESTL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int )muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 3 ], ELNOVO.Global.DEFINE.MUSCLE.CHESTR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 0 ], ELNOVO.Global.DEFINE.MUSCLE.NECK_L, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.BOTH, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 1 ], ELNOVO.Global.DEFINE.MUSCLE.NECK_R, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.BOTH, false, false, true );
                    SetMuscle ( bFirst, gBoneList [ 0 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_UPPERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    SetMuscle ( bFirst, gBoneList [ 1 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_UPPERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.SHOULDER:
                    SetMuscle ( bFirst, gMuscleList [ 12 ], ELNOVO.Global.DEFINE.MUSCLE.SHOULDERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 13 ], ELNOVO.Global.DEFINE.MUSCLE.SHOULDERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    break;

                // Also scales the six ab sprites, without copies, so their size follows this
                // group's level, while the ABS case below sets only their alpha.
                case ELNOVO.Global.DEFINE.MUSCLE_UP.LATISSIMUS:
                    SetMuscle ( bFirst, gMuscleList [ 14 ], ELNOVO.Global.DEFINE.MUSCLE.STOMACHL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 15 ], ELNOVO.Global.DEFINE.MUSCLE.STOMACHR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 18 ], ELNOVO.Global.DEFINE.MUSCLE.ABSL_00, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 19 ], ELNOVO.Global.DEFINE.MUSCLE.ABSR_00, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 20 ], ELNOVO.Global.DEFINE.MUSCLE.ABSL_01, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 21 ], ELNOVO.Global.DEFINE.MUSCLE.ABSR_01, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 22 ], ELNOVO.Global.DEFINE.MUSCLE.ABSL_02, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 23 ], ELNOVO.Global.DEFINE.MUSCLE.ABSR_02, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.ABS:
                    // LEVELUP_TYPE.NONE leaves transforms alone, so the ABS level only fades these
                    // sprites in, and each of them is animated as a copy.
                    SetMuscle(bFirst, gMuscleList[18], ELNOVO.Global.DEFINE.MUSCLE.ABSL_00, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel, 
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, true, true);
                    SetMuscle(bFirst, gMuscleList[19], ELNOVO.Global.DEFINE.MUSCLE.ABSR_00, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, false, true);
                    SetMuscle(bFirst, gMuscleList[20], ELNOVO.Global.DEFINE.MUSCLE.ABSL_01, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, false, true);
                    SetMuscle(bFirst, gMuscleList[21], ELNOVO.Global.DEFINE.MUSCLE.ABSR_01, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, false, true);
                    SetMuscle(bFirst, gMuscleList[22], ELNOVO.Global.DEFINE.MUSCLE.ABSL_02, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, false, true);
                    SetMuscle(bFirst, gMuscleList[23], ELNOVO.Global.DEFINE.MUSCLE.ABSR_02, ELNOVO.Global.GLOBAL.MuscleStat[(int)muscleType].iLevel,
                        ELNOVO.Global.DEFINE.LEVELUP_TYPE.NONE, true, false, true);
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.ARM_UPPER:
                    SetMuscle ( bFirst, gMuscleList [ 10 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_UPPERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 11 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_UPPERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gBoneList [ 2 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_LOWERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    SetMuscle ( bFirst, gBoneList [ 3 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_LOWERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 6 ], ELNOVO.Global.DEFINE.MUSCLE.ELBOWL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 7 ], ELNOVO.Global.DEFINE.MUSCLE.ELBOWR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel,
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.ARM_LOWER:
                    SetMuscle ( bFirst, gMuscleList [ 8 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_LOWERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 9 ], ELNOVO.Global.DEFINE.MUSCLE.ARM_LOWERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gBoneList [ 4 ], ELNOVO.Global.DEFINE.MUSCLE.HANDL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    SetMuscle ( bFirst, gBoneList [ 5 ], ELNOVO.Global.DEFINE.MUSCLE.HANDR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    // gMuscleList 4 and 5 are scaled with the forearm level, while gBoneList 4 and
                    // 5 are moved with the same level.
                    SetMuscle ( bFirst, gMuscleList [ 4 ], ELNOVO.Global.DEFINE.MUSCLE.HANDL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 5 ], ELNOVO.Global.DEFINE.MUSCLE.HANDR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.HIP:
                    SetMuscle ( bFirst, gMuscleList [ 16 ], ELNOVO.Global.DEFINE.MUSCLE.HIPL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 17 ], ELNOVO.Global.DEFINE.MUSCLE.HIPR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    // The PANTSL/PANTSR sprites are scaled with the hip level and animated like
                    // the hips.
                    SetMuscle ( bFirst, gMuscleList [ 32 ], ELNOVO.Global.DEFINE.MUSCLE.PANTSL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 33 ], ELNOVO.Global.DEFINE.MUSCLE.PANTSR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gBoneList [ 6 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_UPPERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    SetMuscle ( bFirst, gBoneList [ 7 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_UPPERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.LEG_UPPER:
                    SetMuscle ( bFirst, gMuscleList [ 30 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_UPPERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 31 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_UPPERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 26 ], ELNOVO.Global.DEFINE.MUSCLE.KNEEL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 27 ], ELNOVO.Global.DEFINE.MUSCLE.KNEER, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    break;

                case ELNOVO.Global.DEFINE.MUSCLE_UP.LEG_LOWER:
                    SetMuscle ( bFirst, gMuscleList [ 28 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_LOWERL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, true, true );
                    SetMuscle ( bFirst, gMuscleList [ 29 ], ELNOVO.Global.DEFINE.MUSCLE.LEG_LOWERR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, true );
                    SetMuscle ( bFirst, gMuscleList [ 24 ], ELNOVO.Global.DEFINE.MUSCLE.FOOTL, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    SetMuscle ( bFirst, gMuscleList [ 25 ], ELNOVO.Global.DEFINE.MUSCLE.FOOTR, ELNOVO.Global.GLOBAL.MuscleStat [ ( int ) muscleType ].iLevel, 
                            ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE, false, false, false );
                    break;
            }
        }

        /// <summary>
        /// Applies one level to one object. _type2 chooses scale, position, both or neither, and
        /// bAlpha fades the sprite by level. Outside first setup, bAni spawns a copy that punches
        /// in scale, and bAniFirst starts a new copy batch and carries the completion callback.
        /// </summary>
        private void SetMuscle ( bool bFirst, GameObject _go, ELNOVO.Global.DEFINE.MUSCLE _type, int _level, ELNOVO.Global.DEFINE.LEVELUP_TYPE _type2, 
            bool bAlpha = false, bool bAniFirst = false, bool bAni = false )
        {
            switch ( _type2 )
            {
                case ELNOVO.Global.DEFINE.LEVELUP_TYPE.SCALE:
                    // Scale tables are indexed by _type / 2 with integer division, so each pair of
                    // adjacent MUSCLE values (for example 4 and 5) shares one min/max entry. The
                    // position tables use the full value and so differ per side.
                    _go.transform.localScale = getVector ( bFirst, ELNOVO.Global.DEFINE.MUSCLE_SCALE_MIN [ ( int ) _type / 2 ], ELNOVO.Global.DEFINE.MUSCLE_SCALE_MAX [ ( int ) _type / 2 ], _level, _go.transform.localScale );
                    break;

                case ELNOVO.Global.DEFINE.LEVELUP_TYPE.POSITION:
                    _go.transform.localPosition = getVector ( bFirst, ELNOVO.Global.DEFINE.MUSCLE_POSITION_MIN [ ( int ) _type ], ELNOVO.Global.DEFINE.MUSCLE_POSITION_MAX [ ( int ) _type ], _level, _go.transform.localPosition );
                    break;

                case ELNOVO.Global.DEFINE.LEVELUP_TYPE.BOTH:
                    _go.transform.localScale = getVector ( bFirst, ELNOVO.Global.DEFINE.MUSCLE_SCALE_MIN [ ( int ) _type / 2 ], ELNOVO.Global.DEFINE.MUSCLE_SCALE_MAX [ ( int ) _type / 2 ], _level, _go.transform.localScale );
                    _go.transform.localPosition = getVector ( bFirst, ELNOVO.Global.DEFINE.MUSCLE_POSITION_MIN [ ( int ) _type ], ELNOVO.Global.DEFINE.MUSCLE_POSITION_MAX [ ( int ) _type ], _level, _go.transform.localPosition );
                    break;
            }

            if ( bAlpha )
            {
                tempColor = _go.GetComponent<SpriteRenderer> ().color;
                // Alpha is level over MAX_LEVEL as a float, e.g. level 5 of 20 gives 0.25; without
                // the cast, integer division would give 0 for every level below the maximum.
                tempColor = new Color ( tempColor.r, tempColor.g, tempColor.b, 1f * ( (float)_level / ELNOVO.Global.DEFINE.MAX_LEVEL ) );
                _go.GetComponent<SpriteRenderer> ().color = tempColor;
            }

            // During first setup the Animator is re-enabled after each object and no copies are
            // made.
            if ( bFirst )
            {
                ani.enabled = true;
            }
            else
            {
                if( bAni )
                {
                    if ( bAniFirst )
                    {
                        //이전꺼있으면 제거
                        if ( gAniList != null && gAniList.Count != 0 )
                        {
                            for ( int i = gAniList.Count - 1; i > -1; i-- )
                            {
                                Destroy ( gAniList [ i ] );
                            }
                            gAniList.Clear ();
                        }
                        gAniList = null;
                        gAniList = new List<GameObject> ();
                    }
                    // The copy is made at the world origin and then reparented, and its local
                    // scale, position and rotation are copied only after SetParent. That way it
                    // sits exactly over the original in the parent's space.
                    gAniList.Add ( Instantiate ( _go, new Vector3 ( 0f, 0f, 0f ), Quaternion.identity ) );
                    gAniList [ gAniList.Count - 1 ].transform.SetParent ( _go.transform.parent );
                    gAniList [ gAniList.Count - 1 ].transform.localScale = _go.transform.localScale;
                    gAniList [ gAniList.Count - 1 ].transform.localPosition = _go.transform.localPosition;
                    gAniList [ gAniList.Count - 1 ].transform.localRotation = _go.transform.localRotation;

                    tempColor = gAniList [ gAniList.Count - 1 ].GetComponent<SpriteRenderer> ().color;
                    // Copies are half transparent whatever the original's alpha is.
                    tempColor = new Color ( tempColor.r, tempColor.g, tempColor.b, 0.5f );
                    gAniList [ gAniList.Count - 1 ].GetComponent<SpriteRenderer> ().color = tempColor;

                    // The punch vector takes x from the pair's maximum scale, keeps the copy's own
                    // y scale, and uses 1 for z.
                    Vector3 vec = new Vector3 (ELNOVO.Global.DEFINE.MUSCLE_SCALE_MAX[ ( int ) _type / 2 ].x, gAniList[ gAniList.Count - 1 ].transform.localScale.y, 1f );
                    if ( bAniFirst )
                    {
                        // The batch leader runs 0.53 s against 0.5 s for the copies started in the
                        // same call. Its OnComplete therefore fires after their punches end, and
                        // AniCompleted can destroy the whole batch.
                        gAniList [ gAniList.Count - 1 ].transform.DOPunchScale ( vec, 0.53f, 1, 1f ).OnComplete ( AniCompleted );

                    }
                    else
                    {
                        gAniList [ gAniList.Count - 1 ].transform.DOPunchScale ( vec, 0.5f, 1, 1f );
                    }
                }
            }
        }

        /// <summary>
        /// Restores the Animator, replays sAniName and destroys every copy in the batch. It leaves
        /// gAniList null, so the next animated SetMuscle call must pass bAniFirst.
        /// </summary>
        private void AniCompleted()
        {
            ani.enabled = true;
            ani.Play ( sAniName );

            for ( int i = gAniList.Count - 1; i > -1; i-- )
            {
                Destroy ( gAniList [ i ] );
            }
            gAniList.Clear ();
            gAniList = null;
        }

        /// <summary>
        /// Interpolates from _preVec (the min table) toward _curVec (the max table), but only at
        /// multiples of PUMP_LEVEL or during first setup; otherwise it returns _orgVec, so the
        /// shape changes in steps. The factor is (level / PUMP_LEVEL) / PUMP_AMOUNT and is not
        /// clamped. With PUMP_LEVEL 5 and PUMP_AMOUNT 4, level 10 gives 0.5 (halfway), level 20
        /// reaches the max, and higher multiples extrapolate past it.
        /// </summary>
        private Vector3 getVector ( bool bFirst, Vector3 _preVec, Vector3 _curVec, int _lev, Vector3 _orgVec )
        {
            Vector3 vec;

            // During first setup a level that is not a multiple still gets its exact fractional
            // factor, e.g. level 7 with PUMP_LEVEL 5 gives 1.4 / PUMP_AMOUNT. In play, level-ups
            // leave the shape unchanged until the next multiple.
            if ( _lev % ELNOVO.Global.DEFINE.PUMP_LEVEL == 0 || bFirst )
            {
                float scaleVal;
                scaleVal = 1f / ELNOVO.Global.DEFINE.PUMP_AMOUNT * ( (float)_lev / ELNOVO.Global.DEFINE.PUMP_LEVEL );
                // z is set to 1 for scale and position alike.
                vec = new Vector3 ( _preVec.x + ( _curVec.x - _preVec.x ) * scaleVal, _preVec.y + ( _curVec.y - _preVec.y ) * scaleVal, 1f );
            }
            else
            {
                vec = _orgVec;
            }
            return vec;
        }

        /// <summary>
        /// Tweens the character's local Y to 1.75 over SLIDE_IN_TIME; MoveDown tweens it back to
        /// 0.5 over the same time.
        /// </summary>
        public void MoveUp()
        {
            gameObject.transform.DOLocalMoveY ( 1.75f, ELNOVO.Global.DEFINE.SLIDE_IN_TIME );
        }

        public void MoveDown()
        {
            gameObject.transform.DOLocalMoveY ( 0.5f, ELNOVO.Global.DEFINE.SLIDE_IN_TIME );
        }
    }

}
