// Stand-in for the Facebook SDK (Facebook.Unity, sign-in and requests): plain. Logged out at the start; Init and
// LogInWithReadPermissions sign in the local player of this data folder: an id made at the first sign-in and a name,
// kept in Application.persistentDataPath (facebook-player.txt); the setting GAME_PLAYER_NAME (environment) gives the
// name, by default "Player" and the id's last four digits. LogOut signs out. AppRequest records what it was asked to
// send and answers through the callback: sent when logged in, an error saying it was not sent when logged out. API
// (graph queries, the code asks only for pictures) is recorded and answers with a small blank picture when logged in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Facebook.Unity
{
    public enum OGActionType { ASKFOR }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public enum HttpMethod { GET }

    public interface IGraphResult : IResult
    {
        UnityEngine.Texture2D Texture { get; }
    }

    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public string UserId { get; private set; }
        public string TokenString { get; private set; }

        internal static void SignIn(string userId)
        {
            CurrentAccessToken = new AccessToken { UserId = userId, TokenString = "token-" + userId };
        }

        internal static void SignOut() { CurrentAccessToken = null; }
    }

    public static class FB
    {
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        // The signed-in player's name, which the game server's stand-in takes as the account's name.
        internal static string UserName { get; private set; }

        public static void Init(InitDelegate onInitComplete = null) { onInitComplete?.Invoke(); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string file = Path.Combine(UnityEngine.Application.persistentDataPath, "facebook-player.txt");
            string[] kept = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            string id = kept.Length > 0 ? kept[0] : "10" + new Random().NextInt64(1000000000000, 9999999999999);
            string name = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
            if (string.IsNullOrEmpty(name)) name = kept.Length > 1 ? kept[1] : "Player " + id.Substring(id.Length - 4);
            Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
            File.WriteAllLines(file, new[] { id, name });
            UserName = name;
            AccessToken.SignIn(id);
            UnityEngine.Debug.Log("[Facebook] signed in " + name + " (" + id + ")");
            callback?.Invoke(new Result(null));
        }

        public static void LogOut()
        {
            AccessToken.SignOut();
            UserName = null;
        }

        public static readonly List<(string Message, OGActionType ActionType, string ObjectId, List<string> To, string Data, string Title)>
            AppRequests = new List<(string, OGActionType, string, List<string>, string, string)>();

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to,
            string data = "", string title = "", Action<IResult> callback = null)
        {
            AppRequests.Add((message, actionType, objectId, to == null ? new List<string>() : to.ToList(), data, title));
            callback?.Invoke(new Result(IsLoggedIn ? null : "Not logged in: the request was not sent."));
        }

        public static readonly List<string> ApiQueries = new List<string>();

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            ApiQueries.Add(query);
            callback?.Invoke(new Result(IsLoggedIn ? null : "Not logged in: the query was not sent."));
        }

        class Result : IGraphResult, ILoginResult
        {
            public Result(string error) { Error = error; }
            public string Error { get; }
            public bool Cancelled { get { return false; } }
            public UnityEngine.Texture2D Texture
            {
                get { return Error == null ? new UnityEngine.Texture2D(70, 70, UnityEngine.TextureFormat.RGBA32, false) : null; }
            }
        }
    }
}
