// Stand-in for the GameAnalytics SDK, an analytics service that is not rebuilt here: it prints
// what it is handed.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("GameAnalytics: initialized");
        }
    }
}
