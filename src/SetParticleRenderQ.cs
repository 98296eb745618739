/*
 * On Awake, sets the render queue of this object's particle material, and of each active child
 * particle material, to setRendererQ. It also sets this object's own particle sorting order to
 * setSortorder.
 */
using UnityEngine;

public class SetParticleRenderQ : MonoBehaviour {

    public int setRendererQ = 3100;
    public int setSortorder = 0;
    public ParticleSystem[] chileParticleList;

	void Awake () {
        if (gameObject.particleSystem != null)
        {
            // sharedMaterial changes the material asset, so every object that uses it is affected.
            gameObject.particleSystem.renderer.sharedMaterial.renderQueue = setRendererQ;
            gameObject.particleSystem.renderer.sortingOrder = setSortorder;
        }
        // Without true, inactive children are skipped; this object's own system is included again.
        chileParticleList = gameObject.GetComponentsInChildren<ParticleSystem>();
        if (chileParticleList.Length > 0)
        {
            for (int i = 0; i < chileParticleList.Length; i++)
            {
                if (chileParticleList[i] != null &&
                    chileParticleList[i].renderer != null &&
                    chileParticleList[i].renderer.sharedMaterial != null)
                {
                    chileParticleList[i].renderer.sharedMaterial.renderQueue = setRendererQ;

                }
            }
        }
	}

    void Update() { }
}
