/*
 * Shrinks the start size of every child particle system when the screen is narrower than a
 * 1280:720 aspect, and keeps the recorded size otherwise. Awake records each system's initial
 * startSize, including systems on inactive children, so Start always scales from the original
 * value rather than from an already scaled one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParticleScale : MonoBehaviour
{
    class ScaleData
    {
        public ParticleSystem ps;
        public float beginSize;
    }

    private List<ScaleData> scaleDatas;

	void Awake ()
    {
        scaleDatas = new List<ScaleData>();
        var pss = transform.GetComponentsInChildren<ParticleSystem>(true);

        foreach (var item in pss)
        {
            scaleDatas.Add(new ScaleData()
            {
                ps = item,
                beginSize = item.startSize
            });
        }
	}
	
    void Start()
    {
        float beginScale = 1280f / 720f;
        float endScale = Screen.width / (float)Screen.height;

        foreach (var item in scaleDatas)
        {
            // Skips systems destroyed between Awake and Start.
            if(item.ps != null)
            {
                // Example: at 1024x768 the end ratio is 1.333 and the reference is 1.778, so scale
                // is 0.75 and a start size of 2 becomes 1.5.
                if(endScale < beginScale)
                {
                    float scale = endScale / beginScale;
                    item.ps.startSize = item.beginSize * scale;
                }
                else
                {
                    item.ps.startSize = item.beginSize;;
                }
            }
        }
    }
}
