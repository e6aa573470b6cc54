// Stand-in for UnityEngine.Application (Unity engine). Paths, the system language and the network come from
// settings (environment variables) with plain defaults:
//   GAME_PERSISTENT_DATA_PATH, GAME_TEMPORARY_CACHE_PATH: folders (default: under the user's local data folder);
//   GAME_SYSTEM_LANGUAGE: a SystemLanguage name (default English);
//   GAME_INTERNET: "online" (default) or "offline". No traffic leaves this machine either way: the process's default
//   web proxy is a small responder on 127.0.0.1 that answers every request (online), or a closed local port (offline).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Application
    {
        static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }

        static string Local(string sub)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TowerPuzzle", sub);
        }

        public static string persistentDataPath { get { return Setting("GAME_PERSISTENT_DATA_PATH", Local("data")); } }
        // as in Unity, the cache folder always exists
        public static string temporaryCachePath { get { return Directory.CreateDirectory(Setting("GAME_TEMPORARY_CACHE_PATH", Local("cache"))).FullName; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Setting("GAME_SYSTEM_LANGUAGE", "English"), true, out lang) ? lang : SystemLanguage.English;
            }
        }

        static bool Online { get { return Setting("GAME_INTERNET", "online") != "offline"; } }

        public static NetworkReachability internetReachability
        {
            get { return Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void OpenURL(string url) { Debug.Log("[open url] " + url); }
        public static void Quit() { EngineHost.Quit(); }

        static TcpListener responder;

        // Points the process's web traffic at this machine, as GAME_INTERNET says.
        internal static void ApplyNetworkSetting()
        {
            int port = 9; // the discard port: nothing listens, the connection is refused
            if (Online)
            {
                if (responder == null)
                {
                    responder = new TcpListener(IPAddress.Loopback, 0);
                    responder.Start();
                    new Thread(Respond) { IsBackground = true }.Start();
                }
                port = ((IPEndPoint)responder.LocalEndpoint).Port;
            }
            var proxy = new WebProxy("http://127.0.0.1:" + port);
            WebRequest.DefaultWebProxy = proxy;
            System.Net.Http.HttpClient.DefaultProxy = proxy;
        }

        static void Respond()
        {
            while (true)
            {
                TcpClient client = responder.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    using (client)
                    using (NetworkStream stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        string request = reader.ReadLine() ?? "";
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        string[] parts = request.Split(' ');
                        string body = "<html><body>" + (parts.Length > 1 ? WebUtility.HtmlEncode(parts[1]) : "") + "</body></html>";
                        byte[] bytes = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " +
                            Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                });
            }
        }
    }

    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28,
        Russian = 30, Spanish = 34, ChineseSimplified = 40
    }
}
