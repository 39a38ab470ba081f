using UnityEngine;
using brinenor.unity.extension;

public class PlayerPositionAjust : BaseMonoBehaviour
{
    Transform dummy1;
    Transform dummy2;
    // Use this for initialization
    void Start()
    {
        dummy1 = transform.Find("Dummy001");
        dummy2 = transform.Find("Dummy002");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Ajust(Transform p1, Transform p2)
    {
        transform.position = p1.transform.position;
        p1.parent = transform;

    }
}
