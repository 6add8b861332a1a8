// Stand-in for the outside servers the game asks with WWW (the time service, the config host and the
// ranking host): serves their answers over HTTP on 127.0.0.1, on a free port, started on first use.
// WWW reaches them only while LocalServers.Enabled is set (the host's --servers option; tests set it):
// a request for scheme://HOST/PATH?QUERY goes to http://127.0.0.1:PORT/HOST/PATH?QUERY, so the code's
// addresses stay as written. Unset, WWW fails as offline. A path nobody serves answers 404.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class LocalServers
{
    public static bool Enabled;

    static HttpListener listener;
    static int port;

    public static string Address(string url)
    {
        Start();
        Uri uri = new Uri(url);
        return "http://127.0.0.1:" + port + "/" + uri.Host + uri.PathAndQuery;
    }

    static void Start()
    {
        if (listener != null) return;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    static async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string answer = Answer(context.Request.Url.AbsolutePath);
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not Found");
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    static string Answer(string path)
    {
        switch (path)
        {
            case "/www.hko.gov.hk/cgi-bin/gts/time5a.pr": return TimeService.Answer();
            case "/config.example/dreaming-dash/TurntableEdTime": return ConfigService.TurntableEdTime();
            case "/config.example/dreaming-dash/HomepageGiftInfo": return ConfigService.HomepageGiftInfo();
            case "/ranking.example/leaderboard/FB_Globle": return RankingService.GlobalList();
        }
        return null;
    }
}
