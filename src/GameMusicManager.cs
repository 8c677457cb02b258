/*
 * Plays background, UI and effect sounds in response to game-logic events. Awake creates three
 * AudioSources on the singleton object. _registerEvent subscribes one handler for each of five
 * music keys; each handler casts its message to GameMusicEventMessage and calls a play or stop
 * routine. Clips load from "Music/<name>", and volumes come from GameSetInfo through
 * FN_InitSoundVolume.
 */
using UnityEngine;


/// <summary>
/// 音乐管理
/// </summary>
public class GameMusicManager:GameMusicMonoSingleTon<GameMusicManager>
{

	AudioSource m_bgmusic;


	AudioSource m_effectmusic;

	AudioSource m_uimusic;


	/// <summary>
	/// The three volume properties use the sources created in Awake, so they must not be used
	/// before Awake has run.
	/// </summary>
	public float BGM_volume
	{
		get
		{
			return m_bgmusic.volume;
		}
		set
		{
			m_bgmusic.volume=value;
		}
	}

	public float EffectMusic_volume
	{
		get
		{
			return m_effectmusic.volume;
		}
		set
		{
			m_effectmusic.volume=value;
		}
	}

	public float UIMusic_volume
	{
		
		get
		{
			return m_uimusic.volume;
		}
		set
		{
			m_uimusic.volume=value;
		}
	}


	/// <summary>
	/// 初始化音量
	/// </summary>
	public  void FN_InitSoundVolume()
	{
		// Each volume is master × channel. Example: master 80 and BGM 50 give 0.8 × 0.5 = 0.4.
		BGM_volume=  GameMusicMonoSingleTon<GameSetInfo>.Instance.Music_BGM();
		UIMusic_volume= GameMusicMonoSingleTon<GameSetInfo>.Instance.Music_UI();
		EffectMusic_volume= GameMusicMonoSingleTon<GameSetInfo>.Instance.Music_Effect();
	}
	/// <summary>
	/// 关闭背景音乐
	/// </summary>
	public  void FN_CloseMusic()
	{
        // Only mutes; playback goes on, and FN_InitSoundVolume brings the volumes back.
        BGM_volume=0;
        UIMusic_volume=0;
        EffectMusic_volume=0;
	}




	protected  override void Awake()
	{
		// Registers this as the singleton instance before the sources are added.
		base.Awake();
		m_bgmusic = gameObject.AddComponent<AudioSource>();
		m_bgmusic.loop = true;
		m_bgmusic.playOnAwake = true;
		
		
		
		m_uimusic= gameObject.AddComponent<AudioSource>();
		m_uimusic.loop=false;
		m_uimusic.playOnAwake = true;
		
		m_effectmusic= gameObject.AddComponent<AudioSource>();
		m_effectmusic.loop=false;
		m_effectmusic.playOnAwake = true;
	}

	void PlayBGMbase(object bgmName,bool  isLoop,bool isPlaying )
	{

		string oldName = string.Empty;
		// Calling ToString on an enum member gives its name, so MusicCommonDefine.Bgm.bm_login
		// maps to "Music/bm_login".
		string bgmPath = "Music/" + bgmName.ToString ();

		if (m_bgmusic.clip != null) {
			oldName = m_bgmusic.clip.name;
		}
		AudioClip clip = ResourceManager.LoadResource<AudioClip> (bgmName.ToString (), bgmPath);
		if (clip != null) {
            
            // Skips only when the clip name matches and the caller's flag is true. The flag comes
            // from the message, not from m_bgmusic.isPlaying; otherwise the clip restarts from the
            // beginning.
            if (clip.name == oldName&&isPlaying) {

				return;
			} 
			m_bgmusic.clip = clip;
		
				m_bgmusic.Play ();

           

            m_bgmusic.loop = isLoop;

		} 

		else {
			Debug.Log ("没有找到所需的音频剪辑文件!!!");
		}
	}


	void PlayEffectMusicbase1(object effctmusicName,bool  isLoop,bool isPlaying,Vector3 musicPos,float value)
	{
		
		string bgmPath = "Music/" + effctmusicName.ToString ();
		AudioClip clip = ResourceManager.LoadResource<AudioClip> (effctmusicName.ToString (), bgmPath);
		if (clip != null) {
           // Plays only when the flag is false, each time on a new temporary source 12000 units in
           // range.
           if(!isPlaying)
            PlayClipAtPoint(12000,clip, musicPos, value);
			
			
		} 
		
		else {
			Debug.Log ("没有找到所需的音频剪辑文件!!!");
		}
	}

