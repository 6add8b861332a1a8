// Stand-in for the Unity engine: WWW. A request is done from the frame after it was made (as no answer
// comes within the frame that asked). There is no network: it reports an
// error, with empty text, unless LocalServers.Enabled is set (the host's --servers option), in which case
// the request goes to the replacement servers on this machine (stubs/Servers) and carries their answer.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            this.url = url;
            frame = Time.frameCount;
            if (!LocalServers.Enabled) return;
            try
            {
                using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, LocalServers.Address(url))))
                using (MemoryStream body = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(body);
                    bytes = body.ToArray();
                    error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                error = e.Message;
            }
        }

        readonly int frame;
        public string url { get; private set; }
        public bool isDone { get { return Time.frameCount > frame; } }
        public string error { get; private set; } = "Cannot resolve destination host";
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public byte[] bytes { get; private set; } = new byte[0];
        public float progress { get { return 1f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }
}
