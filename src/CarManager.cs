/*
 * Spawns the player's car. FN_Init reads the saved car id from LocalDataManager. FN_CreatCarByType
 * looks up that id's Racing_vehicle row and loads its prefab by the row's resources_scenes key. It
 * then sets the turning speed through CarUserControl.FN_Rest, parents the car to this object and
 * plays the engine start sound. Creation uses the saved id, not the CurCarId property.
 */
using UnityStandardAssets.Vehicles.Car;
using UnityEngine;

public class CarManager : MonoBehaviour
{
    private int curCarId;
    GameObject CurCar;

    public int CurCarId
	{
        get { return curCarId; }
        set { curCarId = value; }
	}

    public void FN_Init()
	{
        FN_CreatCarByType(Singleton<LocalDataManager>.instance.LocalDataGet.CurCarId);
	}

    void FN_CreatCarByType(int id)
	{
        string idKey = ConfigMgr.GetInstance().Racing_vehicle.configs[id].resources_scenes;
        GameObject pos = ResourceManager.LoadResource<GameObject>(idKey, CommonDefine.CarRootPath + idKey);
        CurCar = GameObject.Instantiate(pos);
        CurCar.GetComponent<CarUserControl>().FN_Rest(FN_GetCarDataById(id));
        CurCar.transform.parent = transform;
        // This is set after parenting and through position, not localPosition, so the car starts
        // at world (0, 0, -8) wherever the manager sits.
        CurCar.transform.position = new Vector3(0, 0, -8);

        FN_PlayCarStartMusic();

	}

    void FN_PlayCarStartMusic()
    {
        GameMusicEventMessage msg = new GameMusicEventMessage();
        msg.musicType = MusicCommonDefine.MusicType.BattleMusic1.ToString();
        msg.musicName = MusicCommonDefine.BattleMusic.racing_vehicle_start_car_1.ToString();
        msg.isLoop = false;
        msg.isExit = false;
        // The sound is placed at the manager's position, not at the spawned car.
        msg.musicPos = transform.position;
        GameListenerManager.instance.DispatchEventListener(GameListenerManager.ListenerType.TYPE_GAMELOGIC,
                                                          GameEvent.OnSendCarMove,
                                                          msg);
    }

    Racing_vehicleConfig FN_GetCarDataById(int id)
	{
        return ConfigMgr.GetInstance().Racing_vehicle.configs[id];
	}
}
