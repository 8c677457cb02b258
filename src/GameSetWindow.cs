/*
 * Settings window that lets the player pick the control scheme and switch music on or off, shows
 * the app version, and returns to the login window. FN_Init binds the buttons, then syncs their
 * selected state from the stored CurOperation and CurMusicSwitch. Each pair of buttons acts as a
 * two-way choice: clicking one writes the stored value and deselects its partner.
 */
using FairyGUI;
using UnityEngine;
using LitJson;

/// <summary>
/// 游戏设置界面
/// </summary>
public class GameSetWindow : UIWindowBase
{
    GButton btn_close;
    GButton btn_removeAds;
    GButton btn_spin;
    GButton btn_tap;
    GButton btn_disable;
    GButton btn_enabled;


    GTextField tfd_showVersion;


    /// <summary>
    /// 构造
    /// </summary>
    public GameSetWindow() : base(WindowInfo.GameSetWindowInfo)
    {
    }

    protected override void OnCreate()
    {

    }

    protected override void OnInit()
    {
        TalkingDataPlugin.TrackPageBegin("SetWindow");
        FN_Init();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        TalkingDataPlugin.TrackPageEnd("SetWindow");
    }

    protected override void OnHide()
    {
        base.OnHide();
     
    }

    private void FN_Init()
    {
        // base.OnInit is called from here, before any child lookup.
        base.OnInit();
        btn_close           = GetWindowChild("btn_close").asButton;
        btn_removeAds       = GetWindowChild("btn_removeAds").asButton;
        btn_spin            = GetWindowChild("btn_spin").asButton;
        btn_tap             = GetWindowChild("btn_tap").asButton;
        btn_disable         = GetWindowChild("btn_disable").asButton;
        btn_enabled         = GetWindowChild("btn_enabled").asButton;
        tfd_showVersion     = GetWindowChild("n21").asTextField;

        btn_close.onClick.Add(FN_btn_closeCallBack);
        btn_removeAds.onClick.Add(FN_btn_removeAdsCallBack);
        btn_spin.onClick.Add(FN_btn_spinCallBack);
        btn_tap.onClick.Add(FN_btn_tapCallBack);
        btn_disable.onClick.Add(FN_btn_disableCallBack);
        btn_enabled.onClick.Add(FN_btn_enabledCallBack);
        tfd_showVersion.text        = "Ver:" + Application.version;

        FN_InitBtnState();
    }

    private void FN_InitBtnState()
    {
        // CurOperation 0 selects the spin scheme and any other value selects tap; GameMainWindow
        // uses the same number as its controller page.
        bool isSpin = LocalDataManager.instance.LocalDataGet.CurOperation == 0 ? true : false;                  //获取当前操作方式
        bool isMusic = LocalDataManager.instance.LocalDataGet.CurMusicSwitch;                                  //获取当前的音乐是否开启
        btn_spin.selected           = isSpin;                                                                   //根据获取的结果 刷新按钮的显示
        btn_tap.selected            = !isSpin;
        btn_enabled.selected        = isMusic;
        btn_disable.selected        = !isMusic;
    }

    /// <summary>
    /// 返回游戏按钮回调
    /// </summary>
    void FN_btn_closeCallBack()
    {
        // The login window is shown before this one is destroyed.
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameSetWindow);
        PlayUICloseMusic();
    }

    /// <summary>
    /// 去除广告回调
    /// </summary>
    void FN_btn_removeAdsCallBack()
    {
        // Only logs and plays the click sound.
        Debug.Log("去除广告 ");
        PlayUIClickMusic();
    }

    /// <summary>
    /// 中间操作方式回调
    /// </summary>
    void FN_btn_spinCallBack()
    {

        LocalDataManager.instance.LocalDataGet.CurOperation              = 0;
        btn_tap.selected                        = false;
        PlayUIClickMusic();
    }

    /// <summary>
    /// 左右操作方式回调
    /// </summary>
    void FN_btn_tapCallBack()
    {
        LocalDataManager.instance.LocalDataGet.CurOperation              = 1;
        btn_spin.selected                       = false;
        PlayUIClickMusic();
    }

    /// <summary>
    /// 关闭音乐回调
    /// </summary>
    void FN_btn_disableCallBack()
    {
        // Music is stopped before the flag is cleared; enabling reverses this through
        // FN_InitSoundVolume.
        GameMusicMonoSingleTon<GameMusicManager>.Instance.FN_CloseMusic();
        LocalDataManager.instance.LocalDataGet.CurMusicSwitch           = false;
        btn_enabled.selected                    = false;
        PlayUIClickMusic();
    }

    /// <summary>
    /// 开启音乐回调
    /// </summary>
    void FN_btn_enabledCallBack()
    {
        GameMusicMonoSingleTon<GameMusicManager>.Instance.FN_InitSoundVolume();
        LocalDataManager.instance.LocalDataGet.CurMusicSwitch           = true;
        btn_disable.selected = false;
        PlayUIClickMusic();
    }
}
