/*
 * Wraps Unity's Social API for Game Center. On iPhone it signs the local user in when the
 * component wakes. The report and show methods act only once that sign-in has succeeded; before
 * then they return silently. Sign-in and report results are only written to the log. The static
 * Inst points to the instance that woke most recently.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

namespace ELNOVO.Manager
{
    public class GameCenterMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it stays null until this component has woken; a later instance replaces
        /// it.
        /// </summary>
        public static GameCenterMgr Inst = null;

        public string[] leaderBoardsId;
        public string[] achievementsId;

        private void Awake()
        {
            Inst = this;

            // On other platforms no sign-in happens here, so every guarded call below does nothing
            // unless Authenticate is called and succeeds.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Authenticate();
            }
        }
        #region LeaderBoard

        public void Authenticate()
        {
            // Sign-in is asynchronous: ProcessAuthentication runs later with the outcome, so
            // authenticated may still be false right after this returns.
            UnityEngine.Social.localUser.Authenticate(this.ProcessAuthentication);
        }

        public void ProcessAuthentication(bool success)
        {
            if (success)
            {
                Debug.Log("Authenticated, checking achievements");
            }
            else
            {
                Debug.Log("Failed to authenticate");
            }
        }
        public void ReportScore(string leaderboard, long score)
        {
            if (UnityEngine.Social.localUser.authenticated)
            {
                // Scores reported before sign-in completes are dropped, not queued; the outcome
                // only reaches HandleScoreReported's log.
                UnityEngine.Social.ReportScore(score, leaderboard, this.HandleScoreReported);
            }
        }
        private void HandleScoreReported(bool success)
        {
            Debug.Log("HandleScoreReported : " + success);
        }

        /// <summary>
        /// Shows the leader board.
        /// </summary>
        public void ShowLeaderBoard()
        {
            if (UnityEngine.Social.localUser.authenticated)
            {
                // Always opens the first configured id, so leaderBoardsId needs at least one
                // entry; the scope is fixed to all time.
                UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowLeaderboardUI(leaderBoardsId[0], UnityEngine.SocialPlatforms.TimeScope.AllTime);
            }
        }
        #endregion
        #region Achievement


        public void ReportProgress(string achievementId, double progress)
        {
            if (UnityEngine.Social.localUser.authenticated)
            {
                // Skipped without sign-in, as in ReportScore; the outcome is only logged by
                // HandleProgressReported.
                UnityEngine.Social.ReportProgress(achievementId, progress, this.HandleProgressReported);
            }
        }

        private void HandleProgressReported(bool success)
        {
            Debug.Log("HandleProgressReported : " + success);
        }


        /// <summary>
        /// /어치브먼트 열기.
        /// </summary>
        public void ShowAchievements()
        {
            if (UnityEngine.Social.localUser.authenticated)
            {
                UnityEngine.Social.ShowAchievementsUI();
            }
        }
        #endregion
    }
}
