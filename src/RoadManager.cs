/*
 * Builds an endless track from pooled road pieces laid end to end. FN_Init must run first: it sets
 * Instance, reads the way and difficulty tables, and takes the queue limits from global entries 9
 * and 8. FN_Rest places a start object at the origin, fills RoadQue with CreatLowerLimit configs,
 * and creates and joins a piece for each. Each RoadColliderEnter trigger then calls
 * FN_DynamicCreate, which drops the oldest config, picks a successor allowed by both nextID and
 * the current difficulty, and joins it at the last piece's Stern. Game over clears both queues and
 * releases every spawned object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//道路管理类
public class RoadManager : MonoBehaviour
{
    //存储Id道路表
    Dictionary<int, Racing_wayConfig> RoadDir;
    //难度
    Dictionary<int, Racing_difficultyConfig> DiffDir;
    //当前实例
    public static RoadManager Instance;
    //刷新上限
    int CreatUpperLimit;
    //刷新下限
    int CreatLowerLimit;
    //上一个id
    int LastRoadId;
    //用队列存储道路的信息
    Queue<Racing_wayConfig> RoadQue = new Queue<Racing_wayConfig>();
    /// <summary>
    /// Holds the last chosen config. FN_RoadQueAdd picks the next piece from its nextID, so this
    /// field carries the chain across FN_InitRoadQue and every later FN_ChangeRoadData.
    /// </summary>
    Racing_wayConfig data = new Racing_wayConfig();
    GameObject road;
    /// <summary>
    /// The world position where the next piece goes. FN_JointRoad moves it to each new piece's
    /// Body/Stern.
    /// </summary>
    Vector3 thisJojintPoint = new Vector3();

    //挂载道路预制体队列
    Queue<GameObject> roadMoudeQueue = new Queue<GameObject>();
    /// <summary>
    /// This list also receives roadblocks from FN_CreatRoadblock, so FN_RestGold returns both gold
    /// and roadblocks to the pool.
    /// </summary>
    public List<GameObject> goldQueue = new List<GameObject>();
    public void FN_Init()
    {
        //注册监听
        GameListenerManager.instance.AddEventListener(
                GameListenerManager.ListenerType.TYPE_GAMELOGIC,
                (int)(eGameLogicEvent.GameOver), FN_GameOver);
        // Instance is set only here, so the road triggers that call FN_DynamicCreate work only
        // after FN_Init has run.
        Instance = this;
        //创建表
        RoadDir = ConfigMgr.GetInstance().Racing_way.configs;
        //获取难度路径表
        DiffDir = ConfigMgr.GetInstance().Racing_difficulty.configs;
        //获取刷新道路上下限
        CreatUpperLimit = ConfigMgr.GetInstance().Racing_global.configs[9].value;
        CreatLowerLimit = ConfigMgr.GetInstance().Racing_global.configs[8].value;
    }
    public void FN_Rest()
    {
        //初始化地板
        GameObject parint = ResourceManager.LoadResource<GameObject>("Road", CommonDefine.RoadRootPath + "Road");
        // The start object is instantiated, not taken from the pool. FN_GameObjectHandler
        // recognises it by the name Road(Clone) and destroys it instead of returning it.
        road = GameObject.Instantiate<GameObject>(parint);
        road.transform.parent = this.transform;
        road.transform.position = Vector3.zero;
        roadMoudeQueue.Enqueue(road);
        thisJojintPoint = Vector3.zero;
        //初始化道路队列
        FN_InitRoadQue();
        //创建道路
        FN_InitRoad();
    }
    //销毁监听
    private void OnDestroy()
    {
        GameListenerManager.instance.RemoveEventListener(
              GameListenerManager.ListenerType.TYPE_GAMELOGIC,
                (int)(eGameLogicEvent.GameOver), FN_GameOver);
    }
    void FN_GameOver(GameEventMessage msg)
    {
        FN_GameEnd();
    }

    //游戏结束
    void FN_GameEnd()
    {
        RoadQue.Clear();
      
        FN_RestGold();
        FN_AllChildrenReturnPool();
        // Sets global entry 18 to 30 in the shared table for the next run. FN_CreatRoadblock uses
        // this entry as its spawn threshold.
        ConfigMgr.GetInstance().Racing_global.configs[18].value = 30;
    }

    void FN_RestGold()
    {
        int count = goldQueue.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            GameObjectPool.GameObjectPoolInstance.FN_Return(goldQueue[i]);
            goldQueue.RemoveAt(i);

        }
    }


    void FN_AllChildrenReturnPool()
    {
        int count = this.roadMoudeQueue.Count;
        for (int i = 0; i < count; i++)
        {
            FN_GameObjectHandler();
        }
    }

    void FN_GameObjectHandler()
    {
        // Works on the oldest placed object. Peek throws on an empty queue, so callers invoke this
        // only while roadMoudeQueue has items.
        string name = roadMoudeQueue.Peek().name;
        if (name == "Road(Clone)")
        {
            Destroy(roadMoudeQueue.Dequeue());
            return;
        }
        //再确认是否携带金币
        if (roadMoudeQueue.Peek().transform.Find("GoldParent").childCount > 0)
        {
            // The loop stops only when Find no longer finds a Type_GoldIcon child, so it depends
            // on FN_Return taking the object out of GoldParent.
            while (roadMoudeQueue.Peek().transform.Find("GoldParent/Type_GoldIcon") != null)
            {
                //获取金币
                GameObject tempChild = roadMoudeQueue.Peek().transform.Find("GoldParent/Type_GoldIcon").gameObject;
                //金币回收
                GameObjectPool.GameObjectPoolInstance.FN_Return(tempChild);
                goldQueue.Remove(tempChild);
            }
        }
        //障碍回收
        Transform block;
        while ((block = roadMoudeQueue.Peek().transform.Find("RoadParent/Type_Roadblock")) != null)
        {
            GameObjectPool.GameObjectPoolInstance.FN_Return(block.gameObject);
            goldQueue.Remove(block.gameObject);
        }
        //回收
        GameObjectPool.GameObjectPoolInstance.FN_Return(roadMoudeQueue.Dequeue());
    }
    //初始化道路
    void FN_InitRoad()
    {
        for (int i = 0; i < RoadQue.ToArray().Length; i++)
        {
            //拿出队列中的信息传到生成函数
            GameObject road = FN_CreatRoad(RoadQue.ToArray()[i]);
            //拼接道路
            FN_JointRoad(road);
        }
    }
    //拼接道路
    void FN_JointRoad(GameObject gameObject)
    {
        //设置挂载点
        gameObject.transform.parent = this.transform;
        // FN_CreatRoad has already set the rotation through Road.FN_Init, so the Stern position
        // read next reflects both this placement and the piece's angle. The next piece therefore
        // starts where this one ends.
        gameObject.transform.position = thisJojintPoint;
        //更换现在的拼接点
        thisJojintPoint = gameObject.transform.Find("Body/Stern").transform.position;
        roadMoudeQueue.Enqueue(gameObject);
    }

    //生成道路
    GameObject FN_CreatRoad(Racing_wayConfig data)
    {
        GameObject newGame;
        //获取类型
        GameObjectType type;
        // Maps the config id to a pool type, with several ids sharing one prefab. For example, id
        // 7 gives Type_bigBendtRoad, and any id outside 1 to 35 falls to Type_Init.
        if (data.id == 1 || data.id == 2)
        {
            type = GameObjectType.Type_straightRoad;
        }
        else if (data.id == 3)
        {
            type = GameObjectType.Type_AnotherStraightRoad;
        }
        else if (data.id == 5 || data.id == 6)
        {
            type = GameObjectType.Type_AnotherBigBendtRoad;
        }
        else if (data.id == 4 || data.id == 7)
        {
            type = GameObjectType.Type_bigBendtRoad;
        }
        else if (data.id == 9 || data.id == 10)
        {
            type = GameObjectType.Type_AnotherSmallBendtRoad;
        }
        else if (data.id == 8 || data.id == 11)
        {
            type = GameObjectType.Type_smallBendtRoad;
        }
        else if (data.id == 12 || data.id == 13)
        {
            type = GameObjectType.Type_Circle;
        }
        else if (data.id == 14 || data.id == 15)
        {
            type = GameObjectType.Type_AnotherCircle;
        }
        else if (data.id == 16 || data.id == 17)
        {
            type = GameObjectType.Type_Hover;
        }
        else if (data.id == 18 || data.id == 19)
        {
            type = GameObjectType.Type_AnotherHover;
        }
        else if (data.id == 20 || data.id == 23 || data.id == 24)
        {
            type = GameObjectType.Type_OtherStraightRoad;
        }
        else if (data.id == 21 || data.id == 22 || data.id == 25)
        {
            type = GameObjectType.Type_AnotherOtherStraightRoad;
        }
        else if (data.id == 26 || data.id == 27)
        {
            type = GameObjectType.Type_SmallHoverHead;
        }
        else if (data.id == 28 || data.id == 29)
        {
            type = GameObjectType.Type_AnotherSmallHoverHead;
        }
        else if (data.id == 30 || data.id == 32)
        {
            type = GameObjectType.Type_AnotherVerySmallCurve;
        }
        else if (data.id == 31 || data.id == 33)
        {
            type = GameObjectType.Type_VerySmallCurve;
        }
        else if (data.id == 34)
        {
            type = GameObjectType.Type_Smallsemicircle;
        }
        else if (data.id == 35)
        {
            type = GameObjectType.Type_AnotherSmallsemicircle;
        }
        else
        {
            type = GameObjectType.Type_Init;
        }
        // The pooled object must carry a Road component and children named GoldPostion and
        // RoadBlock.
        newGame = GameObjectPool.GameObjectPoolInstance.FN_Get(type);
        //进行基础道路初始化操作
        newGame.GetComponent<Road>().FN_Init(data);
        //生成金币
        FN_CreatGoldIcon(newGame.transform.Find("GoldPostion").gameObject);
        //生成障碍
        FN_CreatRoadblock(newGame.transform.Find("RoadBlock").gameObject);
        return newGame;
    }
    //生成金币道具
    void FN_CreatGoldIcon(GameObject parent)
    {
        // Integer Random.Range excludes its maximum, so rate runs from 0 to 99. With entry 11 at
        // 20, gold spawns when rate is 0 to 25, a 26 in 100 chance.
        int rate = Random.Range(0, 100);
        int creat = ConfigMgr.GetInstance().Racing_global.configs[11].value;
        if (rate >= 0 && rate <= creat + 5)
        {
            int num = Random.Range(1, 2);
            for (int i = 0; i < num; i++)
            {
                GameObject gameObject = FN_CreatGold();
                // rand runs from 1 to the child count and is used as a child's name, so position
                // children must be named 1, 2, 3 and so on. The item is parented under the sibling
                // GoldParent, where FN_GameObjectHandler looks for it.
                int rand = Random.Range(1, parent.transform.childCount + 1);
                gameObject.transform.parent = parent.transform.parent.Find("GoldParent");
                gameObject.transform.position = parent.transform.Find(rand.ToString()).position;
                goldQueue.Add(gameObject);
            }
        }
        else
            {
            return;
            }
       

    }
    //生成障碍物
    void FN_CreatRoadblock(GameObject parent)
    {
        // Roadblocks appear only once the current mileage reaches global entry 17.
        if (Singleton<LocalDataManager>.instance.LocalDataGet.CurMileage >= ConfigMgr.GetInstance().Racing_global.configs[17].value)
        {
            int rate = Random.Range(0, 100);
            int creat = ConfigMgr.GetInstance().Racing_global.configs[18].value;
            // creat already equals entry 18, so the clamp changes it only when entry 20 is lower,
            // giving the smaller of the two. With 30 and 50, a roadblock spawns for rate 0 to 30,
            // a 31 in 100 chance.
            creat = Mathf.Clamp(creat, ConfigMgr.GetInstance().Racing_global.configs[18].value
                , ConfigMgr.GetInstance().Racing_global.configs[20].value);
            if (rate >= 0 && rate <= creat)
            {
                int num = Random.Range(1, 2);
                for (int i = 0; i < num; i++)
                {
                    GameObject gameObject = FN_CreatRoadblock();
                    int rand = Random.Range(1, parent.transform.childCount + 1);
                    gameObject.transform.parent = parent.transform.parent.Find("RoadParent");
                    gameObject.transform.position = parent.transform.Find(rand.ToString()).position;
                    goldQueue.Add(gameObject);
                }
            }
            else
            {
                return;
            }
        }
            else
            {
            return;
        }
    }
    //生成金币
    GameObject FN_CreatGold()
    {
        return GameObjectPool.GameObjectPoolInstance.FN_Get(GameObjectType.Type_GoldIcon);
    }
    //生成障碍
    GameObject FN_CreatRoadblock()
    {
        return GameObjectPool.GameObjectPoolInstance.FN_Get(GameObjectType.Type_Roadblock);
    }
    //动态创建道路
    public void FN_DynamicCreate()
    {
        FN_ChangeRoadData();
    }
    //初始化道路信息队列
    void FN_InitRoadQue()
    {
        
        // The first two entries are always config 1. Each later entry is chosen by FN_RoadQueAdd
        // from the one before, so a limit of 5 gives 1, 1 and three chained picks.
        for (int i = 0; i < CreatLowerLimit; i++)
        {
            if (i == 0 || i == 1)
            {
                data = RoadDir[1];
                RoadQue.Enqueue(data);
            }
            else
            {
                data = FN_RoadQueAdd(data);
                RoadQue.Enqueue(data);
            }
        }
    }
    //添加之后队列的数据
    Racing_wayConfig FN_RoadQueAdd(Racing_wayConfig data)
    {
        //创建一个存储可刷新节点的一个数组
        List<int> next = new List<int>();
        //把nextId的数据加入，nextId数组中是下一个节点more的节点id
        next.AddRange(data.nextID);
        // If this piece's id equals the id passed on the previous call, that id is dropped from
        // the candidates. A piece that lists itself in nextID is therefore not chosen a third time
        // in a row.
        if (data.id == LastRoadId)
        {
            next.Remove(LastRoadId);
        }
        LastRoadId = data.id;
        //获取当前里程的难度
        int id = FN_ReturnCurDifficulty(Singleton<LocalDataManager>.instance.LocalDataGet.CurMileage);
        // Candidates are the nextID ids that the current difficulty row also allows. For example,
        // nextID 2, 3, 4 against wayID 1, 3, 4, 5 leaves 3 and 4, and one is picked at random. The
        // tables must keep this intersection non-empty.
        List<int> diff = new List<int>();
        diff.AddRange(DiffDir[id].wayID);
        //找到当前里程对应的数据字段
        List<int> findId = next.Intersect(diff).ToList();

        //随机
        int rang = Random.Range(0, findId.Count);
        return FN_FindByIdToRacConFig(findId[rang]);
    }
    int FN_ReturnCurDifficulty(int curMileage)
    {
        // Difficulty ids must run from 1 to Count. Row i covers mileage from row i-1's length up
        // to its own, and row 1 starts at 0; both ends are inclusive. With lengths 100 and 300,
        // mileage 100 gives 1, 250 gives 2, and 400 gives -1.
        for (int i = 1; i <= DiffDir.Count; ++i)
        {
            int start = i - 1 == 0 ? 0 : DiffDir[i - 1].length;
            int end = DiffDir[i].length;
            if (curMileage >= start && curMileage <= end)
                return i;
        }
        return -1;
    }

    //减少一次队列，超过上限时回收一次
    void FN_DeletRoadQue()
    {
        // Drops the oldest config. It returns the oldest placed object only when more than
        // CreatUpperLimit exist, and at most one per call.
        RoadQue.Dequeue();
        if (roadMoudeQueue.Count > CreatUpperLimit)
        {
            FN_GameObjectHandler();
        }

    }
    //在表里面找到单个对应的id
    Racing_wayConfig FN_FindByIdToRacConFig(int id)
    {

        return RoadDir[id];
    }

    //改变道路数据
    void FN_ChangeRoadData()
    {
        // Trimming first keeps RoadQue at CreatLowerLimit entries. Choosing from the current data
        // before replacing it keeps the chain unbroken.
        FN_DeletRoadQue();
        data = FN_RoadQueAdd(data);
        FN_JointRoad(FN_CreatRoad(data));
        RoadQue.Enqueue(data);

    }

}
