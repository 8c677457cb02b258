/*
 * Lazily creates one shared holder for the racing config tables; the first GetInstance builds it,
 * and Init constructs and loads each table in turn.
 */
using UnityEngine;

public class ConfigMgr
{
    private static ConfigMgr mInstance = null;

    public Racing_difficultyConfigTable Racing_difficulty;
	public Racing_eventConfigTable Racing_event;
	public Racing_globalConfigTable Racing_global;
	public Racing_languageConfigTable Racing_language;
	public Racing_vehicleConfigTable Racing_vehicle;
	public Racing_wayConfigTable Racing_way;

	public static ConfigMgr GetInstance()
    {
        if (mInstance == null)
        {
            // The instance is stored before Init runs, so a GetInstance call made during a table's
            // Load gets this instance with the later tables still null.
            mInstance = new ConfigMgr();
            mInstance.Init();
        }
        return mInstance;
    }

    public void Init()
    {
        Racing_difficulty = new Racing_difficultyConfigTable();
		Racing_difficulty.Load();
		Racing_event = new Racing_eventConfigTable();
		Racing_event.Load();
		Racing_global = new Racing_globalConfigTable();
		Racing_global.Load();
		Racing_language = new Racing_languageConfigTable();
		Racing_language.Load();
		Racing_vehicle = new Racing_vehicleConfigTable();
		Racing_vehicle.Load();
		Racing_way = new Racing_wayConfigTable();
		Racing_way.Load();
	}

}
