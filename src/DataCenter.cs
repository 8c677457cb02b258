/*
 * Holds the player's saved values and counts distance during a run. LocalData's two coin setters
 * announce every assignment on the UI Type_Update key, with value 0 meaning Coins and 1 meaning
 * CurCoins. PlayData raises the mileage at most once every 0.1 s while IsBegin is set, and sends
 * each new count on Type_ShowMileage.
 */
using UnityEngine;
using System.Collections.Generic;


public class LocalData
{
	private int coins;
	private int curCoins;
  public int CurMileage;
  public int MaxMileage;
	public int CurCarId ;
	public int CurOperation;
	public bool CurMusicSwitch;

	public string Suuid;  //身份描述信息
	public bool CanResurgence; //是否可以复活
	public int eventindex =1;

    public  List<int> ownedCarList = new List<int>();
    public List<int> ShopCarIdList = new List<int>();

    public LocalData(int initCarid,int initOperation,bool initMusicSwitch,string suuid, int Coins)
  {
		CurCarId = initCarid;
		CurOperation = initOperation;
		Suuid = suuid; 
		CurMusicSwitch = initMusicSwitch;
		// Sets the field, not the property, so building the object raises no Type_Update.
		coins = Coins;
        ownedCarList.Add(CurCarId);
    }
    /// <summary>
    /// Leaves both lists empty but not null, because their field initializers still run.
    /// </summary>
    public LocalData()
    {
        
    }
	public int Coins
	{
		get{ 
			return  coins;
		}
		set{
			// The event fires on every assignment, even when the value has not changed.
			coins = value;     
			GameLogicIntEventMessage msg = new GameLogicIntEventMessage ();
			msg.value = 0;
			GameListenerManager.instance.DispatchEventListener (GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_Update, msg);

		}
	}
	public int CurCoins
	{
		get
		{
			return curCoins;
		}
		set
		{
			curCoins = value;     
			GameLogicIntEventMessage msg = new GameLogicIntEventMessage ();
			msg.value = 1;
			GameListenerManager.instance.DispatchEventListener (GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_Update, msg);
		}

	}
	
}
public class PlayData : MonoBehaviour {
	private int mileage;
    private float timer;
    public int coin;
    /// <summary>
    /// One message object is reused for every dispatch, so a listener that keeps the reference will
    /// see later mileage values.
    /// </summary>
    private GameUIFloatMessage msg = new GameUIFloatMessage();
    public bool IsBegin;

    void FixedUpdate()
    {
        if (IsBegin && Time.time > timer)
        {
            mileage++;
            msg.value = mileage;
            GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_UILOGIC, (int)UILogicEventType.UIEventType.Type_ShowMileage, msg);
            // Counts from the current time, so increments come at least 0.1 s apart, about ten per
            // second at most.
            timer = Time.time + 0.1f;
        }
    }
}
