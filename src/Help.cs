/*
 * Loads the help panel prefab and adds it under the UI root, throwing InvalidOperationException if
 * no child is created. Close destroys this script's own object at once.
 */
using UnityEngine;

public class Help : MonoBehaviour {

    void Awake()
    {
    }
    void OnDisable()
    {

    }

    void OnEnable()
    {
    }

    #region public API

	/// <summary>
	/// 显示客服中心信息界面
	/// </summary>
    public static GameObject ShowHelp()
    {
        UIRoot root = UIManager.GetInstance().uiroot;
        GameObject prefab = GameManager.GetResManager().LoadResource("Prefabs/bangzhuPanel") as GameObject;
        GameObject parent = NGUITools.AddChild(root.gameObject, prefab);

        if (parent == null) { throw new System.InvalidOperationException(); }

        return parent;
    }
	
	/// <summary>
	/// 隐藏客服中心信息界面
	/// </summary>
    public void Close()
    {
        DestroyImmediate(gameObject);
    }
    #endregion
}
