/*
 * Bootstraps the game on launch: it caps the frame rate, starts analytics, keeps its object across
 * scene loads, sets up the event and UI managers, loads saved player data and opens the login
 * window. After a short delay a coroutine builds the login scene manager, hooks up the music
 * manager and starts background music according to the saved music switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStart : MonoBehaviour
{
    private string appKey = "YOUR_TALKINGDATA_APP_KEY";
    private string channeid = "GooglePlay";
    private static State m_state; 

    public enum State
    {
        State_Init,
        State_Inited
    }

    void Awake()
    {
        // Caps rendering at 45 frames per second for as long as the app runs.
        Application.targetFrameRate = 45;
    }

    // Use this for initialization
    void Start () {

        TalkingDataPlugin.SessionStarted(appKey, channeid);

        GameAnalyticsSDK.GameAnalytics.Initialize();

        //切换场景不销毁自己
        DontDestroyOnLoad(this.gameObject);

        Fn_Init();
	}

    void Fn_Init()
    {
        // Both managers are initialised before the login window is created through UIManager
        // below.
        GameListenerManager.instance.Init();
        UIManager.instance.Init();

        //在开始之前读取玩家的信息
        Singleton<LocalDataManager>.instance.FN_GetData();

        //进入游戏窗口管理器
        FN_OpenGameBeginWindow();

        // Runs after FN_GetData because the account id is the Suuid taken from the loaded local
        // data.
        TalkingDataPlugin.OnRegister(Singleton<LocalDataManager>.instance.LocalDataGet.Suuid, TalkingDataAccountType.ANONYMOUS, "huawei");

        StartCoroutine(FN_WaitCreateScene());
    }

    IEnumerator FN_WaitCreateScene()
    {
        // Waits 0.6 seconds before building the scene manager and starting audio.
        yield return new WaitForSeconds(0.6f);
        CreateLoginSceneManager();
        //监听音乐播放、停止播放事件
        GameMusicMonoSingleTon<GameMusicManager>.Instance._registerEvent();
        // Looked up by object name so it can be kept across scene loads; this relies on the music
        // manager's object being named GameMusicManager.
        GameObject musicGO = GameObject.Find("GameMusicManager");

        DontDestroyOnLoad(musicGO);

        //设置音乐的音量
        if (Singleton<LocalDataManager>.instance.LocalDataGet.CurMusicSwitch)
        {
            GameMusicMonoSingleTon<GameMusicManager>.Instance.FN_InitSoundVolume();
        }
        else
        {
             GameMusicMonoSingleTon<GameMusicManager>.Instance.FN_CloseMusic();
        }
     
        // Background music is requested only after the volume or mute choice above has been
        // applied.
        FN_PlayMusic();

    }

    void FN_OpenGameBeginWindow()
    {
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameLoginWindow);
    }

    IEnumerator FN_WaitMinute()
    {
        // Opens the login window after a one-second delay, using the same two calls as
        // FN_OpenGameBeginWindow.
        yield return new WaitForSeconds(1.0f);
        UIManager.instance.CreateWindow(WindowInfo.WindowType.Type_GameLoginWindow);
        UIManager.instance.ShowWindow(WindowInfo.WindowType.Type_GameLoginWindow);
    }



    void CreateLoginSceneManager()
    {
        GameObject go = new GameObject("GameLoginSceneManager");
        go.AddComponent<SceneManager>();
        go.GetComponent<SceneManager>().FN_Init();
    }

    // 播放背景音乐
    void FN_PlayMusic()
    {
        GameMusicEventMessage message = new GameMusicEventMessage();
        message.musicType = MusicCommonDefine.MusicType.Bgm.ToString();
        message.musicName = MusicCommonDefine.Bgm.ui_bgm_new.ToString();
        message.isLoop = true;
        message.isExit = false;
        // Camera.main finds the camera tagged MainCamera, so one must exist when music starts.
        message.musicPos = Camera.main.transform.position;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameListenerManager.GameListenerLogic.LOGIC_MUSIC_EVENT_PLAY, message);
    }

    void OnDestroy()
    {
        // Ends the analytics session when this persistent object is destroyed.
        TalkingDataPlugin.SessionStoped();
    }

    void OnApplicationQuit()
    {
        GameMusicMonoSingleTon<GameMusicManager>.Instance._removeEvent();
    }
}
