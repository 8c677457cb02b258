/*
 * Holds shared constants and static settings: resource folder paths, a reference UI size, scene
 * names, tag and animation clip names, enums for car control and synced animation states, and
 * sound and auto-action switches. It also has one helper that builds a short random id string.
 * Other classes read these fields directly, and nothing here calls back into them.
 */
using UnityEngine;
using System;

public class CommonDefine {

    /// <summary>
    /// Concatenates a random number from 100 to 999 (Range excludes its int maximum), the current
    /// millisecond (0 to 999, not zero-padded) and one printable ASCII character from 33 to 126.
    /// For example, 482, 37 and '#' give "48237#", so the length varies from 5 to 7 characters.
    /// </summary>
    public static string FN_GetSuuid() {
        int _num = UnityEngine.Random.Range(100, 1000);
        int _num2 = System.DateTime.Now.Millisecond;
        char _num3 = (char)UnityEngine.Random.Range(33, 127);

        string _suid = _num.ToString() + _num2 + _num3;
        return _suid;
    }
    public static string RoadRootPath   = @"Prefabs/RoadPrefabs_new/";
    public static string CarRootPath    = @"Prefabs/CarPrefabs/CarNew/";
    public static string EffectRootPath = @"Effect/Prefabs/";
    public static string GoldRootPath   = @"Prefabs/GoldPrefabs/";
    public static string RoadBackRootPath   = @"Prefabs/RoadBlock/";

    public static readonly int UI_SCREEN_WIDTH = 720;
    public static readonly int UI_SCREEN_HEIGHT = 1280;

    public static readonly string LoginSceneName = "LoginScene";
    public static readonly string WaitSceneName = "Map_dengdaiqu";
    public static readonly string BattleSceneName = "Map_01";
    public static readonly string LoadingSceneName = "LoadingScene";
    public static readonly bool CurMusicSwitch = true;

    public static readonly int initCarId = 1001;

    public static class System_Setting_Sound
    {
        public static float Main_Sound_Value = 75.0f;     ///< 总音量值  
        public static float Effect_Sound_Value = 75.0f;     ///< 音效值    
        public static float UI_Sound_Value = 100.0f;         ///< UI音量值  
        public static float BGM_Value = 100.0f;              ///< 背景音乐  
        /// <summary>
        /// The three products are computed once, when the class is initialized, from the values
        /// above. For example, 75 and 75 give 0.5625. Changing Main_Sound_Value later does not
        /// change them unless they are reassigned.
        /// </summary>
        public static float Music_Effect = (Main_Sound_Value / 100.0f) * (Effect_Sound_Value / 100.0f);///< 总音效大小
        public static float Music_UI = (Main_Sound_Value / 100.0f) * (UI_Sound_Value / 100.0f);        ///< 总音效大小
        public static float Music_BGM = (Main_Sound_Value / 100.0f) * (BGM_Value / 100.0f);            ///< 总音效大小
    }

    public class TagNames
    {
        public static readonly string Car = "Car";
        public static readonly string Player = "Player";
        public static readonly string Untouchable = "Untouchable";
        public static readonly string Begin = "Begin";
    }

    public class CharactorAnimationName
    {
        public static readonly string Idle  = "Charactor_Idle";
        public static readonly string Run   = "Charactor_Run";
        public static readonly string Death = "Charactor_Death";
    }

    public enum CarOperation
    {
        Type_Joystick = 0,     // 0:摇杆
        Type_Tap,              // 1:Tap
    }

    /// <summary>
    /// There is no initializer, so this holds the enum default, Type_Joystick (0).
    /// </summary>
    public static readonly CarOperation initOperation;

    public enum SyncAnimation
    {
        Error = 0,  ///< 错误
        Idle,       ///< 待机
        Run,        ///< 跑步
        Death,      ///< 死亡
        /// <summary>
        /// Total comes after the last state, so its value, 4, equals the number of entries before
        /// it, Error included.
        /// </summary>
        Total,      ///< 动画总数 
    }

    public static class System_Setting_basic
    {
        public static bool Is_Pickup_under = false;         ///< 是否自动拾取低等道具?    
        public static bool Is_PickupSame_full   = false;    ///< 背包满时自动拾取相同道具? 
        public static bool Is_Show_PickupInfo   = false;    ///< 拾取相同道具时弹出拾取提示?  
        public static bool Is_Pickup_Hihgrade   = false;    ///< 是否自动拾取高等道具?  
        public static bool Is_Att_nearest   = false;        ///< 是否自动攻击附近玩家?      
        public static bool Is_Att_HPleast = false;          ///< 是否自动攻击血少的玩家?       
    }
}
