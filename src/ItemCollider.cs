/*
 * Handles coin pickup: when a car-tagged collider enters the trigger, it posts the coin's screen
 * position to the UI to add coins, removes the coin from RoadManager's goldQueue, returns it to
 * the pool and plays the pickup sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCollider : MonoBehaviour {


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == CommonDefine.TagNames.Car)
        {
            FN_AddCoinsNumber();
            FN_ReturnThisGameObject();
            FN_PlayPickUpMusic();
        }
    }
    /// <summary>
    /// 添加 金币
    /// </summary>
    void FN_AddCoinsNumber()
    {
        GameUIVector2Message message = new GameUIVector2Message();
        // Converted from the coin's world position through the main camera before the coin is
        // pooled.
        message.value = Camera.main.WorldToScreenPoint(transform.position);
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)GameListenerManager.GameListenerUILogic.VECTOR2_UI_ADDCOINSNUMBER, message);
    }

    /// <summary>
    /// 还原本物体属性
    /// </summary>
    void FN_ReturnThisGameObject()
    {
        // Found by object name on every pickup, so the road manager's object must be named
        // RoadManager.
        GameObject squence = GameObject.Find("RoadManager");
        // Removing it first keeps goldQueue from holding a coin that is about to sit inactive in
        // the pool.
        squence.GetComponent<RoadManager>().goldQueue.Remove(gameObject);

        GameObjectPool.GameObjectPoolInstance.FN_Return(gameObject);
    }

    void FN_PlayPickUpMusic()
    {
        GameMusicEventMessage message = new GameMusicEventMessage();
        message.musicType = MusicCommonDefine.MusicType.BattleMusic1.ToString();
        message.musicName = MusicCommonDefine.BattleMusic.racing_gold.ToString();
        message.isLoop = false;
        message.isExit = false;
        message.musicPos = transform.position;
        message.value = GameMusicMonoSingleTon<GameSetInfo>.Instance.Music_Effect();
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameListenerManager.GameListenerLogic.LOGIC_MUSIC_EVENT_PLAYSHORT, message);
    }

}
