// Stand-in for the Unity engine: Mesh and MeshFilter. Nothing is drawn; a mesh holds its name and UVs.
// Reading MeshFilter.mesh gives the filter its own copy of the shared mesh once, as Unity does.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector2[] uv = new Vector2[0];

        // The filter whose own copy this is, if any.
        internal MeshFilter owner;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || !ReferenceEquals(sharedMesh.owner, this))
                {
                    Mesh copy = new Mesh();
                    if (sharedMesh != null)
                    {
                        copy.name = sharedMesh.name + " Instance";
                        copy.uv = (Vector2[])sharedMesh.uv.Clone();
                    }
                    copy.owner = this;
                    sharedMesh = copy;
                }
                return sharedMesh;
            }
        }
    }
}
