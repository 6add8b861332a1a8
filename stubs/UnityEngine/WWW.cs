// Stand-in for the Unity engine: WWW. There is no network: a request is done at once and
// reports an error, with empty text.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get { return "Cannot resolve destination host"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public float progress { get { return 1f; } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }
}
