// Stand-in for the PlayFab client SDK's JSON helper (PlayFab.Json, a game's server): hands on to System.Text.Json.
using System.Text.Json;

namespace PlayFab.Json
{
    public static class JsonWrapper
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string SerializeObject(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), options);
        }
    }
}
