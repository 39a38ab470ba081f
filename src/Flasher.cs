/*
 * Makes the first material flash periodically by driving two shader floats. A flash lasts
 * FLASH_TIME seconds; specular then stays at 0 until a TimeAcc interval ends. The first interval
 * is 3 seconds, after which intervals cycle through gap.
 */
using UnityEngine;

public class Flasher : MonoBehaviour {

    private const string FLASH_SHININESS = "_Shininess";
    private const string FLASH_SPEC = "_SpecRange";

    public const float FLASH_TIME = 0.25f;

    private Material material;

    public float flashTime = 0;
    private Vector2 shininessRange = new Vector2(1f, 0f);
    private Vector2 specRange = new Vector2(1.2f, 4f);

    private TimeAcc flashGap = new TimeAcc(3, false);
    int[] gap = 
    {
        3,4,5,5,2,3
    };
    int gapIdx = 0;

	public void Start () {
	    material = GetMaterial();
        Flash();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (material == null)
        {
            material = GetMaterial();
        }

        if (flashTime > 0)
        {
            flashTime -= Time.deltaTime;
            // t falls from 1 to 0 during a flash, so shininess rises from 0 to 1 while spec falls
            // from 4 to 1.2, then scaled by 0.7 to go from 2.8 down to 0.84.
            float t = flashTime/FLASH_TIME;
            float shininess = shininessRange.x + (shininessRange.y - shininessRange.x)*t;
            float spec = specRange.x + (specRange.y - specRange.x)*t;
            spec *= 0.7f;
            material.SetFloat(FLASH_SPEC, spec);
            material.SetFloat(FLASH_SHININESS, shininess);
        }
        else
        {
            material.SetFloat(FLASH_SPEC, 0);
            if (flashGap.Update())
            {
                Flash();
                flashGap.duration = gap[gapIdx];
                gapIdx = (gapIdx+1)%gap.Length;
            }
        }

        
    }

    public void Flash()
    {
        flashTime = FLASH_TIME;
    }

    private Material GetMaterial()
    {
        // materials returns per-renderer copies, so these changes leave the shared material
        // untouched.
        return gameObject.GetComponent<Renderer>().materials[0];
    }
}
