// Stand-in for UnityEngine.Mesh, MeshFilter and MeshCollider: a mesh keeps its vertices; a filter's mesh is its
// own, made on first use. Nothing is drawn; a mesh collider touches nothing.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])points.Clone(); }
            set { points = (Vector3[])value.Clone(); }
        }

        /// Nothing is lit: there are no normals to work out.
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        Mesh own;

        public Mesh mesh
        {
            // This is a new empty mesh named after the object. Unity copies sharedMesh and names
            // the copy after that mesh.
            get { return own ?? (own = new Mesh { name = name + " Instance" }); }
        }
    }

    public class MeshCollider : Collider
    {
    }
}
