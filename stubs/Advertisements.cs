// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: once initialized, a placement is ready
// on the next frame; a shown ad plays, is printed, and reports that it was watched to the end. The next ad
// of that placement is ready again a frame later.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool bInitialized;
        static readonly HashSet<string> shown = new HashSet<string>();
        public static readonly List<string> played = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            Engine.Print("[unityads] initialize " + gameId + (testMode ? " (test mode)" : ""));
            Engine.Later(() => bInitialized = true);
        }

        public static bool IsReady(string placementId) { return bInitialized && !shown.Contains(placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId)) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
            shown.Add(placementId);
            played.Add(placementId);
            Engine.Print("[unityads] " + placementId + " shown and watched to the end");
            Engine.Later(() => shown.Remove(placementId));
            // This reports Finished at once and never Skipped, whereas Unity Ads reports only once
            // the ad closes.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void Clear() { bInitialized = false; shown.Clear(); played.Clear(); }
    }
}
