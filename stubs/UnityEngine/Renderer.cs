// Stand-in for the Unity engine: renderers. Nothing is drawn; a renderer holds whether it is enabled
// and its materials. Reading `material(s)` gives the renderer its own copies of its shared materials
// once (named "X (Instance)"), which it then shares, as Unity does; a renderer with no material gets a
// blank one (missing art).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public Material material
        {
            get { return materials[0]; }
        }

        public Material[] materials
        {
            get
            {
                Material[] own = new Material[sharedMaterials.Length == 0 ? 1 : sharedMaterials.Length];
                for (int i = 0; i < own.Length; i++)
                {
                    Material shared = i < sharedMaterials.Length ? sharedMaterials[i] : null;
                    own[i] = shared != null && ReferenceEquals(shared.owner, this) ? shared : Material.InstanceFor(shared, this);
                }
                sharedMaterials = own;
                return (Material[])own.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }
}
