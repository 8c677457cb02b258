using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, run in this process on the game's own classes.
/// </summary>
public class RuleTests
{
    static RuleTests()
    {
        EngineHost.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "game-rules-" + Guid.NewGuid().ToString("N")));
        GameListenerManager.instance.Init();
        EngineHost.Seed(1);
    }

    [Fact]
    public void ArrayCellsCountTheirFieldsUnlessTheyStartWithABar()
    {
        Assert.Equal(3, new RowHelper(new[] { "1|2|3" }).ReadCount());
        Assert.Equal(0, new RowHelper(new[] { "|2|3" }).ReadCount());
        Assert.Equal(1, new RowHelper(new[] { "" }).ReadCount());
    }

    [Fact]
    public void BadNumbersInATableReadAsZeroOrFalse()
    {
        Assert.Equal(0, CSVUtility.ToInt("abc"));
        Assert.Equal(0, CSVUtility.ToInt("3000000000"));
        Assert.False(CSVUtility.ToBool("yes"));
        Assert.True(CSVUtility.ToBool(" True "));
    }

    [Fact]
    public void ARowReadsPastItsArrayCellAndAShortRowGivesNothing()
    {
        Racing_wayConfig way = (Racing_wayConfig)new Racing_wayConfigTable().ConfigProcess(new[] { "7", "bend", "45", "1|3", "12", "way_x" });
        Assert.Equal(new[] { 1, 3 }, way.nextID);
        Assert.Equal(12, way.score);
        Assert.Equal("way_x", way.res_scenes);
        Assert.Null(new Racing_vehicleConfigTable().ConfigProcess(new[] { "1001", "Runner" }));
    }

    [Fact]
    public void AListenerAddedTwiceRunsTwiceAndARemoveTakesOne()
    {
        UILogicEventListener center = new UILogicEventListener();
        int calls = 0;
        onEventListener<GameEventMessage> listener = msg => calls++;
        Assert.False(center.AddEventListener(UILogicEventType.UIEventType.Type_Share, null));
        center.AddEventListener(UILogicEventType.UIEventType.Type_Share, listener);
        center.AddEventListener(UILogicEventType.UIEventType.Type_Share, listener);
        center.DispatchEventListener(UILogicEventType.UIEventType.Type_Share, null);
        center.RemoveEventListener(UILogicEventType.UIEventType.Type_Share, listener);
        center.DispatchEventListener(UILogicEventType.UIEventType.Type_Share, null);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void DispatchOnceDropsTheKeyAndTheGroupsKeepTheirOwnKeys()
    {
        int calls = 0;
        int key = (int)UILogicEventType.UIEventType.Type_ShowIconNumber;
        GameListenerManager.instance.AddEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, key, msg => calls++);
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, key, null);
        GameListenerManager.instance.DispatchEventListenerOnce(GameListenerManager.ListenerType.TYPE_UILOGIC, key, null);
        Assert.Equal(1, calls);
        Assert.False(GameListenerManager.instance.HasEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, key));
    }

    [Fact]
    public void SavedListsLoadBackInOrderAndEmptyOnesToo()
    {
        LocalDataManager first = new LocalDataManager();
        LocalData data = first.FN_GetData();
        Assert.Equal(new List<int> { 1001 }, data.ownedCarList);
        first.FN_AgainSaveData();
        Assert.Empty(new LocalDataManager().FN_GetData().ShopCarIdList);

        data.ownedCarList.Add(1003);
        data.ShopCarIdList.AddRange(new[] { 1003, 1001, 1002 });
        data.Coins = 42;
        first.FN_AgainSaveData();
        LocalData loaded = new LocalDataManager().FN_GetData();
        Assert.Equal(new List<int> { 1001, 1003 }, loaded.ownedCarList);
        Assert.Equal(new List<int> { 1003, 1001, 1002 }, loaded.ShopCarIdList);
        Assert.Equal(42, loaded.Coins);
        Assert.Equal(data.Suuid, loaded.Suuid);
    }

    [Fact]
    public void ThePoolTakesBackObjectsByTheirName()
    {
        GameObjectPool pool = GameObjectPool.GameObjectPoolInstance;
        pool.FN_OnInit();
        GameObject coin = pool.FN_Get(GameObjectType.Type_GoldIcon);
        Assert.Equal("Type_GoldIcon", coin.name);
        pool.FN_Return(coin);
        Assert.False(coin.activeSelf);
        Assert.Same(coin, pool.FN_Get(GameObjectType.Type_GoldIcon));
        Assert.True(coin.activeSelf);
        Assert.Null(pool.FN_Return(null));
        Assert.Throws<ArgumentException>(() => pool.FN_Return(new GameObject("Gold_new")));
    }

    [Fact]
    public void AMileageFallsInTheLowerOfTwoTouchingBands()
    {
        RoadManager road = new GameObject("RoadManager").AddComponent<RoadManager>();
        road.FN_Init();
        MethodInfo band = typeof(RoadManager).GetMethod("FN_ReturnCurDifficulty", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(1, band.Invoke(road, new object[] { 0 }));
        Assert.Equal(1, band.Invoke(road, new object[] { 300 }));
        Assert.Equal(2, band.Invoke(road, new object[] { 301 }));
        Assert.Equal(-1, band.Invoke(road, new object[] { -1 }));
    }

    [Fact]
    public void ARecycledPieceGivesItsCoinsAndConesBackToThePool()
    {
        GameObjectPool.GameObjectPoolInstance.FN_OnInit();
        Singleton<LocalDataManager>.instance.FN_GetData().CurMileage = 100;
        RoadManager road = new GameObject("RoadManager").AddComponent<RoadManager>();
        road.FN_Init();
        road.FN_Rest();
        for (int i = 0; i < 20; i++)
        {
            road.FN_DynamicCreate();
            foreach (GameObject item in road.goldQueue)
                Assert.True(item.activeInHierarchy);
        }
        Assert.Contains(road.goldQueue, o => o.name == "Type_GoldIcon");
        Assert.Contains(road.goldQueue, o => o.name == "Type_Roadblock");
    }

    [Fact]
    public void EachExtraLifeTakesOneHitAndTheLastHitEndsTheRun()
    {
        GameObjectPool.GameObjectPoolInstance.FN_OnInit();
        CarCollider car = new GameObject("car").AddComponent<CarCollider>();
        car.FN_GetLife();
        car.FN_GetLife();
        Assert.False(car.FN_GetDamage());
        Assert.True(car.FN_GetDamage());
    }

    [Fact]
    public void TheWindowManagerKeepsOneWindowPerTypeAndRefusesUnknownOnes()
    {
        UIManager.instance.Init();
        Assert.True(UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameSetWindow));
        UIWindowBase window = UIManager.instance.GetWindow(WindowInfo.WindowType.Type_GameSetWindow);
        Assert.True(UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameSetWindow));
        Assert.Same(window, UIManager.instance.GetWindow(WindowInfo.WindowType.Type_GameSetWindow));
        Assert.False(UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_NONE));
        Assert.Null(UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameShopWindow));
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameSetWindow);
        Assert.False(UIManager.instance.HadWindow(WindowInfo.WindowType.Type_GameSetWindow));
        Assert.Null(FairyGUI.UIPackage.GetByName("GameSetPanel"));
    }

    [Fact]
    public void StringHelpersSplitAndJoinWhereTheySay()
    {
        Vector3 back;
        CommonUtilies.GetVector3FromStr(CommonUtilies.Vector3ToStringNoBracket(new Vector3(1.5f, -2, 3)), out back);
        Assert.Equal(new Vector3(1.5f, -2, 3), back);
        string a, b, c;
        CommonUtilies.SplitStrThreeColon("a:b:c:d", out a, out b, out c);
        Assert.Equal(new[] { "a", "b:c", "d" }, new[] { a, b, c });
        CommonUtilies.SplitStrAndIntWithColon("a;b;5", out a, out b);
        Assert.Equal(new[] { "a;b", "5" }, new[] { a, b });
        Assert.Throws<ArgumentOutOfRangeException>(() => CommonUtilies.SplitStrWithColon("ab", out a, out b));
        Assert.Equal("a:c;b", CommonUtilies.AddStrThreeColon("a", "b", "c"));
        Assert.Equal(1001, CommonUtilies.FN_GetIdByName("car_1001"));
        Assert.Equal(0, CommonUtilies.FN_GetIdByName("car"));
        Assert.Equal(4, CommonUtilies.FN_GetStringCharNumber("ab中"));
    }

    [Fact]
    public void TimeHelpersCountFromTheLocalEpoch()
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        Assert.Equal(epoch.AddDays(1).ToString("yyyy-MM-dd"), CommonUtilies.NormalizeTimpstamp0(86400));
        Assert.Equal(90, CommonUtilies.FN_GetConvertDateTimeInt(epoch.AddSeconds(90.9)));
        Assert.True(CommonUtilies.FN_GetConvertDateTimedifferent(CommonUtilies.FN_GetConvertDateTimeInt(DateTime.Now)));
        Assert.False(CommonUtilies.FN_GetConvertDateTimedifferent(CommonUtilies.FN_GetConvertDateTimeInt(DateTime.Now) + 100));

        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        DateTime day = epoch.Date.AddDays(2);
        Func<DateTime, string> time = at => CommonUtilies.getTime(((long)(at - epoch).TotalMilliseconds).ToString(), 0);
        Assert.Equal(" 1-" + day.Day + "  12:05", time(day.AddHours(12).AddMinutes(5)));
        Assert.Equal(" 1-" + day.Day + "  0:05", time(day.AddMinutes(5)));
        CultureInfo.CurrentCulture = culture;
    }
}
