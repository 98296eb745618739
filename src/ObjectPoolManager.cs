using UnityEngine;
using System.Collections.Generic;

// 对象池预设信息
[System.Serializable]
public class PoolInfo
{
    public string poolName;
    public GameObject prefab;
    public int poolSize;
    public bool fixedSize;
}

#region 处理贴图对象池的类
/// <summary>
/// 处理贴图对象池的类
/// </summary>
public class TexturePool
{
    string _poolName;

    public TexturePool(string poolName, Texture2D obj)
    {
        _poolName = poolName;
        PoolTex = obj;
    }


    public Texture2D PoolTex { get; set; }

    // 资源释放方法
    public void Release()
    {
        // Destroys the texture asset itself, not only this wrapper, so anything still showing
        // PoolTex loses it.
        UnityEngine.Object.Destroy(PoolTex);
    }
}
#endregion

/// <summary>
/// Pools of inactive copies of a prefab, by pool name. Get hands out an inactive copy, Release
/// takes it back.
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
    private class Pool
    {
        public GameObject prefab;
        public int maxSize;
        public int count;
        public Stack<GameObject> free = new Stack<GameObject>();
    }

    private Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();

    // Makes the pool with initSize copies; it never holds more than maxSize.
    public void CreatePool(string poolName, int initSize, int maxSize, GameObject prefab)
    {
        if (_pools.ContainsKey(poolName))
        {
            return;
        }

        Pool pool = new Pool();
        pool.prefab = prefab;
        pool.maxSize = maxSize;
        _pools.Add(poolName, pool);
        for (int i = 0; i < initSize && i < maxSize; i++)
        {
            pool.free.Push(NewObject(pool));
        }
    }

    // An inactive object of the pool, or null when there is no such pool or all are in use.
    public GameObject Get(string poolName)
    {
        Pool pool;
        if (!_pools.TryGetValue(poolName, out pool))
        {
            return null;
        }

        if (pool.free.Count > 0)
        {
            return pool.free.Pop();
        }

        if (pool.count < pool.maxSize)
        {
            return NewObject(pool);
        }
        return null;
    }

    public void Release(string poolName, GameObject obj)
    {
        Pool pool;
        if (!_pools.TryGetValue(poolName, out pool))
        {
            Destroy(obj);
            return;
        }

        obj.SetActive(false);
        obj.transform.parent = transform;
        pool.free.Push(obj);
    }

    public void ClearAllPool()
    {
        foreach (Pool pool in _pools.Values)
        {
            foreach (GameObject obj in pool.free)
            {
                Destroy(obj);
            }
        }
        _pools.Clear();
    }

    private GameObject NewObject(Pool pool)
    {
        GameObject obj = Instantiate(pool.prefab) as GameObject;
        obj.SetActive(false);
        obj.transform.parent = transform;
        pool.count++;
        return obj;
    }
}
