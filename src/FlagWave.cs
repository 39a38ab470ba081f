/*
 * Moves every vertex of the mesh along sine waves of time each frame, starting from positions
 * captured on the first Update. It then replaces the mesh collider.
 */
using UnityEngine;
 
public class FlagWave : MonoBehaviour
{
    Vector3[] baseVertices;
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
        
        if(baseVertices == null)
            baseVertices = mesh.vertices;
 
        Vector3[] vertices = new Vector3[baseVertices.Length];
        for(int j = 0; j < vertices.Length; j++)
        {
            Vector3 curVertex = baseVertices[j];
            float phase = curVertex.x + curVertex.y + curVertex.z;
            float time = Time.time;
            // Amplitude grows with x, so vertices at x = 0 keep their x and z. The new y is
            // computed rather than added to, and is offset by 0.9 of x + y.
            float amplitude = curVertex.x;
            float ySub = curVertex.x + curVertex.y;
            curVertex.x += Mathf.Sin(time * 1.45f + phase) * amplitude * 0.5f;
            curVertex.y = Mathf.Sin(time * 3.12f + phase) * amplitude - ySub * 0.9f;
            curVertex.z -= Mathf.Sin(time * 2.2f + phase) * amplitude * 0.2f;
            vertices[j] = curVertex;
        }

        mesh.vertices = vertices;
        mesh.RecalculateNormals();

        // DestroyImmediate removes the old collider at once, so the check below adds a fresh
        // trigger collider on every frame.
        DestroyImmediate(GetComponent<MeshCollider>());

        MeshCollider coll = GetComponent<MeshCollider>();
        if (coll == null)
        {
            coll = gameObject.AddComponent<MeshCollider>();
            coll.isTrigger = true;
        }
    }
}
