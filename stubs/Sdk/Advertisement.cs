// Stand-in for the ad service (Unity Ads' UnityEngine.Advertisements API), which is not rebuilt
// here: once initialized an ad is ready, and showing one prints the placement and reports it
// watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool s_Initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            s_Initialized = true;
            Console.WriteLine("Ads: initialized " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return s_Initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ads: show " + placementId);
            showOptions.resultCallback(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