	public static AudioSource PlayClipAtPoint(float maxdistance, AudioClip clip, Vector3 position, float volume = 1.0f)
	{
		GameObject go = new GameObject ("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent (typeof(AudioSource));
		source.clip = clip;
		// A spatialBlend of 1 makes the sound fully 3D, so it fades linearly with distance from
		// position.
		source.spatialBlend = 1;
		source.volume = volume;
		source.Play ();
		source.spread = 1;
		source.maxDistance = maxdistance;
		source.rolloffMode = AudioRolloffMode.Linear;
		// Destroy counts its delay in scaled time, so the clip length is multiplied by timeScale.
		// A 2 s clip at timeScale 0.5 gets 1 scaled second, which is 2 real seconds. The clamp
		// stops the delay from reaching zero.
		Destroy (go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		return source;
	}

	// 调用 Stop方法
	public  void StopMusicBase(string musicName)
	{
			// Only "BattleMusic2" and "Bgm" stop anything; the UI source and the one-shot sources
			// are never stopped here.
			switch (musicName) 
			{
			case "BattleMusic2":
				m_effectmusic.Stop();
				break;
			case "Bgm":
				m_bgmusic.Stop ();
				break;

			default:
				break;
			}

		}
	

	void PlayUIMusicBase(object effctmusicName,bool isPlaying,float value)
	{
		
		string bgmPath = "Music/" + effctmusicName.ToString ();
		AudioClip clip = ResourceManager.LoadResource<AudioClip> (effctmusicName.ToString (), bgmPath);
		if (clip != null) {
			if(!isPlaying)
				FN_PlayClipAtPointOnUI(clip, value);
            
		} 
		
		else {
			Debug.Log ("没有找到所需的音频剪辑文件!!!");
		}
	}

	void FN_PlayClipAtPointOnUI(AudioClip clip ,float volume)
	{
		// All UI sounds share m_uimusic, so a new one cuts off the one still playing.
		m_uimusic.clip=clip;
		// A spatialBlend of 0 makes UI sounds 2D, heard at the same level whatever the camera
		// position.
		m_uimusic.spatialBlend = 0;
		m_uimusic.Play ();
	

	}
	
	void PlayEffectMusicbase2(object effctmusicName,bool  isLoop,bool isPlaying)
	{

		m_effectmusic.spatialBlend = 1;
		m_effectmusic.rolloffMode= AudioRolloffMode.Linear;
		m_effectmusic.maxDistance=1000;
		string oldName = string.Empty;
		string bgmPath = "Music/" + effctmusicName.ToString ();
		
		if (m_effectmusic.clip != null) {
			oldName = m_effectmusic.clip.name;
		}
		AudioClip clip = ResourceManager.LoadResource<AudioClip> (effctmusicName.ToString (), bgmPath);
		if (clip != null) {
			// Unlike PlayBGMbase, this checks the source's own isPlaying. The same clip already
			// playing is left alone, the same clip stopped starts again from the beginning, and a
			// different clip replaces it.
			if (clip.name == oldName&&m_effectmusic.isPlaying) {
				
				return;
			} 
			if (clip.name == oldName&&!m_effectmusic.isPlaying) {
				m_effectmusic.Play();
				m_effectmusic.loop = isLoop;
				
			} else {
				m_effectmusic.clip = clip;
				m_effectmusic.Play();
				m_effectmusic.loop = isLoop;
				
			} 

			
			
		} 
		
		else {
			Debug.Log ("没有找到所需的音频剪辑文件!!!");
		}
	}
	/// <summary>
	/// 注册消息
	/// </summary>
	public void _registerEvent()
	{
		// Each call adds new subscriptions, so calling this twice makes every event play twice
		// until _removeEvent has run twice.
		GameListenerManager.instance.AddEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBGMusic, this.PlayBGMusic);
		
		GameListenerManager.instance.AddEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic1, this.PlayBattleMusic1);
		
		GameListenerManager.instance.AddEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic2, this.PlayBattleMusic2);

