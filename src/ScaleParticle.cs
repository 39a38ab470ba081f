/*
 * Scales a particle effect uniformly at startup. Awake records, in one flat list, each child
 * particle system's start size, plus its renderer's length scale and velocity scale when a
 * renderer is found. Start then sets the transform's scale to ScaleSize and writes each saved
 * value back multiplied by ScaleSize.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScaleParticle : MonoBehaviour
{
    public float ScaleSize = 1.0f;
    /// <summary>
    /// Read back by position, so Start must find the same particle systems in the same order as
    /// Awake did.
    /// </summary>
    private List<float> initialSizes = new List<float>();
	// Use this for initialization
	void Start ()
    {
        //粒子缩放
        gameObject.transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);
        int i = 0;
        ParticleSystem[] particlelist = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem p in particlelist)
        {
            // For example, ScaleSize 2 and a saved start size of 0.5 give 1.0, because the value
            // saved in Awake is used rather than the current one.
            p.startSize = initialSizes[i++] * ScaleSize;
            
            //renderer缩放
            ParticleSystemRenderer particleRenderer = p.GetComponent<ParticleSystemRenderer>();
            if (particleRenderer)
            {
                particleRenderer.lengthScale = initialSizes[i++] * ScaleSize;
                particleRenderer.velocityScale = initialSizes[i++] * ScaleSize;
            }
        }
	}

    void Awake()
    {
        ParticleSystem[] particlelist = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in particlelist)
        {
            initialSizes.Add(p.startSize);

            ParticleSystemRenderer particleRenderer = p.GetComponent<ParticleSystemRenderer>();
            if (particleRenderer)
            {
                initialSizes.Add(particleRenderer.lengthScale);
                initialSizes.Add(particleRenderer.velocityScale);
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
