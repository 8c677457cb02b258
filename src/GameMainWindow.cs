/*
 * Runs the in-race HUD: it turns FairyGUI touch input into steering messages, shows mileage and
 * coins, and plays the start guide animations. OnInit looks up every child, hooks input and builds
 * the JoystickModule for the current car id, then FN_Init registers the UI-logic listeners that
 * OnDestroy removes again through FN_Cancel. Joystick movement goes out as a CarDirection float,
 * while the left and right touch zones share one two-flag message sent as CarMoveLeft. A
 * CarCollision message with a true value ends the run by opening the game-over window and
 * destroying this one.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using LitJson;

/// <summary>
/// 游戏主界面
/// </summary>
public class GameMainWindow : UIWindowBase
{
    /// <summary>
    /// Root of the joystick; its parent supplies the head and startFadeAway transitions.
    /// </summary>
    GComponent JoystickCompent;
    GComponent com_Operation2;
    GComponent showGold;
    JoystickModule joystick;
    GTextField tfd_showMileage;
    Transition head;
    Transition startFadeAway;

    GImage img_head;            //引导动画
    GImage img_start;           //开始字
    GImage img_imaginaryLine;   //开始线
    GImage img_TapBg;
    GImage img_word;
    GButton btn_suspend;
    GObject suspendMask;
    private Controller Operation;
    private bool IsSupend;
    bool direction;
    /// <summary>
    /// Last known press state of each touch zone, read when the other side is released so a hold
    /// that is still active is not lost.
    /// </summary>
    bool leftHeld, rightHeld;

    /// <summary>
    /// Both messages are reused for every dispatch instead of being allocated per event, so
    /// listeners receive the same instance each time.
    /// </summary>
    private GameLogicFloatEventMessage msg = new GameLogicFloatEventMessage();
    private GameLogicTwoBoolEventMessage msg2 = new GameLogicTwoBoolEventMessage();

    public GameMainWindow() : base(WindowInfo.GameMainWindowInfo)
    {
    }

    protected override void OnCreate()
    {

    }

    protected override void OnInit()
    {
        base.OnInit();
        TalkingDataPlugin.TrackPageBegin("MainWindow");
        showGold = GetWindowChild("com_showGold").asCom;
        com_Operation2 = GetWindowChild("com_Operation2").asCom;

        JoystickCompent = GetWindowChild("joystick").asCom;

        // Both transitions are fetched through JoystickCompent.parent, so the joystick must be
        // parented inside the component that owns them.
        head = JoystickCompent.parent.GetTransition("head");
        startFadeAway = JoystickCompent.parent.GetTransition("startFadeAway");

        tfd_showMileage = GetWindowChild("tfd_showMileage").asTextField;
        img_head = GetWindowChild("img_hand").asImage;
        img_start = GetWindowChild("img_start").asImage;
        img_imaginaryLine = GetWindowChild("img_imaginaryLine").asImage;
        img_TapBg = GetWindowChild("img_TapBg").asImage;
        img_word = GetWindowChild("img_word").asImage;
        btn_suspend = GetWindowChild("btn_suspend").asButton;
        suspendMask = GetWindowChild("suspendMask");

        // The first touch on the joystick hides the hand guide, and the first touch on the tap
        // panel hides its hint background and text.
        JoystickCompent.onTouchBegin.Add(FN_JoystickCompentOnTouchBeginCallback);
        com_Operation2.onTouchBegin.Add(FN_com_Operation2OnTouchBeginCallback);
        // Each zone registers both begin and end, so its callback gets true on press and false on
        // release.
        com_Operation2.GetChild("touch_Left").onTouchBegin.Add(() =>
        { FN_touch_LeftCallBack(true); });

        com_Operation2.GetChild("touch_Left").onTouchEnd.Add(() =>
        { FN_touch_LeftCallBack(false); });
        com_Operation2.GetChild("touch_Right").onTouchBegin.Add(() =>
        { FN_touch_RightCallBack(true); });
        com_Operation2.GetChild("touch_Right").onTouchEnd.Add(() =>
        { FN_touch_RightCallBack(false); });

        //初始化
        joystick         = new JoystickModule(JoystickCompent, LocalDataManager.instance.LocalDataGet.CurCarId);
        joystick.onMove.Add(FN_OnMove);
        btn_suspend.onClick.Add(FN_btn_suspendCallBack);

        // Operation must be assigned before FN_Init, which selects its page from CurOperation (0
        // or 1, as written by the settings window).
        Operation = GetController("gameMian");
        FN_Init();
        suspendMask.visible         = false;
        // GameObject.Find returns null when no active object has this exact name, so the scene
        // must contain one called Directional Light.
        GameObject light = GameObject.Find("Directional Light");
        light.transform.rotation = Quaternion.Euler(130 , -44, -60);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        TalkingDataPlugin.TrackPageEnd("MainWindow");
        // Removes the same five handlers FN_Register added; delegates made from the same instance
        // and method compare equal, so each removal matches its registration.
        FN_Cancel();
    }

    #region PublicFun
    private void FN_Init()
    {
        FN_Register();
        img_head.visible    = true;
        img_start.visible   = true;
        img_imaginaryLine.visible = true;
        // The hand guide keeps playing until the first joystick touch stops it.
        head.Play();
        tfd_showMileage.text = "0";
        showGold.GetChild("n21").asTextField.text = LocalDataManager.instance.LocalDataGet.CurCoins.ToString();
        Operation.selectedIndex = LocalDataManager.instance.LocalDataGet.CurOperation;
    }

    private void FN_Register()
    {
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateUIMileage , FN_ShowMileage);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.CarCollision , FN_GameOver);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.StartAnimationPlay , FN_PlayStartAnimation);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateGold , FN_UpdateGold);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.AddGoldImg , FN_AddGold);
    }

    private void FN_Cancel()
    {
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateUIMileage , FN_ShowMileage);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.CarCollision , FN_GameOver);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.StartAnimationPlay , FN_PlayStartAnimation);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateGold , FN_UpdateGold);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.AddGoldImg , FN_AddGold);
    }

    /// <summary>
    /// Looks the coin label up in the window tree each time rather than using the cached showGold
    /// field, and returns early when no local data is loaded.
    /// </summary>
    public void FN_UpdateGold(GameEventMessage msg)
    {
        if(LocalDataManager.instance.LocalDataGet == null)
        {
            return;
        }
        GetWindowChild("com_showGold").asCom.GetChild("n21").asTextField.text = LocalDataManager.instance.LocalDataGet.CurCoins.ToString();
    }
    #endregion

    /// <summary>
    /// 收到刷新里程的消息
    /// </summary>
    /// <param name="msg"></param>
    private void FN_ShowMileage(GameEventMessage msg)
    {
        tfd_showMileage.text = LocalDataManager.instance.LocalDataGet.CurMileage.ToString();
    }

    /// <summary>
    /// 车发生触碰  游戏结束
    /// </summary>
    /// <param name="msg"></param>
    private void FN_GameOver(GameEventMessage msg)
    {
        // Only a true value ends the run; the joystick is told first, then the windows switch.
        GameUIBoolMessage _Mag = msg as GameUIBoolMessage;
        //游戏结束回调
        if(_Mag.value)
        {
            joystick.FN_GameOver();
            FN_GmaeOver();
        }
    }

    /// <summary>
    /// 开始动画播放
    /// </summary>
    /// <param name="msg"></param>
    private void FN_PlayStartAnimation(GameEventMessage msg)
    {
        // When the fade finishes, FN_StartAnimation hides the start text and line.
        startFadeAway.Play(FN_StartAnimation);
    }

    /// <summary>
    /// 金币飞入动画
    /// </summary>
    /// <param name="msg"></param>
    private void FN_AddGold(GameEventMessage msg)
    {
        // Spawns a coin image at the given position on GRoot and tweens it to (10,10) over one
        // second. CurCoins is incremented and the image disposed only when the tween completes, so
        // the count rises after the animation and not at pickup.
        GameUIVector2Message _msg       = msg as GameUIVector2Message;
        GImage gold                     = UIPackage.CreateObject("CommonRes", "img_gold").asImage;
        GRoot.inst.AddChild(gold);
        gold.position                   = _msg.value;
        gold.TweenMove(new Vector2( 10, 10) , 1).OnComplete(() =>
        {
            LocalDataManager.instance.LocalDataGet.CurCoins++;
            gold.Dispose();
        });
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    void FN_GmaeOver()
    {
        // The game-over window is created and shown before this one is destroyed; destroying this
        // window runs OnDestroy, which drops its listeners.
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameOverWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameOverWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameMainWindow);
    }

    void FN_OnMove(EventContext context)
    {
        // context.data is expected to hold a boxed float, and it is halved before dispatch: 0.8
        // from the joystick becomes 0.4 in CarDirection.
        float value = (float)context.data;
        msg.value = value / 2;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC , (int)LogicMsgDefine.CarDirection , msg);
    }

    private void FN_JoystickCompentOnTouchBeginCallback()
    {
        img_head.visible        = false;
        head.Stop();
    }

    private void FN_com_Operation2OnTouchBeginCallback()
    {
        img_TapBg.visible       = false;
        img_word.visible        = false;
    }

    private void FN_StartAnimation()
    {
        Debug.Log("动画结束回调");
        img_start.visible    = false;
        img_imaginaryLine.visible = false;
    }

    private void FN_btn_suspendCallBack()
    {
        // Pausing sets Time.timeScale to 0, freezing everything driven by scaled time, and shows
        // suspendMask; a second click restores scale 1. IsSupend flips after either branch.
        if(IsSupend)
        {
            suspendMask.visible     = false;
            Time.timeScale          = 1;
        }
        else
        {
            suspendMask.visible     = true;
            Time.timeScale          = 0;
        }
        IsSupend                    = !IsSupend;
    }

    private void FN_touch_LeftCallBack(bool isLeft)
    {
        // value1 means steer left and value2 steer right; pressing one side sets only that flag,
        // and releasing it hands the steering back to the other side if that is still held.
        if(isLeft)
        {
            msg2.value1 = isLeft;
            msg2.value2 = !isLeft;
        }
        else
        {
            msg2.value1 = isLeft;
            msg2.value2 = rightHeld;
        }
        leftHeld = isLeft;
        FN_SenCar();
    }

    private void FN_touch_RightCallBack(bool isRight)
    {
        // Mirror of the left handler: pressing right sets only value2, and releasing right sets
        // value1 from leftHeld. For example, holding left then pressing right sends (false, true),
        // and releasing right then sends (true, false).
        if(isRight)
        {
            msg2.value1 = !isRight;
            msg2.value2 = isRight;
        }
        else
        {
            msg2.value1 = leftHeld;
            msg2.value2 = isRight;
        }
        rightHeld = isRight;
        FN_SenCar();
    }
    private void FN_SenCar()
    {
        // Both zones send the same msg2 under CarMoveLeft, so the two flags, not the message id,
        // tell left from right.
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)LogicMsgDefine.CarMoveLeft, msg2);
    }
}
