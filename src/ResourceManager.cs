/*
 * Wraps Resources loading with a cache keyed by a caller-chosen name rather than the path.
 * LoadResource returns the cached object for a name if present, otherwise loads from the path,
 * logs failures while CheckError is true and records the result; the LoadAll, async and unload
 * helpers pass straight through to Resources without the cache.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 资源管理器
/// </summary>
public class ResourceManager
{
    //存放资源的字典
    static private Dictionary<string, Object> m_dicResource = new Dictionary<string, Object>();
    //是否检查报错
    static public bool CheckError = true;

    //加载资源
    static public T LoadResource<T>(string name, string ResPath) where T : Object
    {
        // Because the key is the name, a later call with the same name returns the cached object
        // whatever path it passes; a cached object of another type casts to null and triggers a
        // fresh load.
        T ret = IsExist(name) as T;
        //不在记录列表中
        if (ret == null)
        {
            ret = Resources.Load(ResPath, typeof(T)) as T;
            if (ret == null && CheckError)
            {
                Debug.LogError(string.Format("Load Resource [{0}]{1} Failed", typeof(T).ToString(), ResPath));
            }
        }
        //添加记录
        AddResource(name, ret);
        return ret;
    }

    static public Object LoadResource(string name, string ResPath, System.Type ResType)
    {
        Object ret = IsExist(name);
        //不在记录列表中
        if (ret == null)
        {
            ret = Resources.Load(ResPath, ResType);

            if (ret == null && CheckError)
            {
                Debug.LogError(string.Format("Load Resource [{0}]{1} Failed", ResType.ToString(), ResPath));
            }
        }
        //添加记录
        AddResource(name, ret);
        return ret;
    }

    //查找是否存在这个资源
    static public Object IsExist(string name)
    {
        if (m_dicResource.ContainsKey(name))
        {
            return m_dicResource[name];
        }
        return null;
    }

    //添加
    static private void AddResource(string name, Object obj)
    {
        // A failed load stores null, and IsExist reports null for it, so the next call for that
        // name tries Resources.Load again; a non-null entry is never replaced.
        if (null != IsExist(name))
            return;
        m_dicResource[name] = obj;
    }

    //加载指定目录下的所有资源
    static public Object[] LoadAllObjResource(string ResPath)
    {
        Object[] objs = Resources.LoadAll(ResPath);
        return objs;
    }

    //加载指定目录下的所有指定类型的资源
    static public T[] LoadAllResource<T>(string ResPath) where T : Object
    {
        T[] objs = Resources.LoadAll<T>(ResPath);
        return objs;
    }

    //异步加载
    static public ResourceRequest LoadResourceAsync<T>(string ResPath) where T : Object
    {
        ResourceRequest ret = Resources.LoadAsync<T>(ResPath);
        if (ret == null && CheckError)
        {
            Debug.LogError(string.Format("Load ResourceAsync [{0}]{1} Failed", typeof(T).ToString(), ResPath));
        }
        return ret;
    }

    //卸载指定资源
    static public void UnLoadAsset(Object obj)
    {
        Resources.UnloadAsset(obj);
    }

}
