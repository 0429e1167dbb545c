/*
 * Plays the intro as a chain of tweens: each tween's OnComplete calls NextCut, which advances iIdx
 * and starts the next cut. At step 3 the NextScene coroutine pauses 0.5 s, hides the first three
 * cuts and resumes the chain. At step 6 the same coroutine loads the game scene instead. gCut
 * needs at least five entries.
 */
using ELNOVO.Global;
using ELNOVO.Manager;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Prj.Intro
{
    public class IntroMgr : MonoBehaviour
    {
        public GameObject[] gCut;
        
        private int iIdx;

        /// <summary>
        /// Initialises DOTween before the first tween is created, then starts the game music under
        /// the intro.
        /// </summary>
        private void Awake()
        {
            DOTween.Init();
            SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME);
            iIdx = 0;
            gCut[0].GetComponent<RectTransform>().DOMoveX(0, 1).OnComplete(NextCut);
        }

        void NextCut()
        {
            iIdx++;
            switch(iIdx)
            {
                case 1:
                    {
                        gCut[1].SetActive(true); 
                        gCut[1].GetComponent<RectTransform>().DOMoveX(0, 1).OnComplete(NextCut);
                    }
                    break;
                case 2:
                    {
                        gCut[2].SetActive(true);             
                        gCut[2].GetComponent<RectTransform>().DOLocalMoveY(-300, 0.5f).OnComplete(NextCut);
                    }
                    break;
                // Step 3 hands off to NextScene, which calls NextCut again after the pause, so
                // iIdx continues at 4.
                case 3: StartCoroutine("NextScene");  break;
                case 4:
                    {
                        gCut[3].SetActive(true);                        
                        gCut[3].GetComponent<RectTransform>().DOLocalMoveY(466, 1f).OnComplete(NextCut);
                    }
                    break;
                case 5:
                    {
                        gCut[4].SetActive(true); 
                        gCut[4].GetComponent<RectTransform>().DOLocalMoveY(-185, 0.6f).OnComplete(NextCut);
                        gCut[4].GetComponent<RectTransform>().DOScale(1.5f, 0.6f);
                        SoundMgr.Inst.PlaySFX(SOUND.SFX_INTRO);
                    }
                    break;
                case 6: SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP2); StartCoroutine("NextScene"); break;
            }
            
        }

        IEnumerator NextScene()
        {
            yield return new WaitForSeconds(0.5f);            
            // iIdx tells the two pauses apart: 3 continues the intro, and 6 (the only other
            // caller) leaves for DEFINE.SCENE.GAME.
            if(iIdx==3)
            {
                gCut[0].SetActive(false);
                gCut[1].SetActive(false);
                gCut[2].SetActive(false);
                NextCut();
            }
            else
            {
                SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME);
            }
        }
    }
}
