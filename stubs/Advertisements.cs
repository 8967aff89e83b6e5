// Stand-in for the Unity Ads service (UnityEngine.Advertisements), a plain stand-in: ads are ready
// once initialised, a shown ad finishes at once, and the banner is kept as state.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Host.Record("ad shown " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            /// <summary>Host-facing: the placement on screen, or null.</summary>
            public static string Showing { get; private set; }
            public static void Show(string placementId)
            {
                if (Showing != placementId) Host.Record("banner shown " + placementId);
                Showing = placementId;
            }
            public static void Hide()
            {
                if (Showing != null) Host.Record("banner hidden");
                Showing = null;
            }
        }

        /// <summary>Host-facing: not initialised, no banner, as at a fresh start.</summary>
        public static void Reset()
        {
            initialized = false;
            Banner.Hide();
        }
    }
}
