/*
 * Sets up the game scene and drives starting and restarting. FN_Init creates child objects holding
 * CarManager and RoadManager, initialises the object pool, the GameSetInfo singleton and ads, then
 * registers three UI event handlers. StartGame initialises both managers, builds the road, swaps
 * the login window for the main window and points the camera. ResetCar and Reset both go through
 * Fn_Rest, which replaces the game-over window and rebuilds the road, car and camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    //挂载的物体
    GameObject CarManagerObj;
    GameObject RoadManagerObj;

    Dictionary<int, Racing_wayConfig> WayDir = new Dictionary<int, Racing_wayConfig>();
    Dictionary<int, Racing_vehicleConfig> VehicleDir = new Dictionary<int, Racing_vehicleConfig>();

    //初始化流程
    public void FN_Init()
    {
        //创建车辆管理脚本挂载物体
        CarManagerObj = new GameObject("CarManager");
        //讲车辆管理脚本挂载
        CarManagerObj.AddComponent<CarManager>();
        //放于当前物体下
        CarManagerObj.transform.parent = this.transform;
        //这个是挂载路径管理器
        RoadManagerObj = new GameObject("RoadManager");
        RoadManagerObj.AddComponent<RoadManager>();
        RoadManagerObj.transform.parent = this.transform;
        //创建物体对象池
        GameObjectPool.GameObjectPoolInstance.FN_OnInit();
        //初始化背景声音,默认为开启
        GameMusicMonoSingleTon<GameSetInfo>.Instance.FN_Init();
        GameObject manager = GameObject.Find("GameSetInfo");
        // The object named GameSetInfo is found by name, so it must exist at this point. It is
        // then kept across scene loads.
        DontDestroyOnLoad(manager);
        //这个是初始化广告
        Camera.main.GetComponent<ADSManager>().FN_InitADSModule();
        FN_Register();
        
    }
    void FN_Register()
    {
        //添加监听，点击开始游戏之后调用游戏主界面
        GameListenerManager.instance.AddEventListener(
         GameListenerManager.ListenerType.TYPE_UILOGIC,
         (int)(eUILogicEvent.StartGame), FN_GameStart);
        // 重设小车
        GameListenerManager.instance.AddEventListener(
           GameListenerManager.ListenerType.TYPE_UILOGIC,
           (int)(eUILogicEvent.ResetCar), FN_GameGoOn);
        //重新开始
        GameListenerManager.instance.AddEventListener(
           GameListenerManager.ListenerType.TYPE_UILOGIC,
           (int)(eUILogicEvent.Reset), FN_GameRest);


    }
    void FN_Cancel()
    {
        GameListenerManager.instance.RemoveEventListener(
        GameListenerManager.ListenerType.TYPE_UILOGIC,
        (int)(eUILogicEvent.StartGame), FN_GameStart);
        GameListenerManager.instance.RemoveEventListener(
         GameListenerManager.ListenerType.TYPE_UILOGIC,
       (int)(eUILogicEvent.ResetCar), FN_GameGoOn);
        GameListenerManager.instance.RemoveEventListener(
           GameListenerManager.ListenerType.TYPE_UILOGIC,
          (int)(eUILogicEvent.Reset), FN_GameRest);
    }
    void FN_GameStart(GameEventMessage msg)
    {
        CarManagerObj.GetComponent<CarManager>().FN_Init();
        // RoadManager.FN_Init must precede FN_Rest, because FN_Rest uses the tables and limits
        // that FN_Init loads.
        RoadManagerObj.GetComponent<RoadManager>().FN_Init();
        RoadManagerObj.GetComponent<RoadManager>().FN_Rest();
        FN_OpenGameMainWindow();
        //游戏开始，摄像机对准小车
        Camera.main.GetComponent<CameraController>().FN_Init();
       


    }
    void FN_GameRest(GameEventMessage msg)
    {
        Fn_Rest();
    }
    void FN_GameGoOn(GameEventMessage msg)
    {
        // Only the ResetCar path sets CanResurgence. Reset rebuilds the same way without it.
        Singleton<LocalDataManager>.instance.LocalDataGet.CanResurgence = true;
        Fn_Rest();
           
    }
    //打开游戏窗口
    void FN_OpenGameMainWindow()
    {
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameMainWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameMainWindow);
        //销毁初始化界面
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameLoginWindow);
    }
    void FN_OpenGameMianWindow2()
    {
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameMainWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameMainWindow);
        UIManager.instance.DestroyWindow(WindowInfo.WindowType.Type_GameOverWindow);
    }
    void Update()
    {
        // Pressing R dispatches ResetCar, so FN_GameGoOn runs through the registered listener.
        if(Input.GetKeyDown(KeyCode.R))
        {
            GameListenerManager.instance.DispatchEventListener(
            GameListenerManager.ListenerType.TYPE_UILOGIC,
            (int)eUILogicEvent.ResetCar, null);
        }
    }
   
    //执行抽取出来的方法
    void Fn_Rest()
    {
        // Swaps the game-over window for the main window, then rebuilds. RoadManager.FN_Rest adds
        // to its queues without clearing them, so this relies on the game-over handler having
        // emptied them first.
        FN_OpenGameMianWindow2();
        //进行一次道路刷新
        RoadManagerObj.GetComponent<RoadManager>().FN_Rest();
        //重新实例化小车
        CarManagerObj.GetComponent<CarManager>().FN_Init();
        //摄像机初始化位置
        FN_CameraInit();
    }
    //摄像机初始化方法
    void FN_CameraInit()
    {
        Camera.main.GetComponent<CameraController>().FN_Init();
    }
    void OnDestroy()
        {
        // Removes the three listeners registered in FN_Register, so those handlers stop firing
        // once this object is destroyed.
        FN_Cancel();
        }
}
