/*
 * Holds the player's saved data as a LocalData object and moves it to and from LocalData.json
 * under the streaming assets path using LitJson. FN_GetData loads the data on its first call and
 * falls back to defaults when the file is missing; the LocalDataGet property only returns what is
 * held and loads nothing. FN_AgainSaveData rebuilds the LocalDataSet JSON tree from the held
 * object and then replaces the file with that tree.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class LocalDataManager : Singleton<LocalDataManager>
{
    private LocalData localDataGet;

    /// <summary>
    /// JSON tree shared by loading and saving; saving writes whatever this tree holds.
    /// </summary>
    private JsonData LocalDataSet = new JsonData();

    public int ContinoeAdsBtnTime;

    private string Path = CommonUtilies.GetStreamingAssetsPath() + "/LocalData.json";

    public LocalData LocalDataGet
	{
        get { return localDataGet; }
        set { localDataGet = value; }
	}

    JsonData FN_InitLocalJsonData()
	{
        if (!File.Exists(Path))
        {
            return null;
        }
        string dataString = CommonUtilies.LoadJsonFromFile("/LocalData.json");
        LocalDataSet = JsonMapper.ToObject(dataString);
        return LocalDataSet;
    }

    void FN_Init()
    {
        JsonData datas = FN_InitLocalJsonData();
        localDataGet = FN_JsonTranslationData(datas);
        
    }

    void FN_TranslationSeverData(LocalData data,int type)
    {
        FN_LocalJsonNode(data);
    }

    /// <summary>
    /// Only these six fields and the two lists are written. Each list becomes an array of one-key
    /// objects keyed by position, so an ownedCarList of [3, 7] is stored as [{"0":3},{"1":7}].
    /// </summary>
    JsonData FN_LocalJsonNode(LocalData Data)
	{
        LocalDataSet["Coins"] = Data.Coins;
        LocalDataSet["CurCarId"] = Data.CurCarId;
        LocalDataSet["MaxMileage"] = Data.MaxMileage;
        LocalDataSet["CurOperation"] = Data.CurOperation;
        LocalDataSet["CurMusicSwitch"] = Data.CurMusicSwitch;
        LocalDataSet["Suuid"] = Data.Suuid;
        JsonData OwenedData = new JsonData();
        OwenedData.SetJsonType(JsonType.Array);
        for (int i = 0; i < Data.ownedCarList.Count; i++)
        {
            JsonData JsonIndex = new JsonData();
            JsonIndex[i.ToString()] = Data.ownedCarList[i];
            OwenedData.Add(JsonIndex);
        }
        LocalDataSet["ownedCarList"] = OwenedData;

        JsonData ShopData = new JsonData();
        ShopData.SetJsonType(JsonType.Array);
        for (int i = 0; i < Data.ShopCarIdList.Count; i++)
        {
            JsonData JsonIndex = new JsonData();
            JsonIndex[i.ToString()] = Data.ShopCarIdList[i];
            ShopData.Add(JsonIndex);
        }
        LocalDataSet["ShopCarIdList"] = ShopData;
        return LocalDataSet;
    }

    /// <summary>
    /// Deletes any old file, makes sure the folder exists, then writes LocalDataSet out as JSON
    /// text.
    /// </summary>
    void FN_SaveSeverData()
	{ 
		if (File.Exists(Path))
		{
            File.Delete(Path);
		}
        string temp = Path.Substring(0, Path.LastIndexOf("/"));
        if (!Directory.Exists(Path))
        {
            Directory.CreateDirectory(temp);
        }
        string date_time = LocalDataSet.ToJson();
        File.WriteAllText(Path, date_time);
	}

    LocalData FN_JsonTranslationData(JsonData json)
	{
        if (json == null)
        {
            // With no file, a fresh record is built from CommonDefine defaults and a new value
            // from FN_GetSuuid.
            LocalData localData = new LocalData(CommonDefine.initCarId, (int)CommonDefine.initOperation,CommonDefine.CurMusicSwitch, CommonDefine.FN_GetSuuid(),0);
            return localData;
        }
        LocalData mLocalData = new LocalData();
        mLocalData.Coins = json["Coins"].ValueAsInt();
        mLocalData.CurCarId = json["CurCarId"].ValueAsInt();
        mLocalData.MaxMileage = json["MaxMileage"].ValueAsInt();
        mLocalData.CurOperation = json["CurOperation"].ValueAsInt();
        mLocalData.CurMusicSwitch = json["CurMusicSwitch"].ValueAsBoolean();
        mLocalData.Suuid = json["Suuid"].ValueAsString();
        if (json["ownedCarList"].ValueAsArray() != null)
        {
            for (int i = 0; i < json["ownedCarList"].ValueAsArray().Count; i++)
            {
                // Reads back the one-key layout: entry i is looked up by the key i.ToString(),
                // matching how FN_LocalJsonNode wrote it.
                var Tempjson = json["ownedCarList"][i][i.ToString()].ValueAsInt();
                mLocalData.ownedCarList.Add(Tempjson);
            }
        }
        if (json["ShopCarIdList"].ValueAsArray() != null)
        {
            for (int i = 0; i < json["ShopCarIdList"].ValueAsArray().Count; i++)
            {
                int tempjson = json["ShopCarIdList"].ValueAsArray()[i][i.ToString()].ValueAsInt();
                mLocalData.ShopCarIdList.Add(tempjson);
            }
        }
        return mLocalData;
    }

    public LocalData FN_GetData()
	{
		// Loads only once, and later calls return the same object, so changes made through it are
		// what FN_AgainSaveData saves.
		if (localDataGet == null)
		{
            FN_Init();
        }
        return localDataGet;
	}

    public void FN_AgainSaveData()
    {
        // Reloading and then clearing empties LocalDataSet, so no keys from the file survive
        // beyond those FN_LocalJsonNode writes next.
        if (FN_InitLocalJsonData() != null)
		{
            LocalDataSet.Clear();
		}
        // With nothing loaded, the tree is saved as it stands.
        if (localDataGet != null)
        {
            FN_TranslationSeverData(localDataGet, 1);
        }
        FN_SaveSeverData();
        
    }
}
