// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached. Every
// placement is ready once the service is initialized; an ad "plays" in the log and its result
// callback gets Finished a few frames later, never inside Show. The banner is shown or hidden.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        internal static readonly List<string> shown = new List<string>();

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId) { Show(placementId, new ShowOptions()); }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!isInitialized) { Debug.LogError("Advertisement is not initialized"); return; }
            shown.Add(placementId);
            Debug.Log("[ads] showing " + placementId);
            Engine.Later(3, () => { if (showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished); });
        }

        public static class Banner
        {
            internal static bool showing;

            public static void Show(string placementId)
            {
                if (!showing) Debug.Log("[ads] banner shown: " + placementId);
                showing = true;
            }
            public static void Hide()
            {
                if (showing) Debug.Log("[ads] banner hidden");
                showing = false;
            }
        }

        internal static void Reset()
        {
            isInitialized = false;
            Banner.showing = false;
            shown.Clear();
        }
    }
}
