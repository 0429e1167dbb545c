/*
 * Switches scenes asynchronously and keeps the scene state in the shared GLOBAL fields.
 * ChangeScene first runs CloseScene on the current scene and then OpenScene. OpenScene moves the
 * current scene into previous, stores the target, clears the popup flag, resets the time scale and
 * starts a coroutine. That coroutine loads the scene named in DEFINE.SCENE_NAME at the enum's
 * integer value. GetProgress reads the pending load operation to build a display string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using ELNOVO.Global;

namespace ELNOVO.Manager
{

    /// <summary>
    /// Scene mgr.
    /// </summary>
    public class SceneMgr : MonoBehaviour
    {
        public static SceneMgr Inst = null;

        /// <summary>
        /// Holds the latest load operation; it is null until the first ChangeScene, so GetProgress
        /// needs a load to have started.
        /// </summary>
        AsyncOperation async;

        private void Awake()
        {
            Inst = this;
            Init();
        }
        public void Init()
        {
            // Awake marks the scene this manager wakes in as FIRST.
            ELNOVO.Global.GLOBAL.CurrentSceneIdx = Global.DEFINE.SCENE.FIRST;
        }

        public void PlayLoading(bool bShow)
        {
        }

        public void ChangeScene(ELNOVO.Global.DEFINE.SCENE state)
        {
            CloseScene();
            OpenScene(state);
        }

        /// <summary>
        /// 씬에 대한 비 활성화.
        /// </summary>
        private void CloseScene()
        {
            // Switches on the scene being left, which is why it must run before OpenScene
            // overwrites CurrentSceneIdx.
            switch (ELNOVO.Global.GLOBAL.CurrentSceneIdx)
            {
                case ELNOVO.Global.DEFINE.SCENE.NONE:
                    break;
                case Global.DEFINE.SCENE.FIRST:
                    break;
                case Global.DEFINE.SCENE.GAME:
                    break;
                
            }
        }

        /// <summary>
        /// 씬 활성화.
        /// </summary>
        /// <param name="state">상태.</param>
        private void OpenScene(ELNOVO.Global.DEFINE.SCENE state)
        {
            ELNOVO.Global.GLOBAL.PreviousSceneIdx = GLOBAL.CurrentSceneIdx;
            ELNOVO.Global.GLOBAL.CurrentSceneIdx = state;
            ELNOVO.Global.GLOBAL.bPopupShow = false;
            // Resets the time scale so the new scene does not inherit a paused or slowed time
            // scale from the one being left.
            Time.timeScale = 1f;

            StartCoroutine(LoadNewScene(state));
        }

        IEnumerator LoadNewScene(Global.DEFINE.SCENE state)
        {
            // The enum's integer value indexes SCENE_NAME, so the array order must match the enum
            // order.
            async = SceneManager.LoadSceneAsync(DEFINE.SCENE_NAME[(int)state]);
            // With activation allowed, isDone becomes true once the scene has loaded and
            // activated.
            async.allowSceneActivation = true;

            Global.GLOBAL.bTouch = true;
            while (!async.isDone)
            {
                yield return null;
            }
        }

        public string GetProgress()
        {
            // Adds 0.1 because Unity holds progress at 0.9 until activation. For example, progress
            // 0.45 gives 0.55 * 100 and shows "Loading...55%", while 0.9 shows 100%.
            return "Loading..." + ((async.progress + 0.1f) * 100).ToString("F0") + "%";
        }
    }
}
