/*
 * Records the begin page's start and end with the analytics plugin. When the window is destroyed,
 * it also tells the local data manager to save again, so closing it persists data.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
/// <summary>
/// 游戏开始窗体
/// </summary>
public class GameBeginWindow : UIWindowBase
{
    public GameBeginWindow() : base(WindowInfo.GameBeginWindowInfo)
    {
    }

    protected override void OnCreate()
    {
        
    }
    protected override void OnInit()
    {
        TalkingDataPlugin.TrackPageBegin("BeginWindow");
    }
    protected override void OnDestroy()
    { 
        TalkingDataPlugin.TrackPageEnd("BeginWindow");

        Singleton<LocalDataManager>.instance.FN_AgainSaveData();
    }

    protected override void OnHide()
    {
    }
}
