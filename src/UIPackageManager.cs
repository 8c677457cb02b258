/*
 * Records which window types have their FairyGUI package loaded, so each is added once and removed
 * once; packages come from a resource path or from AssetBundles. Init loads the shared CommonRes
 * package, which is not recorded and so is never removed through RemovePackage.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class UIPackageManager
{
    #region variables

    /// <summary>
    /// Window types whose packages are loaded; keyed by type, not by package name.
    /// </summary>
    private List<WindowInfo.WindowType> _listPackage = new List<WindowInfo.WindowType>();

    #endregion

    #region constructor

    public UIPackageManager()
    {
    }

    #endregion


    #region public methods

    public void Init()
    {
        //add the first ui package
        AddPrePackage();
    }

    private void AddPrePackage()
    {
        UIPackage.AddPackage("UI/CommonRes");
    }

    public void AddPackage(WindowInfo.WindowType type)
    {
        if (_listPackage.Contains(type))
        {
            Debug.Log("UIPackageManager,AddPackage,had loaded. type = " + type);
            return;
        }

        WindowInfo winInfo = WindowInfo.GetWindowInfo(type);
        if (winInfo == null)
        {
            Debug.Log("UIPackageManager,AddPackage,win info error. type = " + type);
            return;
        }

        string path = winInfo.Path;
        // Loads from the path stored in the window info.
        UIPackage.AddPackage(path);

        _listPackage.Add(type);
    }

    public void AddPackage(WindowInfo.WindowType type, AssetBundle desc, AssetBundle res)
    {
        if (_listPackage.Contains(type))
        {
            Debug.Log("UIPackageManager,AddPackage,had loaded. type = " + type);
            return;
        }

        // Only types strictly between Type_NONE and Type_ENUM_MAX are accepted.
        if ((type <= WindowInfo.WindowType.Type_NONE) || (type >= WindowInfo.WindowType.Type_ENUM_MAX))
        {
            Debug.LogWarning("UIPackageManager,AddPackage,type error. type = " + type);
            return;
        }

        if (desc == null)
        {
            Debug.LogWarning("UIPackageManager,AddPackage,desc AssetBundle error. type = " + type);
            return;
        }
        if (res == null)
        {
            Debug.LogWarning("UIPackageManager,AddPackage,res AssetBundle error. type = " + type);
            return;
        }

        // Description and resources come from two separate bundles.
        UIPackage.AddPackage(desc, res);

        _listPackage.Add(type);
    }

    public void AddPackage(WindowInfo.WindowType type, AssetBundle bundle)
    {
        if (_listPackage.Contains(type))
        {
            Debug.Log("UIPackageManager,AddPackage,had loaded. type = " + type);
            return;
        }

        if ((type <= WindowInfo.WindowType.Type_NONE) || (type >= WindowInfo.WindowType.Type_ENUM_MAX))
        {
            Debug.LogWarning("UIPackageManager,AddPackage,type error. type = " + type);
            return;
        }

        if (bundle == null)
        {
            Debug.LogWarning("UIPackageManager,AddPackage,bundle AssetBundle error. type = " + type);
            return;
        }

        // One bundle holds both description and resources.
        UIPackage.AddPackage(bundle);

        _listPackage.Add(type);
    }

    public void RemovePackage(WindowInfo.WindowType type)
    {
        if (!_listPackage.Contains(type))
        {
            Debug.Log("UIPackageManager,RemovePackage, but pacakge had removed. type = " + type);
            return;
        }

        WindowInfo winInfo = WindowInfo.GetWindowInfo(type);
        if (winInfo == null)
        {
            Debug.Log("UIPackageManager,RemovePackage,win info error. type = " + type);
            return;
        }

        string name = winInfo.Name;
        // Unloads by package name; the type leaves the list even when FairyGUI no longer has that
        // package, so a later AddPackage loads it again.
        if (UIPackage.GetByName(name) != null)
        {
            UIPackage.RemovePackage(name);
        }

        _listPackage.Remove(type);
    }
    #endregion
}
