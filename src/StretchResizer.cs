using UnityEngine;

[ExecuteInEditMode]
public class StretchResizer : MonoBehaviour {

    public float times = 1;
    private float lastTimes = 1;
	
	// Update is called once per frame
	void Update ()
    {
       
    }
}
