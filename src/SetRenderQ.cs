/*
 * On Awake, sets a render queue, 3100 unless changed in the inspector, on this object's renderer
 * and on every renderer beneath it.
 */
using UnityEngine;

public class SetRenderQ : MonoBehaviour
{
    public int setRendererQ = 3100;

    Renderer myRenderer;
    Renderer[] m_childRenderList;
    void Awake()
    {
        try
        {
            myRenderer = GetComponent<Renderer>();
        }
        catch
        {
        }
        if (null != myRenderer)
        {
            // Reading material gives this renderer its own material instance, so the shared
            // material asset keeps its queue.
            myRenderer.material.renderQueue = setRendererQ;
        }
        m_childRenderList = gameObject.GetComponentsInChildren<Renderer>();
        if (m_childRenderList.Length == 0)
        {
            return ;
        }
        else
        {
            for (int i = 0; i < m_childRenderList.Length; i++)
            {
                m_childRenderList[i].material.renderQueue = setRendererQ;
            }
        }
        
    }
}
