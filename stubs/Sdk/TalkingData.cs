// Stand-in for the TalkingData analytics SDK, an analytics service that is not rebuilt here: it
// prints what it is handed.
using System;

public enum TalkingDataAccountType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
}

public static class TalkingDataPlugin
{
    public static void SessionStarted(string appKey, string channelId)
    {
        Console.WriteLine("TalkingData: session started " + channelId);
    }

    public static void SessionStoped()
    {
        Console.WriteLine("TalkingData: session stopped");
    }

    public static void OnRegister(string accountId, TalkingDataAccountType type, string name)
    {
        Console.WriteLine("TalkingData: register " + accountId + " " + type + " " + name);
    }

    public static void TrackPageBegin(string pageName)
    {
        Console.WriteLine("TalkingData: page begin " + pageName);
    }

    public static void TrackPageEnd(string pageName)
    {
        Console.WriteLine("TalkingData: page end " + pageName);
    }
}