		GameListenerManager.instance.AddEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayUIMusic, this.PlayUIMusic);

		GameListenerManager.instance.AddEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_StopMusic, this.StopMusic);
	}
  /// <summary>
  /// 移除消息
  /// </summary>
	public void _removeEvent()
	{
		// Method-group delegates on the same instance compare equal, so these calls detach the
		// ones added in _registerEvent.
		GameListenerManager.instance.RemoveEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBGMusic, this.PlayBGMusic);
		
		GameListenerManager.instance.RemoveEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic1, this.PlayBattleMusic1);
		
		GameListenerManager.instance.RemoveEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayBattleMusic2, this.PlayBattleMusic2);
		
		GameListenerManager.instance.RemoveEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_PlayUIMusic, this.PlayUIMusic);
		
		GameListenerManager.instance.RemoveEventListener (GameListenerManager.ListenerType.TYPE_GAMELOGIC, (int)GameLogicEventType.GameEventType.EventType_StopMusic, this.StopMusic);
	}

	private void StopMusic(GameEventMessage msg)
	{
		// Senders must pass a GameMusicEventMessage; with any other message type, as yields null
		// here.
		GameMusicEventMessage gameMessage=msg as GameMusicEventMessage;
		StopMusicBase(gameMessage.musicType)	;
	}
	private void PlayUIMusic(GameEventMessage msg)
	{
		GameMusicEventMessage gameMessage=msg as GameMusicEventMessage;
		PlayUIMusicBase(gameMessage.musicName,gameMessage.isExit,gameMessage.value);
	
	}
	private void PlayBattleMusic2(GameEventMessage msg)
	{
		GameMusicEventMessage gameMessage=msg as GameMusicEventMessage;
		PlayEffectMusicbase2(gameMessage.musicName,gameMessage.isLoop,gameMessage.isExit)	;
	}

	private void PlayBattleMusic1(GameEventMessage msg)
	{
		GameMusicEventMessage gameMessage=msg as GameMusicEventMessage;
		PlayEffectMusicbase1(gameMessage.musicName,gameMessage.isLoop,gameMessage.isExit,gameMessage.musicPos,gameMessage.value);
	}


	private void PlayBGMusic(GameEventMessage msg)
	{
		GameMusicEventMessage gameMessage=msg as GameMusicEventMessage;
		PlayBGMbase(gameMessage.musicName,gameMessage.isLoop,gameMessage.isExit)	;
		}
}


/// <summary>
/// A component singleton. Instance reuses the component whose Awake last ran, or otherwise creates
/// a new GameObject named after the type.
/// </summary>
public abstract class GameMusicMonoSingleTon<T> : MonoBehaviour where T : GameMusicMonoSingleTon<T>
{
	private static T instance;
	
	public static T Instance
	{
		get
		{
			// Unity's == also treats a destroyed component as null, so a new object is created
			// after the old one is destroyed.
			if (instance == null)
			{
				//创建游戏对象
				GameObject go= new  GameObject (typeof(T).Name);
				instance=go.AddComponent<T>();
			}
			
			return instance;
		}
	}
	
	protected virtual void Awake()
	{
		// AddComponent runs Awake at once, so a new component assigns itself here before Instance
		// returns it.
		instance = this as T;
	}
}

/// <summary>
/// 背景音乐
/// </summary>

public class MusicCommonDefine
{

	public enum Bgm
	{
		bm_login,
		bm_hall,
		ui_bgm_new,
		bm_parachute,
		

	}
	/// <summary>
	/// Its member names match the strings that StopMusicBase checks, "Bgm" and "BattleMusic2".
	/// </summary>
	public enum MusicType
	{
		Bgm=0,
		BattleMusic1,
		BattleMusic2,
		UIMusic

	}
	
	/// <summary>
	/// 战斗中的音效
	/// </summary>
	public enum BattleMusic //1
	{
		
		racing_gold,
		racing_vehicle_start_car_1,
		vehicle_run_car_1,
		vehicle_start_car_2,
		vehicle_run_car_2,
		vehicle_ram_car,
		vehicle_run_airplane_1,
		ui_determine

	}

	public enum UIMusic
	{
		ui_open,
		ui_close,
		ui_determine,
		ui_click,
		ui_gold,
		ui_diamond,
		ui_end,
		ui_win

	}
}
