// Stand-in for the Unity engine: textures and sprites, placeholders with a name (missing art).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        // Nothing is drawn, so there is no texture memory to free.
        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
    }
}
