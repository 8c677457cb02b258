using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's bridge to the ad and share SDKs, on the main camera: it plays the ad that
/// Type_PlayVideoAds asks for and answers with Type_VideoEnd, and shares what Type_Share hands
/// it, answering with Type_ShareEnd.
/// </summary>
public class ADSManager : MonoBehaviour
{
    private string gameId = "YOUR_ADS_GAME_ID";
    private string placementId = "rewardedVideo";

    public void FN_InitADSModule()
    {
        Advertisement.Initialize(gameId, false);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.Type_PlayVideoAds, FN_PlayVideo);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_Share, FN_Share);
    }

    /// <summary>
    /// The message's value is the ad type; Type_VideoEnd carries that type back when the ad was
    /// watched to the end, and 1 when it failed.
    /// </summary>
    void FN_PlayVideo(GameEventMessage msg)
    {
        int type = ((GameLogicIntEventMessage)msg).value;
        if (!Advertisement.IsReady(placementId))
        {
            FN_VideoEnd(1);
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = result => FN_VideoEnd(result == ShowResult.Finished ? type : 1);
        Advertisement.Show(placementId, options);
    }

    void FN_VideoEnd(int value)
    {
        GameLogicIntEventMessage message = new GameLogicIntEventMessage();
        message.value = value;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_VideoEnd, message);
    }

    void FN_Share(GameEventMessage msg)
    {
        GameUIShareMessage message = (GameUIShareMessage)msg;
        new NativeShare().SetText("ShareType:" + message.ShareType).SetCallback((result, target) =>
        {
            GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_ShareEnd, null);
        }).Share();
    }

    void OnDestroy()
    {
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.Type_PlayVideoAds, FN_PlayVideo);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_Share, FN_Share);
    }
}
