/*
 * Runs the login lobby. On init it records the page start, finds its buttons and gold display,
 * wires the click handlers, shows the stored coin count and plays the lobby transition. Start and
 * share raise UI-logic events for other listeners to handle. Shop and settings open their own
 * window and destroy this one. Each handler plays a click or open sound, and the page end is
 * recorded on destroy.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
/// <summary>
/// 游戏登陆窗体
/// </summary>
public class GameLoginWindow : UIWindowBase
{
    public GameLoginWindow() : base(WindowInfo.GameLoginWindowInfo)
    {
    }
    private GButton btn_gameStart;
    private GButton btn_skin;
    private GButton btn_ranking;
    private GButton btn_discuss;
    private GButton btn_set;
    private GButton btn_share;
    private GComponent showGold;
    private Transition lobby;
    protected override void OnCreate()
    {
    }
    protected override void OnInit()
    {
        base.OnInit();

        TalkingDataPlugin.TrackPageBegin("LoginWindow");
        FN_Init();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        TalkingDataPlugin.TrackPageEnd("LoginWindow");
    }
    protected override void OnHide()
    {
    }
    protected override void OnShown()
    {
        base.OnShown();
    } 

    private void FN_Init()
    {
        //变量初始化
        btn_gameStart = GetWindowChild("btn_gameStart").asButton;
        btn_skin = GetWindowChild("btn_skin").asButton;
        btn_discuss = GetWindowChild("btn_discuss").asButton;
        btn_set = GetWindowChild("btn_set").asButton;
        showGold = GetWindowChild("com_showGold").asCom;
        btn_share = GetWindowChild("btn_share").asButton;

        lobby = GetMainView().GetTransition("lobby");
        //事件注册
        btn_gameStart.onClick.Add(FN_btn_gameStartCallBcak);
        btn_skin.onClick.Add(FN_btn_skinCallBcak);
        btn_discuss.onClick.Add(FN_btn_discussCallBcak);
        btn_set.onClick.Add(FN_btn_setCallBcak);
        btn_share.onClick.Add(FN_btn_shareHandler);
        //游戏数据UI显示 
        showGold.GetChild("n21").asTextField.text = Singleton<LocalDataManager>.instance.LocalDataGet.Coins.ToString();

        lobby.Play();
    }

    void FN_btn_gameStartCallBcak()
    {  
         // Sends no payload, and whatever listens for game-begin on the UI-logic channel acts on
         // it. Unlike the shop and settings handlers, this one does not destroy the login window.
         GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)GameGeneralManager.GameUILogicType.UIEVENTS_GAME_BEGIN_WINDOW_INIT, null);
        PlayUIClickMusic();
    }
    void FN_btn_skinCallBcak()
    {  
        // The shop window is created and shown before the login window is destroyed, so the new
        // window is up before this one is removed.
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameShopWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameShopWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        PlayUIOPenMusic();
    }
    void FN_btn_rankingCallBcak()
    {
        PlayUIOPenMusic();
    }
    void FN_btn_discussCallBcak()
    {
        // Opens the store page outside the game, then plays the open sound.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.endlesshighway");
        PlayUIOPenMusic();
    }
    void FN_btn_shareHandler()
    {
        GameUIShareMessage shareMes = new GameUIShareMessage();
        // Share type 0 travels in the message for the share listener to read.
        shareMes.ShareType = 0;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC,
           (int)GameGeneralManager.GameUILogicType.UIEVENTS_GAME_SHARE, shareMes);
        PlayUIClickMusic();
    }

    void FN_btn_setCallBcak()
    {
        // Same create, show, then destroy order as the shop button, here for the settings window.
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameSetWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameSetWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        PlayUIOPenMusic();
    }
 
}
