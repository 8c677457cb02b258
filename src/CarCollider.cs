/*
 * Tracks a car's run from the moment it crosses the start trigger. OnTriggerEnter sets IsBegin and
 * announces the start, and after that FixedUpdate counts mileage in 0.1-second ticks, reports
 * milestones to Adjust and raises a config value as the distance grows. Hits arrive through
 * FN_GetDamage, which ends the run through FN_GameOver once hP runs out, and FN_GetLife adds hP
 * back. Mileage is kept both in the per-car field and in the shared LocalDataManager data, whose
 * eventindex picks the next Racing_event milestone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BrilaTix;
using com.adjust.sdk;


public class CarCollider : MonoBehaviour
{
    private int hP;
    private int mileage;
    /// <summary>
    /// Mileage at which the bonus in FixedUpdate may fire next; starting at 0 lets the first tick
    /// past the threshold fire.
    /// </summary>
    private int mileager;
    /// <summary>
    /// Earliest Time.time at which the next mileage tick may happen.
    /// </summary>
    private float timer;
    public bool  IsBegin = false;

    private void FixedUpdate()
    {
        // A tick fires at most once per physics step and only after 0.1 seconds have passed since
        // the last one, so mileage rises by about ten per second.
        if (IsBegin && Time.time > timer)
        {
            // Because this compares with ==, a milestone is only hit on the exact tick where
            // CurMileage equals the configured value. eventindex then moves on, so each milestone
            // sends its desc token once.
            if (Singleton<LocalDataManager>.instance.LocalDataGet.CurMileage == ConfigMgr.GetInstance().Racing_event.configs[Singleton<LocalDataManager>.instance.LocalDataGet.eventindex].value)
            {
                string resValue = ConfigMgr.GetInstance().Racing_event.configs[Singleton<LocalDataManager>.instance.LocalDataGet.eventindex].desc;
                var trackEvent = new AdjustEvent(resValue);
                Adjust.trackEvent(trackEvent);
                Singleton<LocalDataManager>.instance.LocalDataGet.eventindex += 1;
            }
            mileage++;
            Singleton<LocalDataManager>.instance.LocalDataGet.CurMileage++;
            GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC,
                                                              GameEvent.OnSendGameMileageKeepSize2,
                                                              null);
            timer = Time.time + 0.1f;

            // Example: with configs[17] at 500, the tick that brings mileage to 501 adds
            // configs[19] to configs[18] and sets mileager to 601, so the addition repeats every
            // 100 ticks after that.
            if (mileage > ConfigMgr.GetInstance().Racing_global.configs[17].value && mileage >= mileager)
            {
                ConfigMgr.GetInstance().Racing_global.configs[18].value += ConfigMgr.GetInstance().Racing_global.configs[19].value;
                mileager = mileage + 100;
            }
        }
    }

    /// <summary>
    /// Each hit takes one hP. This returns true when the hit ends the run, which happens whenever
    /// hP was 1 or less.
    /// </summary>
    public bool FN_GetDamage()
    {
        // hP starts at 0 and only FN_GetLife raises it, so a hit taken with no life added
        // beforehand ends the run at once.
        if (--hP <= 0)
        {
            FN_GameOver();
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The IsBegin check means only the first Begin trigger starts the run; later ones send no
        // second start.
        if(other.tag == CommonDefine.TagNames.Begin && !IsBegin)
        {
            IsBegin = true;
            GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC,
                                                               GameEvent.OnSendBeginMove, null);
            GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC,
                                                              GameEvent.OnSendGetCoins, null);


        }
    }

    /// <summary>
    /// Order: the game-over UI message and camera shake go out first, then the car is swapped for a
    /// pooled effect and destroyed, then the sound message is sent. Destroy takes effect at the end
    /// of the frame, so the remaining calls still run.
    /// </summary>
    private void FN_GameOver()
    {
        FN_SendGameOver();
        FN_ReturnCarBackPool();
        FN_PlayCarStartMusic();
    }

    private void FN_PlayCarStartMusic()
    {
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicName = MusicCommonDefine.BattleMusic.ui_determine.ToString();
        msg.isLoop = false;
        msg.isExit = false;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC,
                                                          GameEvent.OnSendCarMove,
                                                          msg);
    }

    private void FN_SendGameOver()
    {
        GameUIBoolMessage msg = new GameUIBoolMessage();
        msg.value = true;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC,
                                                          GameEvent.OnSendGameOver, 
                                                           msg);

        ShakeCamera.shakeCamera(0.5f, 3f, 100f);
    }

    public void FN_GetLife()
    {
        hP ++;
    }

    private void FN_ReturnCarBackPool()
    {
        // The effect is spawned at the car's current position and rotation before the car is
        // destroyed, so it appears where the car stopped.
        GameObjectPool.GameObjectPoolInstance.FN_Get(GameObjectType.Type_Effect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
