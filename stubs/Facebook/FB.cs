// Stand-in for the Facebook SDK (Facebook.Unity, sign-in and requests): plain. Logged out by default (settable);
// AppRequest records what it was asked to send and answers through the callback: sent when logged in, an error
// saying it was not sent when logged out. API (graph queries) is recorded and answers with no picture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public enum OGActionType { ASKFOR }

    public interface IResult
    {
        string Error { get; }
    }

    public enum HttpMethod { GET }

    public interface IGraphResult : IResult
    {
        UnityEngine.Texture2D Texture { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; set; }
        public string UserId { get; set; }
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; set; }

        public static readonly List<(string Message, OGActionType ActionType, string ObjectId, List<string> To, string Data, string Title)>
            AppRequests = new List<(string, OGActionType, string, List<string>, string, string)>();

        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to,
            string data = "", string title = "", Action<IResult> callback = null)
        {
            AppRequests.Add((message, actionType, objectId, to == null ? new List<string>() : to.ToList(), data, title));
            callback?.Invoke(new Result(IsLoggedIn ? null : "Not logged in: the request was not sent."));
        }

        // A graph query: there is no graph here, so a logged-in query answers with no picture, a logged-out one with an error.
        public static readonly List<string> ApiQueries = new List<string>();

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            ApiQueries.Add(query);
            callback?.Invoke(new Result(IsLoggedIn ? null : "Not logged in: the query was not sent."));
        }

        class Result : IGraphResult
        {
            public Result(string error) { Error = error; }
            public string Error { get; }
            public UnityEngine.Texture2D Texture { get { return null; } }
        }
    }
}
