// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity's social API, Game Center): no one signs
// in here. The local user is not authenticated, callbacks answer false, and no achievement is loaded.
using System;

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.Impl.LocalUser user = new SocialPlatforms.Impl.LocalUser();

        public static SocialPlatforms.ILocalUser localUser { get { return user; } }

        public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback)
        {
            callback(new SocialPlatforms.IAchievement[0]);
        }

        public static SocialPlatforms.IAchievement CreateAchievement() { return new SocialPlatforms.Impl.Achievement(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        void ReportProgress(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get { return false; } }
        public void Authenticate(Action<bool> callback) { Debug.Log("[Social] sign-in unavailable"); callback(false); }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public void ReportProgress(Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    internal static class NamespaceMarker { }
}
