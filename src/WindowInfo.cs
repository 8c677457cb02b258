/*
 * Holds one fixed descriptor for each window, built once as a static field: its WindowType, its
 * package name, the main component "Main" and the window class. Init copies the six descriptors
 * into a lookup table, and GetWindowInfo reads from that table. Init must therefore run before any
 * lookup; until it does, every lookup gives null. Path is not stored but built from Name each time
 * it is read.
 */
using System.Collections.Generic;

/// <summary>
/// 窗口信息: each window's type, its UI package (Name, loaded from Path), the package's main
/// component and the window class that UIManager creates.
/// </summary>
public class WindowInfo
{
    public enum WindowType
    {
        Type_NONE = 0,
        Type_GameBeginWindow,
        Type_GameLoginWindow,
        Type_GameMainWindow,
        Type_GameOverWindow,
        Type_GameSetWindow,
        Type_GameShopWindow,
        Type_ENUM_MAX,
    }

    public static readonly WindowInfo GameBeginWindowInfo = new WindowInfo(WindowType.Type_GameBeginWindow, "GameBeginPanel", typeof(GameBeginWindow));
    public static readonly WindowInfo GameLoginWindowInfo = new WindowInfo(WindowType.Type_GameLoginWindow, "GameLoginPanel", typeof(GameLoginWindow));
    public static readonly WindowInfo GameMainWindowInfo = new WindowInfo(WindowType.Type_GameMainWindow, "GameMainPanel", typeof(GameMainWindow));
    public static readonly WindowInfo GameOverWindowInfo = new WindowInfo(WindowType.Type_GameOverWindow, "GameOverPanel", typeof(GameOverWindow));
    public static readonly WindowInfo GameSetWindowInfo = new WindowInfo(WindowType.Type_GameSetWindow, "GameSetPanel", typeof(GameSetWindow));
    public static readonly WindowInfo GameShopWindowInfo = new WindowInfo(WindowType.Type_GameShopWindow, "GameShopPanel", typeof(GameShopWindow));

    private static Dictionary<WindowType, WindowInfo> _dicInfo = new Dictionary<WindowType, WindowInfo>();

    public WindowType Type { get; private set; }
    public string Name { get; private set; }
    public string MainComponetName { get; private set; }
    public System.Type ClassType { get; private set; }

    public string Path
    {
        // For example, GameShopPanel gives "UI/GameShopPanel".
        get { return "UI/" + Name; }
    }

    private WindowInfo(WindowType type, string name, System.Type classType)
    {
        Type = type;
        Name = name;
        MainComponetName = "Main";
        ClassType = classType;
    }

    public static void Init()
    {
        // Clearing first means a second call to Init leaves the same six entries, not duplicates
        // or stale ones. Type_NONE and Type_ENUM_MAX never get an entry, so looking them up gives
        // null.
        _dicInfo.Clear();
        foreach (WindowInfo info in new WindowInfo[] { GameBeginWindowInfo, GameLoginWindowInfo, GameMainWindowInfo, GameOverWindowInfo, GameSetWindowInfo, GameShopWindowInfo })
        {
            _dicInfo[info.Type] = info;
        }
    }

    /// <summary>
    /// Null for a type that has no window.
    /// </summary>
    public static WindowInfo GetWindowInfo(WindowType type)
    {
        WindowInfo info;
        if (_dicInfo.TryGetValue(type, out info))
            return info;
        return null;
    }
}
