/*
 * Keeps one UIWindowBase per window type in a dictionary and drives its life. CreateWindow loads
 * the type's FairyGUI package through UIPackageManager and builds the window, ShowWindow and
 * HideWindow toggle it, and DestroyWindow disposes it and unloads the package. Init must run
 * first, since it creates the package manager and loads window metadata.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// UI管理类
/// </summary>
public class UIManager
{
    #region fields

    /// <summary>
    /// Created in Init; CreateWindow and DestroyWindow use it.
    /// </summary>
    private UIPackageManager _uiPackageMgr = null;
    //UI窗口列表
    private Dictionary<WindowInfo.WindowType, UIWindowBase> _dicWindows = new Dictionary<WindowInfo.WindowType, UIWindowBase>();
    
    #endregion

    #region constructor

    private UIManager()
    {
        
    }

    #endregion


    #region static methods

    /// <summary>
    /// Lazily created on the first read of instance.
    /// </summary>
    private static UIManager _instance = null;
    /// <summary>
    /// 获取UIManager单例
    /// </summary>
    public static UIManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new UIManager();
            
            return _instance;
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// init
    /// </summary>
    public void Init()
    {
        // Window metadata loads first because the package manager looks up window info by type.
        WindowInfo.Init();

        _uiPackageMgr = new UIPackageManager();
        _uiPackageMgr.Init();

        //init fariGUI
        GRoot.inst.SetContentScaleFactor(CommonDefine.UI_SCREEN_WIDTH, CommonDefine.UI_SCREEN_HEIGHT);
        // Default FairyGUI font, by name, for text created afterwards.
        UIConfig.defaultFont = "avaHudNumber";
    }

    /// <summary>
    /// 创建窗口
    /// </summary>
    public bool CreateWindow(WindowInfo.WindowType type)
    {
        // Creating an existing type is a no-op reported as success, so repeated calls keep the
        // first instance.
        if (_dicWindows.ContainsKey(type))
        {
            Debug.LogWarning("create existed window, type = " + type);
            return true;
        }

        WindowInfo winInfo = WindowInfo.GetWindowInfo(type);
        if (winInfo == null)
        {
            Debug.LogWarning("UIManager,CreateWindow, winInfo == null, type = " + type);
            return false;
        }

        // The package loads before the instance exists because initMainWindow builds the content
        // pane from it.
        _uiPackageMgr.AddPackage(winInfo.Type);

        // Instantiated from ClassType with no constructor arguments, so each window class needs a
        // public parameterless constructor that passes its own WindowInfo to the base.
        UIWindowBase winBase = (UIWindowBase)System.Activator.CreateInstance(winInfo.ClassType);
        if (winBase == null)
        {
            Debug.LogError("UIManager,CreateWindow, winInfo == null, type = " + type);
            return false;
        }

        // Builds the content pane only; the window stays hidden until ShowWindow.
        winBase.initMainWindow();

        _dicWindows.Add(type, winBase);

        _registerNetFrameUpdateListener(winBase, true);

        return true;
    }



    /// <summary>
    /// 销毁窗口
    /// </summary>
    /// <param name="type">窗口类型</param>
    public void DestroyWindow(WindowInfo.WindowType type)
    {
        if (!_dicWindows.ContainsKey(type))
        {
            Debug.LogWarning("UIManager,DestroyWindow,the window not exist. type = " + type);
            return;
        }

        UIWindowBase winBase = _dicWindows[type];
        if (winBase != null)
        {
            _registerNetFrameUpdateListener(winBase, false);

            // Dispose runs the window's OnDestroy; the dictionary entry is removed next, so a
            // later CreateWindow for this type builds a fresh window, and the package is unloaded
            // last.
            winBase.Dispose();
            _dicWindows.Remove(type);

            _uiPackageMgr.RemovePackage(type);
        }
    }

    private void _registerNetFrameUpdateListener(UIWindowBase winBase, bool toadd)
    {
    }
    /// <summary>
    /// 显示窗口
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <returns></returns>
    public UIWindowBase ShowWindow(WindowInfo.WindowType type)
    {
        if (!_dicWindows.ContainsKey(type))
        {
            Debug.LogWarning("UIManager,ShowWindow,the window not exist. type = " + type);
            return null;
        }

        UIWindowBase winBase = _dicWindows[type];
        // FairyGUI runs a window's OnInit on its first show, so GameShopWindow wires its widgets
        // here rather than in CreateWindow.
        if (winBase != null)
            winBase.Show();

        return winBase;
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    /// <param name="type">窗口类型</param>
    public void HideWindow(WindowInfo.WindowType type)
    {
        if (!_dicWindows.ContainsKey(type))
        {
            Debug.LogWarning("UIManager,HideWindow,the window not exist. type = " + type);
            return;
        }

        UIWindowBase winBase = _dicWindows[type];
        if (winBase != null)
        {
            winBase.Hide();
        }
    }

    /// <summary>
    /// 隐藏所有窗口
    /// </summary>
    public void HideAllWindow()
    {
        // Only windows currently showing are hidden; all entries stay in the dictionary.
        foreach (UIWindowBase win in _dicWindows.Values)
        {
            if (win.isShowing)
                win.Hide();
        }
    }

    /// <summary>
    /// 获取指定窗口
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <returns>窗口对象</returns>
    public UIWindowBase GetWindow(WindowInfo.WindowType type)
    {
        // Null for types never created or already destroyed.
        if (_dicWindows.ContainsKey(type))
            return _dicWindows[type];
        else
            return null;
    }

    /// <summary>
    /// 是否存在指定窗口
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <returns>true: 存在</returns>
    public bool HadWindow(WindowInfo.WindowType type)
    {
        if (_dicWindows.ContainsKey(type))
            return true;
        else
            return false;
    }

    /// <summary>
    /// 指定窗口是否显示
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <returns>true: 显示</returns>
    public bool WindowIsShow(WindowInfo.WindowType type)
    {
        if (_dicWindows.ContainsKey(type))
            return _dicWindows[type].isShowing;

        return false;
    }

    #endregion
}
