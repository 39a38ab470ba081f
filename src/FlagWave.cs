using UnityEngine;
 
public class FlagWave : MonoBehaviour
{
    Vector3[] baseHeight;
    public float scale = 1f;
    public float speed = 2f;
    public bool useOriginal = true;
 
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update () 
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        
        if(baseHeight == null)
            baseHeight = mesh.vertices;
 
        Vector3[] vertices = new Vector3[baseHeight.Length];
        for(int j = 0; j < vertices.Length; j++)
        {
            Vector3 vertex = baseHeight[j];
            Vector3 curVertex = vertex;
            float xy = curVertex.x + curVertex.y + curVertex.z;
            float time = Time.time;
            float amplitude = curVertex.x;
            float ySub = curVertex.x + curVertex.y;
            curVertex.x += Mathf.Sin(time * 1.45f + xy) * amplitude * 0.5f;
            curVertex.y = Mathf.Sin(time * 3.12f + xy) * amplitude - ySub * 0.9f;
            curVertex.z -= Mathf.Sin(time * 2.2f + xy) * amplitude * 0.2f;
            vertices[j] = curVertex;
        }

        mesh.vertices = vertices;
        mesh.RecalculateNormals();

        DestroyImmediate(GetComponent<MeshCollider>());

        MeshCollider coll = GetComponent<MeshCollider>();
        if (coll == null)
        {
            coll = gameObject.AddComponent<MeshCollider>();
            coll.isTrigger = true;
        }
    }
}
