/*
 * Runs a car shop screen: a looping virtual list shows every car from the vehicle config, and the
 * first item in view becomes the current pick. Buttons buy that car with coins, earn coins by
 * watching a video, reorder the list, or start a race with it. OnInit wires widgets and event
 * listeners and then loads data, so FN_Init must run before FN_InitData, which uses list_Car.
 * totallist maps list positions to car ids and AlreadyOwned holds owned ids; both are restored
 * from and written back to LocalDataManager save data. OnDestroy removes the two event listeners
 * that OnInit added.
 */
using FairyGUI;
using UnityEngine;

public class GameShopWindow : UIWindowBase
{
    private GButton btn_close;
    private GButton btn_start;
    private GButton btn_buy;
    private GButton btn_ads;
    private GButton btn_s;
    private GButton btn_cancle;
    private GButton btn_ok;
    /// <summary>
    /// Popup group shown by FN_BayCar and hidden by the ok, cancel and sort buttons; its look is
    /// switched by the separate tips controller.
    /// </summary>
    private GGroup Tips;
    
    private GComponent showGold;

    private GList list_Car;

    private GTextField tfd_ShowGold;
    private GTextField tfd_idle;
    private GTextField tfd_using;
    private GTextField tfd_gold;
    private GTextField showDescribe;
    /// <summary>
    /// Main-view controller "swith", set from ControlState values by FN_ChangeControlState.
    /// </summary>
    private Controller controller;
    /// <summary>
    /// Main-view controller "tips"; FN_BayCar sets it to 0 or 1 together with the popup text.
    /// </summary>
    private Controller tips;

    /// <summary>
    /// Replaced in FN_InitData by the config table itself, keyed by car id.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Racing_vehicleConfig> m_configs = new System.Collections.Generic.Dictionary<int, Racing_vehicleConfig>();

    /// <summary>
    /// Car id for each list position, in display order; the virtual list reads it through
    /// FN_GetCarDataByItemID.
    /// </summary>
    private System.Collections.Generic.List<int> totallist = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> AlreadyOwned = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Scratch list filled by FN_SortCarList with unowned ids; cleared before each sort so ids are
    /// not appended twice.
    /// </summary>
    private System.Collections.Generic.List<int> DontHaveList = new System.Collections.Generic.List<int>();

   
    /// <summary>
    /// Id of the car under selection; DoSpecialEffect rewrites it on every scroll, so the saved id
    /// read in FN_InitData is replaced as soon as FN_InitData calls DoSpecialEffect.
    /// </summary>
    private int CurCarID;
    /// <summary>
    /// Videos watched through the ads button; once it reaches 2 that button is hidden for the rest
    /// of this window's life.
    /// </summary>
    private int CurAdsTime;
    /// <summary>
    /// Videos watched from the purchase popup; FN_BayCar offers the video route (tips state 0) only
    /// while this is below 2.
    /// </summary>
    private int CurBuyTime;
    /// <summary>
    /// Which button started the pending video: 1 for the popup ok button, 2 for the ads button;
    /// read by FN_VideoEndHandler.
    /// </summary>
    private int VideoWay; 
    public GameShopWindow() : base(WindowInfo.GameShopWindowInfo)
    {

    }

    protected override void OnCreate()
    {
       
    }

    protected override void OnInit()
    {
        TalkingDataPlugin.TrackPageBegin("ShopWindow");
        FN_Register();
        FN_Init();
        FN_InitData();
    }

