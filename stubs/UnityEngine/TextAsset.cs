// Stand-in for the Unity engine: TextAsset, a text file loaded through Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        public byte[] bytes { get; private set; }

        internal TextAsset(string text, byte[] bytes)
        {
            this.text = text;
            this.bytes = bytes;
        }
    }
}
