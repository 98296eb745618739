using UnityEngine;
using MyFunction;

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
