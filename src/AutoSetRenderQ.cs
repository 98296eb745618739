/*
 * Keeps this object's materials drawing just above a UIWidget by copying that widget's draw-call
 * render queue plus one onto them. Awake caches this object's renderer and every child renderer
 * and particle system. Update recomputes the target each frame but touches materials only when it
 * differs from the last value applied.
 */
using UnityEngine;

public class AutoSetRenderQ : MonoBehaviour 
{
    private int m_renderQueue = 0;
    /// <summary>
    /// Starts at int.MinValue so the first frame that has a draw call always applies the queue.
    /// </summary>
    private int m_oldRenderQueue = int.MinValue;

    public UIWidget widgetBehideMe;

    private Renderer m_renderer;
    private Renderer[] m_childRenderList;
    private ParticleSystem[] m_particleList;

    void Awake() 
    {
        m_renderer = this.renderer;
        // Passing true includes inactive children; the result also holds this object's own
        // renderer.
        m_childRenderList = this.gameObject.GetComponentsInChildren<Renderer>(true);
        m_particleList = this.gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    public void Update() 
    {
        if(null != widgetBehideMe && widgetBehideMe.drawCall != null)
        {
            // For example, a draw-call queue of 3000 gives 3001, so this object draws after the
            // widget.
            m_renderQueue = widgetBehideMe.drawCall.renderQueue + 1;

            if(m_oldRenderQueue != m_renderQueue)
            {                
                SetRenderQueue(m_renderer, m_renderQueue);

                int iLoop = m_childRenderList.Length;
                for(int i = 0; i < iLoop; ++i)
                {
                    SetRenderQueue(m_childRenderList[i], m_renderQueue);
                }

                iLoop = m_particleList.Length;
                for(int i = 0; i < iLoop; ++i)
                {
                    SetParticleRenderQueue(m_particleList[i], m_renderQueue);
                }
            }

            m_oldRenderQueue = m_renderQueue;
        }
    }

    private void SetRenderQueue(Renderer render, int rq)
    {
        if(null != render)
        {
            // Reading materials gives this renderer its own material instances, so other objects
            // using the same asset keep their queue.
            int iMaterialLoop = render.materials.Length;
            for(int i = 0; i < iMaterialLoop; ++i)
            {
                Material mat = render.materials[i];
                if(mat.renderQueue != rq)
                {
                    mat.renderQueue = rq;
                }
            }
        }
    }

    private void SetParticleRenderQueue(ParticleSystem particle, int rq)
    {
        if(null != particle)
        {
            // sharedMaterial changes the material asset itself, so every user of it gets this
            // queue.
            particle.renderer.sharedMaterial.renderQueue = rq;
        }
    }
}