    /// <summary>
    /// Reached through UIWindowBase.Dispose when UIManager.DestroyWindow removes this window;
    /// unregistering here keeps the listener manager from calling handlers on a disposed window.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        FN_Cancle();
        TalkingDataPlugin.TrackPageEnd("ShopWindow");
    }
    protected override void OnHide()
    {

    }
    void FN_ShowGold()
    {
        showGold.GetChild("n21").text = LocalDataManager.instance.LocalDataGet.Coins.ToString();
    }
    void FN_Init()
    {
        btn_close = GetWindowChild("btn_cancel").asButton;
        btn_start = GetWindowChild("btn_start").asButton;
        btn_buy = GetWindowChild("btn_buy").asButton;
        btn_ads = GetWindowChild("btn_ads").asButton;
        btn_ok = GetWindowChild("btn_ok").asButton;
        btn_cancle = GetWindowChild("btn_cancle").asButton;
        btn_s = GetWindowChild("btn_s").asButton;
        Tips = GetWindowChild("tips").asGroup;
        list_Car = GetWindowChild("Carlist").asList;
        controller = GetMainView().GetController("swith");
        tips = GetMainView().GetController("tips");
        showGold = GetWindowChild("com_showGold").asCom;
        tfd_ShowGold = GetWindowChild("tfd_ShowGold").asTextField;
        tfd_idle = GetWindowChild("tfd_idle").asTextField;
        tfd_using = GetWindowChild("tfd_using").asTextField;
        tfd_gold = GetWindowChild("n31").asTextField;
        showDescribe = GetWindowChild("showDescribe").asTextField;
        btn_ads.onClick.Add(FN_btn_adsCallBack);
        btn_close.onClick.Add(FN_btn_closeCallBack);
        btn_buy.onClick.Add(FN_btn_buyCallBack);
        btn_start.onClick.Add(FN_btn_startCallBack);
        btn_ok.onClick.Add(FN_btn_okHandler);
        btn_cancle.onClick.Add(FN_btn_cancleHandler);
        btn_s.onClick.Add(FN_btn_sHandler);

        // Looping virtual list: only visible items exist as children and item indexes wrap, which
        // is why DoSpecialEffect takes the first visible index modulo numItems.
        list_Car.SetVirtualAndLoop();
        list_Car.itemProvider = GetListItemResource;
        list_Car.itemRenderer = RenderListItem;
        list_Car.scrollPane.snapToItem = true;
        list_Car.scrollPane.decelerationRate = 0.4f;
        // Every scroll rescales the visible items and recomputes the current car, its price, name
        // and state.
        list_Car.scrollPane.onScroll.Add(DoSpecialEffect);
        Tips.visible = false;
        FN_ShowGold();
    }
    void FN_InitData()
    {
        m_configs = ConfigMgr.GetInstance().Racing_vehicle.configs;
        CurCarID = LocalDataManager.instance.LocalDataGet.CurCarId;
        FN_InitCarList();
        // Setting numItems after FN_InitCarList makes the list render from the final totallist.
        list_Car.numItems = totallist.Count;
        // Runs once before any scroll so the first car's price, name and state show when the
        // window opens.
        DoSpecialEffect();
    }

    void FN_Register()
    {
      
        // VideoEnd pays the video reward; UpDateGold refreshes the coin label.
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicMessageType.VideoEnd, FN_VideoEndHandler);
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicMessageType.UpDateGold, FN_UpdateGold);

    }
    void FN_Cancle()
    {
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicMessageType.VideoEnd, FN_VideoEndHandler);
        GameListenerManager.instance.RemoveEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicMessageType.UpDateGold, FN_UpdateGold);

    }
    public void FN_UpdateGold(GameEventMessage msg)
    {
        if (LocalDataManager.instance.LocalDataGet == null)
        {
            return;
        }
        showGold.GetChild("n21").asTextField.text = LocalDataManager.instance.LocalDataGet.Coins.ToString();
    }
    private void FN_VideoEndHandler(GameEventMessage msg)
    {
        // A video end with VideoWay 0, when no video was started here, still pays coins but counts
        // toward neither limit.
        if (VideoWay == 1)
        {
            CurBuyTime++;
        }
        else if (VideoWay == 2)
        {
            CurAdsTime++;
        }
        // Each finished video adds 50 coins and saves at once; the coin label is not updated in
        // this method.
        LocalDataManager.instance.LocalDataGet.Coins += 50;
        LocalDataManager.instance.FN_AgainSaveData();
        if (CurAdsTime >= 2)
        {
            btn_ads.visible = false;
        }
    }
    bool FN_JudgeHave(int id)
    {

        return AlreadyOwned.Contains(id);
    }
    private string GetListItemResource(int index)
    { 
        // Every item uses the same template; only the loader URL differs per car.
        return "ui://GameShopPanel/com_carParent";
    }
    private void RenderListItem(int index, GObject obj)
    {
        GComponent item = (GComponent)obj;
        // The position index maps through totallist to a config, whose steering_2d names the image
        // inside the GameShopPanel package.
        item.GetChild("loa_car").asLoader.url = "ui://GameShopPanel/" + FN_GetCarDataByItemID(index).steering_2d;
    }
    private void DoSpecialEffect()
    {
        // Viewport center in list coordinates; each item's distance from it sets that item's
        // scale.
        float midX = list_Car.scrollPane.posX + list_Car.viewWidth / 2;
        int cnt = list_Car.numChildren;
        for (int i = 0; i < cnt; i++)
        {
            GObject obj = list_Car.GetChildAt(i);
            float dist = Mathf.Abs(midX - obj.x - obj.width / 2);
            // Items more than one width away shrink to 0.6; closer ones scale linearly from 1.0 at
            // the center to 0.9 at one width, e.g. width 200 and distance 100 gives 1 - 0.5 * 0.1
            // = 0.95.
            if (dist > obj.width)
            { 
                obj.SetScale(0.6f, 0.6f);
            }
            else
            {
                float ss = 1 - dist / obj.width * 0.1f;
                obj.SetScale(ss, ss);
            }
        }
        // In a looping list the first visible child index can exceed numItems; with 6 items, index
        // 8 maps to 2. Needs at least one item.
        int firstIndex = list_Car.GetFirstChildInView() % list_Car.numItems;
        CurCarID = FN_GetCarDataByItemID(firstIndex).id;
        tfd_ShowGold.text = FN_GetDataByCarID(CurCarID).price.ToString();
        tfd_gold.text = FN_GetDataByCarID(CurCarID).name;
        // Controller state follows three cases in order: the saved current car, an owned car, or a
        // car not yet owned.
        if (CurCarID == LocalDataManager.instance.LocalDataGet.CurCarId)
        {
            FN_ChangeControlState((int)ControlState.CurCar);
        }
        else if (FN_JudgeHave(CurCarID))
        {
            FN_ChangeControlState((int)ControlState.IdeCar);
        }
        else
        {
            FN_ChangeControlState((int)ControlState.GreyCar);

        }

    }
    void FN_ChangeControlState(int state)
    {
        controller.selectedIndex = state;
    }
    void FN_ShowCurCar()
    {
 
        list_Car.ScrollToView(FN_GetItemIdByCurCarID());
    }
    private void FN_btn_closeCallBack()
    {
        // Opens the login window, then destroys this one.
        FN_ChangeWindow(WindowInfo.WindowType.Type_GameLoginWindow, WindowInfo.WindowType.Type_GameShopWindow);
        PlayUICloseMusic();
	}
    /// <summary>
    /// Creates and shows typeIn before destroying typeOut; destroying this window disposes it and
    /// runs OnDestroy, which unregisters its listeners.
    /// </summary>
    void FN_ChangeWindow(WindowInfo.WindowType typeIn, WindowInfo.WindowType typeOut)
    {
        UIManager.instance.CreateWindow(typeIn);
        UIManager.instance.ShowWindow(typeIn);
        UIManager.instance.DestroyWindow(typeOut);
    }
    private void FN_btn_startCallBack()
    {
        // The selected car becomes the save data's current car before the switch to the main
        // window and the StartGame dispatch.
        LocalDataManager.instance.LocalDataGet.CurCarId = CurCarID;
        FN_ChangeWindow(WindowInfo.WindowType.Type_GameMainWindow, WindowInfo.WindowType.Type_GameShopWindow);
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicMessageType.StartGame, null);
        PlayUIClickMusic();
    }
    private void FN_btn_buyCallBack()
    {
        FN_BayCar();
        PlayUIClickMusic();
    }
    void FN_btn_okHandler()
    {
        VideoWay = 1;
        // Hides the popup and starts a video that counts as a purchase-popup video (VideoWay 1).
        Tips.visible = false;
        FN_AdsHandler();
        PlayUIClickMusic();
    }
    void FN_btn_cancleHandler()
    {
        Tips.visible = false;
        PlayUIClickMusic();
    }
    void FN_btn_sHandler()
    {

        Tips.visible = false;
        // Reorders the list so owned cars come first, then refreshes the list, coin label and
        // selection.
        FN_RestSortCarList();
        PlayUIClickMusic();
    }
    private void FN_btn_adsCallBack()
    {
        VideoWay = 2;
        FN_AdsHandler();
        PlayUIClickMusic();
    }
    void FN_AdsHandler()
    {
        // Asks the game logic channel for a free video ad; the reward arrives later through the
        // VideoEnd event.
        GameLogicIntEventMessage message = new GameLogicIntEventMessage();
        message.value = (int)AdsType.FreeVideo;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicMessageType.CallAdveritisement, message);
    }

    void FN_BayCar()
    {
        // Owned cars return with no popup and no save.
        if (AlreadyOwned.Contains(CurCarID))
        {
            return;
        }
        Tips.visible = true;
        // Three outcomes: enough coins buys the car (tips 1, language entry 2); too few coins with
        // fewer than 2 popup videos shows tips 0 with entry 1; otherwise tips 1 with entry 3. E.g.
        // price 300, coins 200, CurBuyTime 1 gives the second case.
        if (LocalDataManager.instance.LocalDataGet.Coins >= FN_GetDataByCarID(CurCarID).price)
        {
            LocalDataManager.instance.LocalDataGet.Coins -= FN_GetDataByCarID(CurCarID).price;
            showDescribe.text = ConfigMgr.GetInstance().Racing_language.configs[2].desc_en;
            tips.selectedIndex = 1;
            // The bought car joins AlreadyOwned but totallist keeps its order until the sort
            // button is pressed; the swith state also stays as it was until the next scroll or
            // list refresh.
            AlreadyOwned.Add(CurCarID);
            FN_ChangeLocalData();
        }
        else if (CurBuyTime < 2)
        {
            tips.selectedIndex = 0;
            showDescribe.text = ConfigMgr.GetInstance().Racing_language.configs[1].desc_en;

        }
        else
        {
            tips.selectedIndex = 1;
            showDescribe.text = ConfigMgr.GetInstance().Racing_language.configs[3].desc_en;

        }
        // Saves in every case past the ownership check, including when nothing changed.
        LocalDataManager.instance.FN_AgainSaveData();
    }
    void FN_InitCarList()
    {
        // A saved order wins; otherwise the default order is built from config ids.
        if (LocalDataManager.instance.LocalDataGet.ShopCarIdList.Count > 0)
        {
            totallist.Clear();
            AlreadyOwned.Clear();
            totallist.AddRange(LocalDataManager.instance.LocalDataGet.ShopCarIdList);
            AlreadyOwned.AddRange(LocalDataManager.instance.LocalDataGet.ownedCarList);
            list_Car.numItems = totallist.Count;
        }
        else
        { 
            FN_InitSortCarList();
        }
    }

    /// <summary>
    /// The default order is ids 1001 to 1000 plus the config count, so config keys are expected to
    /// run consecutively from 1001; owned ids are loaded but not moved to the front.
    /// </summary>
    void FN_InitSortCarList()
    {
        AlreadyOwned.Clear();
        DontHaveList.Clear();
        for (int i = 1; i <= m_configs.Count; i++)
        {
            totallist.Add(1000 + i);
        }
        AlreadyOwned.AddRange(LocalDataManager.instance.LocalDataGet.ownedCarList);
        FN_UpdateUIList();
    }
    void FN_RestSortCarList()
    {
        DontHaveList.Clear();
        FN_SortCarList();
        FN_UpdateUIList();
    }
    void FN_UpdateUIList()
    {
        list_Car.numItems = totallist.Count;
        FN_ShowGold();
        DoSpecialEffect();
    }
    void FN_SortCarList()
    {
        totallist.Clear();
        // Same id range as FN_InitSortCarList; a key missing from that range makes m_configs[i]
        // throw KeyNotFoundException.
        for (int i = 1001; i <= m_configs.Count + 1000; i++)
        {
            if (!FN_JudgeHave(m_configs[i].id))
            {
                DontHaveList.Add(m_configs[i].id);
            }
        }
        // Result: owned ids in the order they were added, then unowned ids in ascending order.
        totallist.AddRange(AlreadyOwned);
        totallist.AddRange(DontHaveList);

    }

    Racing_vehicleConfig FN_GetCarDataByItemID(int id)
    {
        // Throws if the index is outside totallist or the id is missing from the config.
        return m_configs[totallist[id]];
    }
    Racing_vehicleConfig FN_GetDataByCarID(int carId)
    {
        return m_configs[carId];
    }
    void FN_ChangeLocalData()
    {
        // Replaces both saved lists with the in-memory ones so the owned set and list order
        // survive a restart; in this class it is called only after a purchase.
        LocalDataManager.instance.LocalDataGet.ownedCarList.Clear();
        LocalDataManager.instance.LocalDataGet.ShopCarIdList.Clear();
        LocalDataManager.instance.LocalDataGet.ownedCarList.AddRange(AlreadyOwned);
        LocalDataManager.instance.LocalDataGet.ShopCarIdList.AddRange(totallist);
    }
    int FN_GetItemIdByCurCarID()
    {
        // Returns the position before the match, 5 when the match is at position 0, or -1 when
        // CurCarID is absent; e.g. a match at position 3 returns 2.
        for (int i = 0; i < totallist.Count; i++)
        {
            if (totallist[i] == CurCarID)
            {
                if (i == 0)
                {
                    return i + 5;
                }
                return i - 1;
            }
        }
        return -1;
    }
}
