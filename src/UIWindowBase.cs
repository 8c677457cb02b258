/*
 * Base for every window: stores the window's metadata, builds a full-screen content pane from the
 * window's FairyGUI package, and turns FairyGUI Window callbacks into hooks for subclasses, with
 * OnCreate after building and OnDestroy after disposal. Show and hide skip animation. It also
 * offers child and controller lookup and helpers that ask the game logic channel to play UI
 * sounds.
 */
using FairyGUI;
using UnityEngine;


public class UIWindowBase : Window
{ 
    #region constructor
    public UIWindowBase(WindowInfo info)
    {
        // Set only here; initMainWindow reads Name and MainComponetName from it.
        WindowInfo = info;
    }
    #endregion

    #region public methods
    public WindowInfo WindowInfo { get; private set; }

    /// <summary>
    /// 创建窗口主界面
    /// </summary>
    public virtual void initMainWindow()
    {
        // Needs the package named WindowInfo.Name to be loaded already, which
        // UIManager.CreateWindow does first.
        contentPane = UIPackage.CreateObject(WindowInfo.Name, WindowInfo.MainComponetName).asCom;
        contentPane.SetSize(GRoot.inst.width, GRoot.inst.height);
        // The size relation keeps the pane matching the root when the screen size changes.
        contentPane.AddRelation(GRoot.inst, RelationType.Size);
        // Runs after the content pane exists, so subclasses can look up children in OnCreate.
        OnCreate();
    }

    /// <summary>
    /// 获取主窗口的子物体
    /// </summary>
    /// <param name="name">物体名称</param>
    /// <returns>GObject</returns>
    protected GObject GetWindowChild(string name)
    {
        // An empty name returns null without a lookup.
        if (name.Length < 1)
            return null;

        GObject child = contentPane.GetChild(name);

        return child;
    }

    /// <summary>
    /// 获取主窗口存在的字段
    /// </summary>
    /// <param name="name">控制字段名字或者Id</param>
    /// <returns>Controller</returns>
    protected Controller GetController(string name)
    {
        if (name.Length < 1)
            return null;

        Controller ctrl = contentPane.GetController(name);

        return ctrl;
    }

    public override void Dispose()
    {
        // FairyGUI teardown runs first, then OnDestroy, so subclass cleanup runs after the window
        // itself is disposed.
        base.Dispose();
        OnDestroy();
    }

    /// <summary>
    /// 设置窗口透明性
    /// </summary>
    /// <param name="opaque">true: 显示黑色背景</param>
    public void SetOpaque(bool opaque)
    {
        contentPane.opaque = opaque;
    }

    /// <summary>
    /// 获取窗口界面的ME
    /// </summary>
    /// <returns></returns>
    public GComponent GetMainView()
    {
        return contentPane;
    }

    public virtual void UpdateNet(float time)
    {
    }
    #endregion

    #region protected methods

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected virtual void OnCreate()
    {
        Debug.Log("UIWindowBase,OnCreate");
    }

    protected override void OnInit()
    {
       
    }

    protected override void OnShown()
    {

    }

    protected override void OnHide()
    {
    }

    protected override void DoShowAnimation()
    {
        // No animation: the shown callback fires at once.
        OnShown();
    }

    protected override void DoHideAnimation()
    {
        // No animation: the window hides at once.
        HideImmediately();
    }

    protected virtual void OnDestroy()
    {
    }
    public void PlayUIClickMusic()
    {
        // Each sound helper sends a PlayMusic message whose type is the UIMusic enum name and
        // whose name is that sound's enum name; they differ only in the sound chosen.
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicType = MusicCommonDefine.MusicType.UIMusic.ToString();
        msg.musicName = MusicCommonDefine.UIMusic.ui_click.ToString();
        msg.isExit = false;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicMessageType.PlayMusic, msg);
    }
    public void PlayUIOPenMusic()
    {
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicType = MusicCommonDefine.MusicType.UIMusic.ToString();
        msg.musicName = MusicCommonDefine.UIMusic.ui_open.ToString();
        msg.isExit = false;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicMessageType.PlayMusic, msg);
    }
    public void PlayUICloseMusic()
    {
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicType = MusicCommonDefine.MusicType.UIMusic.ToString();
        msg.musicName = MusicCommonDefine.UIMusic.ui_close.ToString();
        msg.isExit = false;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicMessageType.PlayMusic, msg);
    }
    public void PlayerUIDetermine()
    {
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicType = MusicCommonDefine.MusicType.UIMusic.ToString();
        msg.musicName = MusicCommonDefine.UIMusic.ui_determine.ToString();
        msg.isExit = false;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicMessageType.PlayMusic, msg);
    }
    #endregion

    
}
