/*
 * Keeps reusable game objects in one queue per GameObjectType, under a single pool component
 * created on first access. FN_OnInit loads one prefab per type into a lookup table; FN_Get hands
 * out a queued object if one is waiting, or instantiates the type's prefab and names it after the
 * type. FN_Return parses that name back into the type, queues the object, parents it under the
 * pool and deactivates it, so an object's name must stay unchanged while it is in use. FN_OnInit
 * has to run before any FN_Get that needs a fresh instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏对象池类
/// </summary>
public class GameObjectPool : MonoBehaviour
{
    /// <summary>
    /// Backing field for GameObjectPoolInstance; stays null until the property first runs.
    /// </summary>
    static GameObjectPool gameObjectPool;

    /// <summary>
    ///装载对象的字典
    /// </summary>
    Dictionary<GameObjectType, UnityEngine.Object> ParentPool;

    /// <summary>
    /// -对象池，由数据结构队列加字典组成
    /// </summary>
    static Dictionary<GameObjectType, Queue<GameObject>> pool;

    // 单件对象池
    public static GameObjectPool GameObjectPoolInstance
    {
        get
        {
            // Creates a host object on first access; AddComponent runs Awake at once, so both
            // dictionaries exist before the instance is returned.
            if (gameObjectPool == null)
            {
                GameObject o = new GameObject("GameObjectPool");
                gameObjectPool = o.AddComponent<GameObjectPool>();
            }

            return gameObjectPool;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Prefab per type, filled by FN_OnInit; FN_Get indexes it directly, so a type never
        // registered there throws KeyNotFoundException when its queue is empty.
        ParentPool = new Dictionary<GameObjectType, UnityEngine.Object>();
        // The queues are static but rebuilt here, so a new pool component starts with no queued
        // objects.
        pool = new Dictionary<GameObjectType, Queue<GameObject>>();
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    public void FN_OnInit()
    {
        //直路
        ParentPool[GameObjectType.Type_straightRoad] = ResourceManager.LoadResource<GameObject>("way_vertical_x1_a", CommonDefine.RoadRootPath + "way_vertical_x1_a");
        // Road shapes come in pairs of types mapped to variant prefabs, and each type keeps its
        // own queue.
        ParentPool[GameObjectType.Type_AnotherStraightRoad] = ResourceManager.LoadResource<GameObject>("way_vertical_x1_b", CommonDefine.RoadRootPath + "way_vertical_x1_b");
        //比直路短的直路
        ParentPool[GameObjectType.Type_OtherStraightRoad] = ResourceManager.LoadResource<GameObject>("way_vertical_xs_a", CommonDefine.RoadRootPath + "way_vertical_xs_a");
        ParentPool[GameObjectType.Type_AnotherOtherStraightRoad] = ResourceManager.LoadResource<GameObject>("way_vertical_xs_b", CommonDefine.RoadRootPath + "way_vertical_xs_b");
        //大弯道
        ParentPool[GameObjectType.Type_bigBendtRoad] = ResourceManager.LoadResource<GameObject>("way_bigCurve_b", CommonDefine.RoadRootPath + "way_bigCurve_b");
        ParentPool[GameObjectType.Type_AnotherBigBendtRoad] = ResourceManager.LoadResource<GameObject>("way_bigCurve_a", CommonDefine.RoadRootPath + "way_bigCurve_a");
        //小弯道
        ParentPool[GameObjectType.Type_smallBendtRoad] = ResourceManager.LoadResource<GameObject>("way_smallCurve_b", CommonDefine.RoadRootPath + "way_smallCurve_b");
        ParentPool[GameObjectType.Type_AnotherSmallBendtRoad] = ResourceManager.LoadResource<GameObject>("way_smallCurve_a", CommonDefine.RoadRootPath + "way_smallCurve_a");
        //之字形路段
        ParentPool[GameObjectType.Type_Circle] = ResourceManager.LoadResource<GameObject>("way_CircleHead_a", CommonDefine.RoadRootPath + "way_CircleHead_a");
        ParentPool[GameObjectType.Type_AnotherCircle] = ResourceManager.LoadResource<GameObject>("way_CircleHead_b", CommonDefine.RoadRootPath + "way_CircleHead_b");
        //长半圆路段
        ParentPool[GameObjectType.Type_Hover] = ResourceManager.LoadResource<GameObject>("way_HoverHead_a", CommonDefine.RoadRootPath + "way_HoverHead_a");
        ParentPool[GameObjectType.Type_AnotherHover] = ResourceManager.LoadResource<GameObject>("way_HoverHead_b", CommonDefine.RoadRootPath + "way_HoverHead_b");
        //非常长非常小的S弯
        ParentPool[GameObjectType.Type_VerySmallCurve] = ResourceManager.LoadResource<GameObject>("way_verySmallCurve_a", CommonDefine.RoadRootPath + "way_verySmallCurve_a");
        ParentPool[GameObjectType.Type_AnotherVerySmallCurve] = ResourceManager.LoadResource<GameObject>("way_verySmallCurve_b", CommonDefine.RoadRootPath + "way_verySmallCurve_b");
        //小半圆路段
        ParentPool[GameObjectType.Type_SmallHoverHead] = ResourceManager.LoadResource<GameObject>("way_smallHoverHead_a", CommonDefine.RoadRootPath + "way_smallHoverHead_a");
        ParentPool[GameObjectType.Type_AnotherSmallHoverHead] = ResourceManager.LoadResource<GameObject>("way_smallHoverHead_b", CommonDefine.RoadRootPath + "way_smallHoverHead_b");
        //小半圆路套直路
        ParentPool[GameObjectType.Type_Smallsemicircle] = ResourceManager.LoadResource<GameObject>("way_Smallsemicircle_a", CommonDefine.RoadRootPath + "way_Smallsemicircle_a");
        ParentPool[GameObjectType.Type_AnotherSmallsemicircle] = ResourceManager.LoadResource<GameObject>("way_Smallsemicircle_b", CommonDefine.RoadRootPath + "way_Smallsemicircle_b");
        //障碍物
        ParentPool[GameObjectType.Type_RoadblockOne] = ResourceManager.LoadResource<GameObject>("scp_ep_traffic_cone_01", CommonDefine.RoadBackRootPath + "scp_ep_traffic_cone_01");
        // These two cone prefabs are also what FN_Get picks between when asked for Type_Roadblock,
        // which has no prefab of its own here.
        ParentPool[GameObjectType.Type_RoadblockTwo] = ResourceManager.LoadResource<GameObject>("scp_ep_traffic_cone_03", CommonDefine.RoadBackRootPath + "scp_ep_traffic_cone_03");
		//Effect
		ParentPool[GameObjectType.Type_Effect] = ResourceManager.LoadResource<GameObject>("eff_zaijubaozha", CommonDefine.EffectRootPath + "eff_zaijubaozha");
		//金币页面
		ParentPool[GameObjectType.Type_GoldIcon] = ResourceManager.LoadResource<GameObject>("Gold_new", CommonDefine.GoldRootPath + "Gold_new");

    }

    /// <summary>
    /// -从对象池中提取/取得游戏对象
    /// -如若池中无所需的游戏对象，则会依类型实体化游戏对象，并将其添加到对象池中
    /// </summary>
    /// <param name="Type">类型</param>
    /// <param name="position">位置</param>
    /// <param name="rotation">旋转</param>
    /// <returns>游戏对象</returns>
    public GameObject FN_Get(GameObjectType Type, Vector3 position, Quaternion rotation)
    {
        // Type_all is refused with null, so callers must handle a null return.
        if (Type == GameObjectType.Type_all)
        {
            return null;
        }

        GameObject o;

        // A queued object is reused before any new one is made; it is reactivated because
        // FN_Recycle deactivated it.
        if (pool.ContainsKey(Type) && pool[Type].Count > 0)
        {
            Queue<GameObject> objects = pool[Type];
            o = objects.Dequeue();
            o.SetActive(true);
        }
        else
        {
            if (Type == GameObjectType.Type_Roadblock)
            {
                // The integer overload of Random.Range excludes its upper bound, so index is 1 or
                // 2, giving each cone prefab an even chance.
                int index = UnityEngine.Random.Range(1, 3);
                if (index == 1)
                {
                    o = Instantiate(ParentPool[GameObjectType.Type_RoadblockOne]) as GameObject;
                }
                else
                {
                    o = Instantiate(ParentPool[GameObjectType.Type_RoadblockTwo]) as GameObject;
                }
            }
            else
            {
                o = Instantiate(ParentPool[Type]) as GameObject;
            }

            // Naming the instance after the requested type lets FN_Recycle parse it back; a
            // Type_Roadblock instance is named Type_Roadblock, so both cone variants later share
            // that one queue.
            o.name = Type.ToString();
        }

        // Placement is applied to reused and new objects alike.
        o.transform.position = position;
        o.transform.rotation = rotation;

        return o;

    }


    /// <summary>
    /// Same lookup as the overload above, but it logs on Type_all and detaches the object from its
    /// parent instead of placing it.
    /// </summary>
    public GameObject FN_Get(GameObjectType Type)
    {
        if (Type == GameObjectType.Type_all)
        {
            Debug.Log("提取出错"); 
            return null;
        }

        GameObject o;

        if (pool.ContainsKey(Type) && pool[Type].Count > 0)
        {
            Queue<GameObject> objects = pool[Type];
            o = objects.Dequeue();
            o.SetActive(true);
        }
        else
        {
            if (Type == GameObjectType.Type_Roadblock)
            {
                int index = UnityEngine.Random.Range(1, 3);
                if (index == 1)
                {
                    o = Instantiate(ParentPool[GameObjectType.Type_RoadblockOne]) as GameObject;
                }
                else
                {
                    o = Instantiate(ParentPool[GameObjectType.Type_RoadblockTwo]) as GameObject;
                }
            }
            else
            {
                o = Instantiate(ParentPool[Type]) as GameObject;
            }

            o.name = Type.ToString();
        }
        // Detaching moves a reused object out from under the pool, where FN_Recycle parented it.
        o.transform.parent = null;

        return o;

    }

    /// <summary>
    /// 将游戏对象归还给对象池
    /// </summary>
    /// <param name="o">游戏对象</param>
    public GameObject FN_Return(GameObject o)
    {
        // A null object is ignored and yields null rather than reaching FN_Recycle.
        if (null == o)
        {
            return null;
        }

        return FN_Recycle(o);

    }

    /// <summary>
    /// 将游戏对象回收到池中
    /// </summary>
    /// <param name="o">游戏对象</param>
    /// <returns></returns>
    private GameObject FN_Recycle(GameObject o)
    {
        // Enum.Parse throws ArgumentException when the name is not exactly a GameObjectType
        // member, for example an object renamed after FN_Get or one not made by this pool.
        GameObjectType Type = (GameObjectType)Enum.Parse(typeof(GameObjectType), o.name);
        if (Type == GameObjectType.Type_all)
        {
            return null;
        }
        // A type's queue is created the first time one of its objects comes back, which is why
        // FN_Get checks ContainsKey before reading a queue.
        if (pool.ContainsKey(Type))
        {
            Queue<GameObject> objects = pool[Type];
            objects.Enqueue(o);
        }
        else
        {
            pool[Type] = new Queue<GameObject>();
            pool[Type].Enqueue(o);
        }

        // Parenting under the pool and deactivating keeps returned objects out of play until
        // FN_Get reactivates them.
        o.transform.parent = transform;
        o.SetActive(false);
        return o;
    }

    void OnDestroy()
    {
        // Clearing the static queues drops references to the pooled objects, which are children of
        // this host and go away with it.
        pool.Clear();
        ParentPool.Clear();
    }


}
