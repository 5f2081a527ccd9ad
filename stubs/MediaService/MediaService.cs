// Replacement for the media service that the app reads at https://media-service.example/: serves a data
// folder on loopback (beats/ and files/ as lists and their files, notifications.json as it is), and
// routes the app's requests for that name to it or to the URL in the setting MEDIA_SERVICE_URL.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

public static class MediaService
{
    private static Uri target;

    // Routes the app to MEDIA_SERVICE_URL when it is set, else to a replacement serving the data folder.
    public static void Connect(string data) => Route(Environment.GetEnvironmentVariable("MEDIA_SERVICE_URL") ?? Start(data));

    public static void Route(string url)
    {
        target = new Uri(url);
        WebRequest.RegisterPrefix("https://media-service.example/", new Creator());
    }

    public static string Start(string data) => Listen((url, path) => Answer(data, url, path));

    // Answers each GET on a free loopback port with answer(own URL, path), or 404 where it gives null.
    public static string Listen(Func<string, string, byte[]> answer)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                byte[] body;
                try
                {
                    body = answer(url, context.Request.Url.LocalPath.TrimStart('/'));
                    context.Response.StatusCode = body == null ? 404 : 200;
                }
                catch (Exception e)
                {
                    body = Encoding.UTF8.GetBytes(e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close(body ?? new byte[0], false);
            }
        });
        return url;
    }

    private static byte[] Answer(string data, string url, string path)
    {
        string[] parts = path.Split('/');
        switch (path)
        {
            case "getBeats2.php":
                return List(data, "beats", url);
            case "getFiles2.php":
                return List(data, "files", url);
            case "getNotifications.php":
                return File.ReadAllBytes(Path.Combine(data, "notifications.json"));
        }
        string file = Path.Combine(data, parts[0], parts.Last());
        return parts.Length == 2 && (parts[0] == "beats" || parts[0] == "files") && File.Exists(file) ? File.ReadAllBytes(file) : null;
    }

    // One row per file, then a closing row that is not an item: the app drops the last row.
    private static byte[] List(string data, string folder, string url) =>
        Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Directory.GetFiles(Path.Combine(data, folder)).OrderBy(f => f, StringComparer.Ordinal)
            .Select(f => (object)new { name = Path.GetFileNameWithoutExtension(f), link = url + folder + "/" + Uri.EscapeDataString(Path.GetFileName(f)) })
            .Append(new object())));

    private class Creator : IWebRequestCreate
    {
        public WebRequest Create(Uri uri) => WebRequest.Create(new Uri(target, uri.PathAndQuery.TrimStart('/')));
    }
}
