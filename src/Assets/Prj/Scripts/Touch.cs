/*
 * Turns each screen tap into energy. TouchMgr listens to EasyTouch's touch-start event, adds the
 * tap's energy to GLOBAL.fEnergy and shows a rising, fading number. Taps are ignored while an open
 * popup has set GLOBAL.bPopupShow. The handler is removed in OnDestroy so the static event stops
 * calling a destroyed instance.
 */
using ELNOVO.Global;
using HedgehogTeam.EasyTouch;
using Prj.Slide;
using UnityEngine;
using Prj.UI;
using UnityEngine.UI;
using ELNOVO.Manager;
using ELNOVO.util;
using DG.Tweening;

namespace Prj.Game
{
    /// <summary>
    /// 화면과의 상호작용 처리
    /// </summary>
    public class TouchMgr : MonoBehaviour
    {
        public static TouchMgr Inst;

        public ParticleSystem effTouch;
        public GameObject gTextPrefab;
        public GameObject gTextParent;

        private BigInteger TouchEnergy;

        #region Init

        void Awake()
        {
            Inst = this;
            TouchEnergy = new BigInteger();
            addTouchEvents();
        }

        void addTouchEvents()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
        }

        void removeTouchEvents()
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        void OnDestroy()
        {
            removeTouchEvents();
        }
        #endregion

        void OnTouchStart(Gesture g)
        {
            if ( GLOBAL.bPopupShow == true)
            {
                return;
            }

            // Each accepted tap counts toward TOUCH_COUNT, regardless of the energy amount.
            GLOBAL.AchiveData[(int)DEFINE.ACHIVEMENT.TOUCH_COUNT]++;
            //피버 중에는 에너지 획득이 늘어남
            if (GLOBAL.bFever)
            {
                // Fever pays 1.2 times the base, multiplying before dividing; for example, a base
                // of 25 gives 300 / 10 = 30.
                TouchEnergy = GLOBAL.TouchEnergy * 12 / 10;
            }
            else
            {
                TouchEnergy = GLOBAL.TouchEnergy;
            }
            GLOBAL.fEnergy += TouchEnergy;
            TouchEff(TouchEnergy);

            SoundMgr.Inst.PlaySFX(SOUND.SFX_TOUCH);

            // The UI and slide displays are refreshed only after the energy is added, so they show
            // the new total.
            UiMgr.Inst.SetMusclePoint();
            UiMgr.Inst.AddFever();
            SlideMgr.Inst.SetDisplay();
            
            effTouch.Play(true);            
        }

        //텍스트 다이렉션 추가
        //텍스트 오브젝트를 누르는 위치에 생성해서 1초 후 사라지게
        public void TouchEff( BigInteger _TouchEnergy)
        {

            // The prefab is activated only around Instantiate, because a clone copies the source's
            // active state; it is deactivated again at the end.
            gTextPrefab.SetActive(true);
            GameObject gTouchTxt = GameObject.Instantiate(gTextPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            // SetParent keeps the world transform, so position and scale are set in local space
            // afterwards; the text always starts at local (0, 500).
            gTouchTxt.transform.SetParent(gTextParent.transform);
            gTouchTxt.transform.localPosition = new Vector3(0, 500, 0);
            gTouchTxt.transform.localScale = new Vector3(1, 1, 1);
            gTouchTxt.GetComponentInChildren<Text>().text = Utils.formatNumberBI(_TouchEnergy);


            // Text and image fade over 0.89 s while the move takes 0.90 s, so both are transparent
            // just before MoveCompleted destroys the clone.
            gTouchTxt.GetComponentInChildren<Text>().DOFade(0f, 0.89f);
            gTouchTxt.GetComponentInChildren<Image>().DOFade(0f, 0.89f);
            gTouchTxt.transform.DOLocalMoveY(700, 0.90f).OnComplete(() => MoveCompleted(gTouchTxt));

            gTextPrefab.SetActive(false);
        }

        void MoveCompleted( GameObject _go)
        {
            DestroyObject(_go);
        }
    }
}
