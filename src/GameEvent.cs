/// <summary>
/// The names under which the scripts send and listen for GameListenerManager's events. Each one
/// takes its value from the member of UILogicEventType.UIEventType (TYPE_UILOGIC) or
/// GameLogicEventType.GameEventType (TYPE_GAMELOGIC) that means the same event, so that senders
/// and listeners meet.
/// </summary>
public class GameEvent
{
    // TYPE_UILOGIC
    public const int OnSendGameMileageKeepSize2 = (int)UILogicEventType.UIEventType.Type_ShowMileage;
    public const int OnSendGameOver = (int)UILogicEventType.UIEventType.Type_GameOver;
    public const int OnSendGetCoins = (int)UILogicEventType.UIEventType.Type_PlayStarAnimation;
    // TYPE_GAMELOGIC
    public const int OnSendCarTargetAnagle = (int)GameLogicEventType.GameEventType.Type_CarRotate;
    public const int OnSendCarMoveDatat = (int)GameLogicEventType.GameEventType.Type_CarLeftOrRight;
    public const int OnSendBeginMove = (int)GameLogicEventType.GameEventType.Type_CameraInit;
    public const int OnSendCarMove = (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic1;
}

/// <summary>
/// Event names of the play and results windows; the comment on each names its group.
/// </summary>
public enum LogicMsgDefine
{
    UpdateUIMileage = (int)UILogicEventType.UIEventType.Type_ShowMileage,        // TYPE_UILOGIC
    CarCollision = (int)UILogicEventType.UIEventType.Type_GameOver,              // TYPE_UILOGIC
    StartAnimationPlay = (int)UILogicEventType.UIEventType.Type_PlayStarAnimation, // TYPE_UILOGIC
    UpdateGold = (int)UILogicEventType.UIEventType.Type_Update,                  // TYPE_UILOGIC
    AddGoldImg = (int)UILogicEventType.UIEventType.Type_AddGold,                 // TYPE_UILOGIC
    AdsEnd = (int)UILogicEventType.UIEventType.Type_VideoEnd,                    // TYPE_UILOGIC
    ShareEnd = (int)UILogicEventType.UIEventType.Type_ShareEnd,                  // TYPE_UILOGIC
    Resurgence = (int)UILogicEventType.UIEventType.Type_GameGoOn,                // TYPE_UILOGIC
    ReLoadGame = (int)UILogicEventType.UIEventType.Type_GameRest,                // TYPE_UILOGIC
    Shared = (int)UILogicEventType.UIEventType.Type_Share,                       // TYPE_UILOGIC
    CloseResurgenceUI = (int)UILogicEventType.UIEventType.Type_CancleAds,        // TYPE_UILOGIC
    CarDirection = (int)GameLogicEventType.GameEventType.Type_CarRotate,         // TYPE_GAMELOGIC
    CarMoveLeft = (int)GameLogicEventType.GameEventType.Type_CarLeftOrRight,     // TYPE_GAMELOGIC
    ChangeControlState = (int)GameLogicEventType.GameEventType.Type_GameOver,    // TYPE_GAMELOGIC
    PlayVideo = (int)GameLogicEventType.GameEventType.Type_PlayVideoAds,         // TYPE_GAMELOGIC
}

public class GameGeneralManager
{
    /// <summary>
    /// TYPE_UILOGIC events of the lobby.
    /// </summary>
    public enum GameUILogicType
    {
        UIEVENTS_GAME_BEGIN_WINDOW_INIT = (int)UILogicEventType.UIEventType.Type_GameStart,
        UIEVENTS_GAME_SHARE = (int)UILogicEventType.UIEventType.Type_Share,
    }
}

/// <summary>
/// TYPE_UILOGIC events of the shop.
/// </summary>
public enum UILogicMessageType
{
    StartGame = (int)UILogicEventType.UIEventType.Type_GameStart,
    UpDateGold = (int)UILogicEventType.UIEventType.Type_Update,
    VideoEnd = (int)UILogicEventType.UIEventType.Type_VideoEnd,
}

/// <summary>
/// TYPE_UILOGIC events of the scene manager.
/// </summary>
public enum eUILogicEvent
{
    StartGame = (int)UILogicEventType.UIEventType.Type_GameStart,
    Reset = (int)UILogicEventType.UIEventType.Type_GameRest,
    ResetCar = (int)UILogicEventType.UIEventType.Type_GameGoOn,
}

/// <summary>
/// TYPE_GAMELOGIC events of the road.
/// </summary>
public enum eGameLogicEvent
{
    GameOver = (int)GameLogicEventType.GameEventType.Type_GameOver,
}

/// <summary>
/// TYPE_GAMELOGIC events of the windows.
/// </summary>
public enum GameLogicMessageType
{
    PlayMusic = (int)GameLogicEventType.GameEventType.EventType_PlayUIMusic,
    CallAdveritisement = (int)GameLogicEventType.GameEventType.Type_PlayVideoAds,
}
