// Stand-in for the Adjust SDK (com.adjust.sdk), an attribution service that is not rebuilt here:
// it prints the events it is handed.
using System;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal string m_EventToken;

        public AdjustEvent(string eventToken) { m_EventToken = eventToken; }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Console.WriteLine("Adjust: track event " + adjustEvent.m_EventToken);
        }
    }
}
