// Stand-in for UnityEngine.Mesh, MeshFilter and MeshCollider: a mesh keeps its vertices and triangles and works
// out its vertex normals; a filter's mesh is its own, made on first use. Nothing is drawn; a mesh collider
// touches nothing.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])points.Clone(); }
            set { points = (Vector3[])value.Clone(); }
        }

        /// Each vertex's normal: the sum of its triangles' normals (weighted by their areas), normalized.
        public void RecalculateNormals()
        {
            normals = new Vector3[points.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 n = Vector3.Cross(points[b] - points[a], points[c] - points[a]);
                normals[a] += n;
                normals[b] += n;
                normals[c] += n;
            }
            for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
        }
    }

    public class MeshFilter : Component
    {
        Mesh own;

        public Mesh mesh
        {
            get { return own ?? (own = new Mesh { name = name + " Instance" }); }
            set { own = value; }
        }
    }

    public class MeshCollider : Collider
    {
    }
}
