/*
 * Shows the end-of-run result and offers the follow-ups: a timed revive offer, a watch-for-coins
 * button, share, replay and return. OnInit runs FN_Init, which binds the children and picks the
 * starting controller page from the run's mileage and the CanResurgence flag, then registers the
 * AdsEnd, UpdateGold and ShareEnd listeners. OnShown adds the run's coins to the saved total and
 * rolls whether the ad button appears. While the revive countdown runs, OnUpdate drains the timer
 * image and cancels the offer when it reaches zero. Replay and return both reset the per-run data
 * first.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 游戏结算界面
/// </summary>
public class GameOverWindow : UIWindowBase
{
    GButton   btn_return;
    GButton   btn_Ads;
    GButton   btn_reopen;
    GButton   btn_share;
    GComponent com_continue;
    GButton btn_cancel;


    GTextField tfd_mileage;
    GTextField tfd_best;
    GTextField tfd_describe;
    GComponent com_showGold;

    Controller controller;

    GImage newBset;

    GImage timer;

    /// <summary>
    /// Seconds left in the revive countdown; OnUpdate also divides by 5, so both places assume the
    /// same start value.
    /// </summary>
    float _time1 = 5;

    Transition share;
    /// <summary>
    /// True only while the revive countdown runs.
    /// </summary>
    bool isPlay;

    /// <summary>
    /// Reused for every PlayVideo dispatch; value carries the ad type 1, 2 or 3.
    /// </summary>
    private GameLogicIntEventMessage msg = new GameLogicIntEventMessage();

    public GameOverWindow() : base(WindowInfo.GameOverWindowInfo)
    {
    }

    protected override void OnCreate()
    {

    }

    protected override void OnInit()
    {
        TalkingDataPlugin.TrackPageBegin("OverWindow");
        FN_Init();
        FN_Register();
    }

    protected override void OnShown()
    {

        FN_ShowSettlementReward();
        FN_ShowAdsBtn();
        // Sent with no payload, after the reward has been applied and saved.
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC , (int)LogicMsgDefine.ChangeControlState , null);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        TalkingDataPlugin.TrackPageEnd("OverWindow");
        FN_Cancle();
    }

    #region PublicFun
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if(isPlay)
        {
            _time1 -= Time.deltaTime;
            // The fill equals _time1 / 5: with 2.5 seconds left the image is half full, and at 0
            // it is empty.
            timer.fillAmount  = 1 - (5 - _time1) / 5;
            if(_time1 <= 0)
            {
                // Timing out behaves like pressing cancel.
                FN_btn_cancleCallBack();
                isPlay          = false;
            }
        }
    }
    #endregion

    private void FN_Init()
    {
        // Restores normal time in case the run ended while paused; Time.deltaTime scales with
        // timeScale, so at 0 the countdown in OnUpdate would never advance.
        Time.timeScale = 1;
        // base.OnInit runs here rather than in OnInit, before any child lookup.
        base.OnInit();
        btn_return          = GetWindowChild("btn_return").asButton;
        // The child is named btn_repoen in the layout.
        btn_reopen          = GetWindowChild("btn_repoen").asButton;
        btn_share           = GetWindowChild("btn_share").asButton;
        btn_Ads             = GetWindowChild("btn_Ads").asButton;
        btn_cancel          = GetWindowChild("btn_cancel").asButton;
        com_continue        = GetWindowChild("com_continue").asCom;

        timer               = com_continue.GetChild("imt_timer").asImage;

        tfd_mileage         = GetWindowChild("tfd_mileage").asTextField;
        tfd_best            = GetWindowChild("tfd_best").asTextField;
        tfd_describe        = GetWindowChild("tfd_describe").asTextField;
        com_showGold        = GetWindowChild("com_showGold").asCom;

        controller          = GetMainView().GetController("ContrilShare");
        // newBset stays hidden until FN_ShowSettlementReward sees a new best.
        newBset             = GetWindowChild("n34").asImage;
        share               = GetMainView().GetTransition("Share");

        btn_return.onClick.Add(FN_btn_returnCallBack);
        btn_reopen.onClick.Add(FN_btn_reopenCallBack);
        btn_share.onClick.Add(FN_btn_shareCallBack);
        btn_cancel.onClick.Add(FN_btn_cancleCallBack);

        // Tapping the continue panel requests ad type 3 and the ad button requests type 2; type 1
        // is sent automatically below.
        com_continue.onClick.Add(() =>
        { FN_btn_ADSCallBack(3); });
        btn_Ads.onClick.Add(() =>
        { FN_btn_ADSCallBack(2); });
        newBset.visible = false;
        // At or above the mileage threshold in configs[10], page 1 and its countdown start unless
        // CanResurgence is set; in that case the flag is consumed and the page is left unchanged.
        // Below the threshold, page 0 is selected and a type-1 video request goes out at once.
        if (LocalDataManager.instance.LocalDataGet.CurMileage >= ConfigMgr.GetInstance().Racing_global.configs[10].value)
        {
            if (LocalDataManager.instance.LocalDataGet.CanResurgence == false)
            {
                FN_ChangeControlState(1);
                isPlay = true;
            }
            else
            {
                LocalDataManager.instance.LocalDataGet.CanResurgence = false;
            }
        }
        else
        {
            FN_ChangeControlState(0);
            FN_btn_ADSCallBack(1);
        }
    }

    private void FN_Register()
    {
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.AdsEnd , FN_VideoEndHandler);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateGold , FN_UpdateGold);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.ShareEnd , FN_ShareEnd);
    }

    private void FN_Cancle()
    {
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.AdsEnd , FN_VideoEndHandler);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.UpdateGold , FN_UpdateGold);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.ShareEnd , FN_ShareEnd);
    }

    public void FN_UpdateGold(GameEventMessage msg)
    {
        if(LocalDataManager.instance.LocalDataGet == null)
        {
            return;
        }
        GetWindowChild("com_showGold").asCom.GetChild("n21").asTextField.text = LocalDataManager.instance.LocalDataGet.CurCoins.ToString();
    }


    /// <summary>
    /// 视频播放完成
    /// </summary>
    /// <param name="msg"></param>
    private void FN_VideoEndHandler(GameEventMessage msg)
    {
        GameLogicIntEventMessage _msg = msg as GameLogicIntEventMessage;
        // On success the bonus goes into both CurCoins and Coins, because FN_ShowSettlementReward
        // already folded this run's coins into Coins when the window was shown.
        switch (_msg.value)
        {
            case 1://视频未加载完或播放失败
                break;
            case 2://播放成功
                Debug.LogError("add gold");
                btn_Ads.visible                             = false;
                LocalDataManager.instance.LocalDataGet.CurCoins                 = LocalDataManager.instance.LocalDataGet.CurCoins + 50;
                LocalDataManager.instance.LocalDataGet.Coins                    = LocalDataManager.instance.LocalDataGet.Coins + 50;
                LocalDataManager.instance.FN_AgainSaveData();
                break;
            case 3://复活
                Debug.Log("fu huo");
                GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.Resurgence , null);
                break;
        }
    }

    /// <summary>
    /// 播放分享完成
    /// </summary>
    /// <param name="msg"></param>
    private void FN_ShareEnd(GameEventMessage msg)
    {
        FN_ChangeControlState(0);
    }

    void FN_btn_returnCallBack()
    {
        FN_ClearCurData();
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameOverWindow);
        PlayUICloseMusic();
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    void FN_ClearCurData()
    {
        // The best mileage is raised only when beaten, and this happens before the run counters
        // reset to CurMileage 0, eventindex 1 and CurCoins 0.
        if (LocalDataManager.instance.LocalDataGet.CurMileage > LocalDataManager.instance.LocalDataGet.MaxMileage)
        {
            LocalDataManager.instance.LocalDataGet.MaxMileage = LocalDataManager.instance.LocalDataGet.CurMileage;
        }
        LocalDataManager.instance.LocalDataGet.CurMileage      = 0;
        LocalDataManager.instance.LocalDataGet.eventindex      = 1;
        LocalDataManager.instance.LocalDataGet.CurCoins        = 0;
      
    }

    void FN_btn_reopenCallBack()
    {
        FN_ClearCurData();
        // Reloading is left to the ReLoadGame listener; this window is not destroyed here.
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.ReLoadGame , null);
        PlayUIClickMusic();
    }

    void FN_btn_shareCallBack()
    {
        share.Play();
        // Share type 1; FN_ShareEnd returns the controller to page 0 when ShareEnd arrives.
        GameUIShareMessage _Msg     = new GameUIShareMessage();
        _Msg.ShareType              = 1;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.Shared , _Msg);
        PlayUIClickMusic();
    }

    private void FN_ChangeControlState(int state)
    {
        controller.selectedIndex = state;
    }

    private void FN_btn_cancleCallBack()
    {
        // Closes the revive offer, stops the countdown and returns to page 0.
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC , (int)LogicMsgDefine.CloseResurgenceUI , null);
        isPlay          = false;
        FN_ChangeControlState(0);
    }

    private void FN_btn_ADSCallBack(int type)
    {
        msg.value = type;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC , (int)LogicMsgDefine.PlayVideo , msg);
    }

    /// <summary>
    /// 显示本轮结算奖励
    /// </summary>
    private void FN_ShowSettlementReward()
    {
        // This comparison runs before FN_ClearCurData raises MaxMileage, so the badge shows
        // whenever this run beats the stored best.
        if(LocalDataManager.instance.LocalDataGet.CurMileage > LocalDataManager.instance.LocalDataGet.MaxMileage)
        {
            newBset.visible             = true;
        }
        tfd_mileage.text                                    = LocalDataManager.instance.LocalDataGet.CurMileage.ToString();
        tfd_best.text                                       = "Best:" + LocalDataManager.instance.FN_GetData().MaxMileage.ToString();
        com_showGold.GetChild("n21").asTextField.text       = LocalDataManager.instance.LocalDataGet.CurCoins.ToString();
        //金币加上这次游戏的总金币
        LocalDataManager.instance.LocalDataGet.Coins                    += LocalDataManager.instance.LocalDataGet.CurCoins;
        LocalDataManager.instance.FN_AgainSaveData();
    }

    /// <summary>
    /// 显示Ads按钮
    /// </summary>
    private void FN_ShowAdsBtn()
    {
        // Random.Range with ints excludes the upper bound, so air is 0 to 99, and the button shows
        // when air does not exceed configs[16]: a value of 29 gives 30 chances in 100. Otherwise a
        // miss counter on LocalDataManager increments, and the third miss forces the button
        // visible and resets the counter; hits leave the counter unchanged.
        int air                 = Random.Range(0 , 100);
        if(air >= 0 && air <=ConfigMgr.GetInstance().Racing_global.configs[16].value)
        {
            btn_Ads.visible     = true;
        }
        else
        {
            btn_Ads.visible     = false;
            LocalDataManager.instance.ContinoeAdsBtnTime++;
            if(LocalDataManager.instance.ContinoeAdsBtnTime >= 3)
            {
                btn_Ads.visible         = true;
                LocalDataManager.instance.ContinoeAdsBtnTime = 0;
            }
        }
    }
}
