// Stand-in for the Unity engine: Material. Nothing is drawn; it holds its name, colours, texture,
// texture offset and render queue.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public int renderQueue = 2000;

        // The renderer whose own copy this is, if any.
        internal Renderer owner;

        public Color color
        {
            get { Color c; return colors.TryGetValue("_Color", out c) ? c : Color.white; }
            set { colors["_Color"] = value; }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        // A copy of the shared material (or a blank one) owned by the renderer.
        internal static Material InstanceFor(Material shared, Renderer renderer)
        {
            Material copy = new Material();
            if (shared != null)
            {
                copy.colors = new Dictionary<string, Color>(shared.colors);
                copy.mainTexture = shared.mainTexture;
                copy.mainTextureOffset = shared.mainTextureOffset;
                copy.renderQueue = shared.renderQueue;
                copy.name = shared.name + " (Instance)";
            }
            copy.owner = renderer;
            return copy;
        }
    }
}
