/*
 * Provides keyed publish/subscribe for the game. EventListenerCenter holds one multicast delegate
 * per key, GameListenerManager is a lazily created singleton that owns one center for game-logic
 * keys and one for UI keys, and it routes int keys to the right center by ListenerType. Senders
 * pick a message subclass and call Dispatch; receivers subscribe with Add and cast the message
 * back. Enum members are used as int keys, so their order fixes which key each name means.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//持有 一个委托
/// <summary>
/// Keeps one multicast delegate per key. Adding combines into it and removing detaches one
/// subscription.
/// </summary>
public class EventListenerCenter<TKeyType,TDelegateArgsType>
{

	//事件列表：持有所有需要的事件
	protected Dictionary<TKeyType,onEventListener<TDelegateArgsType>> m_dicEventListener;

	public EventListenerCenter()
	{
		m_dicEventListener = new Dictionary<TKeyType, onEventListener<TDelegateArgsType>> ();
	}
    //增加事件
	public  bool AddEventListener(TKeyType key,onEventListener<TDelegateArgsType> listener)
	{
		// 确保无空监听

		if (listener == null) {
			// A null listener is rejected without creating the key.
			return false;
		}
		
		//如果没有事件，添加一个。
		if (!HasEventListener (key)) {
			// Seeds the slot so the indexer below can read it; Delegate.Combine(null, listener)
			// returns just the listener.
			m_dicEventListener [key] = null;
		}
		
		// Combine keeps duplicates: adding the same delegate twice makes each dispatch call it
		// twice, and one Remove detaches only one copy.
		m_dicEventListener [key] = (onEventListener<TDelegateArgsType>)Delegate.Combine (m_dicEventListener [key], listener);

		return true;
	}
    //移除特定事件
	public void RemoveEventListener(TKeyType key,onEventListener<TDelegateArgsType> listener)
	{
		//判断事件是否存在
		
		if (HasEventListener (key)) {
			//移除事件
			m_dicEventListener [key] = (onEventListener<TDelegateArgsType>)Delegate.Remove (m_dicEventListener [key], listener);
		}
	}
    //从列表里移除所有相同类型，不同监听的事件
	public void RemoveEventListener(TKeyType key)
	{
		//判断事件是否存在
		
		if (HasEventListener (key)) {
			
			// Drops the key and every listener on it. The single-listener overload instead leaves
			// the key in place with a null value once its last listener is removed.
			m_dicEventListener.Remove (key);
		}
	}

    //发送一个事件 带参数
	public void DispatchEventListener(TKeyType key, TDelegateArgsType t)
	{
		if (HasEventListener (key)) {
			onEventListener<TDelegateArgsType> tListener = m_dicEventListener [key];
			// Needed because a key can stay in the dictionary with a null delegate after its last
			// listener was removed.
			if (tListener != null) {
				// Listeners run in the order they were added. If one throws, the rest are skipped
				// and the exception reaches the caller.
				tListener (t);
			}
		}
	}
    //所有相同类型事件都触发一次
	public void DispatchEventListenerOnce(TKeyType key, TDelegateArgsType t)
	{
		DispatchEventListener (key, t);
		// Runs after dispatch, so listeners added under this key by a handler are dropped too. If
		// a handler throws, this line is not reached and the key stays.
		RemoveEventListener (key);
	}
	
	/// <summary>
	/// 是否存在
	/// </summary>
	public bool HasEventListener(TKeyType key)
	{
		// Only checks that the key is present. After all listeners are removed one by one it can
		// still return true.
		return m_dicEventListener.ContainsKey (key);
	}
	
	/// 移除所有事件
	public void RemoveAllEventListener()
	{
		m_dicEventListener.Clear ();
	}
	
}



/// <summary>
/// The base class of every event message.
/// </summary>
public class GameEventMessage
{
}

/// <summary>
/// The center for TYPE_GAMELOGIC keys.
/// </summary>
public class GameLogicEventListener:EventListenerCenter<GameLogicEventType.GameEventType,GameEventMessage>
{

}

/// <summary>
/// The center for TYPE_UILOGIC keys. It has its own dictionary, so it shares no entries with the
/// game-logic center even where the int values are equal.
/// </summary>
public class UILogicEventListener:EventListenerCenter<UILogicEventType.UIEventType,GameEventMessage>
{

}

/// <summary>
/// The base Event Message of Game UI event.
/// </summary>
public class GameUIEventMessage:GameEventMessage
{ 
	
}

/// <summary>
/// The base class of Game Event Over Message .
/// </summary>
public class GameEventOverMessage:GameEventMessage
{
	public int PlayerID_Win { get; set; }
}
public class GameHitMusicEventMessage:GameEventMessage
{
	public int  playerID { get;set;}
}
// 游戏音乐信息
public class GameMusicEventMessage:GameEventMessage
{
	/// <summary>
	/// GameMusicManager reads musicName in its play handlers and musicType in StopMusic, and passes
	/// isExit as the isPlaying argument of the play functions.
	/// </summary>
	public GameObject go_music { get;set;}
	
	public string musicType { get;set;}
	
	public string musicName { get;set;}
	
	public bool isLoop { get;set;}
	
	public bool isExit { get;set;}
	
	public Vector3 musicPos { get;set;}

	public float value { get; set; }

}

public class GameUIStringMessage:GameUIEventMessage
{
	public string value { get;set;}

}

public class GameUIFloatMessage:GameUIEventMessage
{
	public float value { get;set;}
  
}
public class GameUIBoolMessage : GameUIEventMessage
{
    public bool value { get; set; }

}
public class GameUIShareMessage : GameUIEventMessage
{
    public int ShareType;
}
public class GameUIVector2Message : GameUIEventMessage
{
    public Vector2 value;
}

public class GameLogicEventMessage:GameEventMessage
{
	
}

public class GameLogicIntEventMessage:GameLogicEventMessage
{
	public int value { get;set;}
	public bool isTH{get;set;}

}

public class GameLogicFloatEventMessage:GameLogicEventMessage
{
	public float value { get;set;}
	
}
public class GameLogicFloatAndIntEventMessage : GameLogicEventMessage
{
    public float floatvalue { get; set; }
    public int inttvalue { get; set; }
}
public class GameLogicVector2EventMessage:GameLogicEventMessage
{
	public Vector2 value { get;set;}
	
}



public class GameLogicStringEventMessage:GameLogicEventMessage
{
	public string value { get;set;}
	
}

public class GameLogicObjectEventMessage:GameLogicEventMessage
{
	public GameObject value { get;set;}	
}

public class GameLogicBoolEventMessage:GameLogicEventMessage
{
	public bool value { get;set;}
	
}
public class GameLogicTwoBoolEventMessage : GameLogicEventMessage
{
    public bool value1 { get; set; }
    public bool value2 { get; set; }

}

public class GameLogicEventType
{

	/// <summary>
	/// Values are used as int keys. Type_ERROR is −1, so Type_Test1 is 0, Type_CameraInit is 4,
	/// EventType_PlayBGMusic is 5 and Type_GameOver is 10. Inserting a member shifts every later
	/// value.
	/// </summary>
	public enum GameEventType
	{ 
		Type_ERROR = -1,	
		Type_Test1,
		Type_Test2,
		Type_CarRotate,
		Type_CarLeftOrRight,
		Type_CameraInit,
		EventType_PlayBGMusic,
		EventType_PlayBattleMusic1,
		EventType_PlayBattleMusic2,
		EventType_PlayUIMusic,
		EventType_StopMusic,
		Type_GameOver,
		Type_PlayVideoAds,
		Type_TOTAL,
	}
}


public class UILogicEventType
{
	/// <summary>
	/// Starts at 0, so Type_ShowMileage is 1, Type_Update is 6 and Type_AddGold is 8.
	/// </summary>
	public enum UIEventType
	{
		Type_Default = 0,
		Type_ShowMileage,
		Type_GameStart,
		Type_GameOver,
		Type_GameRest,
		Type_GameGoOn,
		Type_Update,
		Type_VideoEnd,
		Type_AddGold,
		Type_Share,
        Type_ShareEnd,
        Type_CancleAds,
        Type_PlayStarAnimation,
        Type_ShowIconNumber,
    }
}



/// <summary>
/// 游戏监听管理器
/// </summary>
public class GameListenerManager
{
	private static GameListenerManager _instance = null;
	/// <summary>
	/// Created on first access with the private constructor; nothing else ever sets _instance.
	/// </summary>
	public static GameListenerManager instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = new GameListenerManager(  );
			}
			return _instance;
		}
	}

	private GameListenerManager()
	{
	}

	/// <summary>
	/// Names of TYPE_GAMELOGIC events as the music senders use them.
	/// </summary>
	public enum GameListenerLogic
	{
		/// <summary>
		/// Equals 5, the same int as EventType_PlayBGMusic, so a listener added under either name
		/// is in the same entry.
		/// </summary>
		LOGIC_MUSIC_EVENT_PLAY = (int)GameLogicEventType.GameEventType.EventType_PlayBGMusic,
		LOGIC_MUSIC_EVENT_PLAYSHORT = (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic1,
	}

	/// <summary>
	/// Names of TYPE_UILOGIC events as the coin pickup uses them.
	/// </summary>
	public enum GameListenerUILogic
	{
		/// <summary>
		/// Equals 8, the same entry as Type_AddGold.
		/// </summary>
		VECTOR2_UI_ADDCOINSNUMBER = (int)UILogicEventType.UIEventType.Type_AddGold,
	}

	/// <summary>
	/// Chooses the center. The int 4 under TYPE_GAMELOGIC is Type_CameraInit, while under
	/// TYPE_UILOGIC it is Type_GameRest, with a separate set of listeners.
	/// </summary>
	public enum ListenerType
	{
		TYPE_ERROR = 0,
		TYPE_GAMELOGIC,
		TYPE_UILOGIC,
		TYPE_TOTAL,
	}
	
	//监听是分成不同的组的
	private	GameLogicEventListener m_pGameLogicEventListener;
	private	UILogicEventListener m_pUILogicEventListener;

	/// <summary>
	/// 对象初始化
	/// </summary>
	public void Init()
	{
		// Init must run before any other member, because both center fields stay null until here.
		// Repeated calls keep the existing centers and their subscriptions.
		if ( m_pGameLogicEventListener == null )
		{
			m_pGameLogicEventListener = new GameLogicEventListener();
		}
		if ( m_pUILogicEventListener == null )
		{
			m_pUILogicEventListener = new UILogicEventListener();
		}
	}
	
	/// <summary>
	/// Add the event listener.
	/// </summary>
	/// <returns>Success or failed</returns>
	/// <param name="key">The event key.</param>
	/// <param name="listener">Listener Delegate .</param>
	public bool AddEventListener(GameListenerManager.ListenerType type, int key, onEventListener<GameEventMessage> listener)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				// Casting an int to an enum does not check it, so an undefined value still becomes
				// a usable dictionary key.
				return m_pGameLogicEventListener.AddEventListener((GameLogicEventType.GameEventType)key,listener);
			}
		case ListenerType.TYPE_UILOGIC:
			{
				return m_pUILogicEventListener.AddEventListener((UILogicEventType.UIEventType)key,listener);
			}

		default:
			// Only Add reports an unknown group, with a warning and false. The other methods
			// ignore it, and HasEventListener returns false.
			Debug.LogWarning("Listener type error.");
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Remove the event listener by key.
	/// </summary>
	/// <param name="key">The event key.</param>
	public void RemoveEventListener(GameListenerManager.ListenerType type, int key, onEventListener<GameEventMessage> listener)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				m_pGameLogicEventListener.RemoveEventListener((GameLogicEventType.GameEventType)key, listener);
			}
			break;
		case ListenerType.TYPE_UILOGIC:
			{
				m_pUILogicEventListener.RemoveEventListener((UILogicEventType.UIEventType)key, listener);
			}
			break;
			
			
		default:
			break;
		}
	}
	/// <summary>
	/// Remove the event listener by key.
	/// </summary>
	/// <param name="key">The event key.</param>
	public void RemoveEventListener(GameListenerManager.ListenerType type, int key)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				m_pGameLogicEventListener.RemoveEventListener((GameLogicEventType.GameEventType)key);
			}
			break;
		case ListenerType.TYPE_UILOGIC:
			{
				m_pUILogicEventListener.RemoveEventListener((UILogicEventType.UIEventType)key);
			}
			break;
			
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Dispatchs the event listener.
	/// </summary>
	/// <param name="key">Key.</param>
	public void DispatchEventListener(GameListenerManager.ListenerType type, int key, GameEventMessage message)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				m_pGameLogicEventListener.DispatchEventListener((GameLogicEventType.GameEventType)key, message);
			}
			break;
		case ListenerType.TYPE_UILOGIC:
			{
				m_pUILogicEventListener.DispatchEventListener((UILogicEventType.UIEventType)key, message);
			}
			break;
			
			
		default:
			break;
		}		
		
	}
	
	/// <summary>
	/// Dispatchs the event listener once.
	/// </summary>
	/// <param name="key">Key.</param>
	public void DispatchEventListenerOnce(GameListenerManager.ListenerType type, int key, GameEventMessage message)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				m_pGameLogicEventListener.DispatchEventListenerOnce((GameLogicEventType.GameEventType)key, message);
			}
			break;
		case ListenerType.TYPE_UILOGIC:
			{
				m_pUILogicEventListener.DispatchEventListenerOnce((UILogicEventType.UIEventType)key, message);
			}
			break;
			
			
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Determine whether this instance has event listener the specified type key.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="key">Key.</param>
	public bool HasEventListener(GameListenerManager.ListenerType type, int key)
	{
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				return m_pGameLogicEventListener.HasEventListener((GameLogicEventType.GameEventType)key);
			}
		case ListenerType.TYPE_UILOGIC:
			{
				return m_pUILogicEventListener.HasEventListener((UILogicEventType.UIEventType)key);
			}
			
			
		default:
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Removes the all event listener.
	/// </summary>
	public void RemoveAllEventListener(GameListenerManager.ListenerType type)
	{
		
		// Clears one group only; the other center keeps its listeners.
		switch ( type )
		{
		case ListenerType.TYPE_GAMELOGIC:
			{
				m_pGameLogicEventListener.RemoveAllEventListener();
			}
			break;
		case ListenerType.TYPE_UILOGIC:
			{
				m_pUILogicEventListener.RemoveAllEventListener();
			}
			break;
			
			
		default:
			break;
		}
	}
	
}
