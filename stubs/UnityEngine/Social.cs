// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity's social API, Game Center): plain. The local
// user is signed in when the code asks (Authenticate); the achievements reported to it (ReportProgress, and
// GKAchievementReporter's reports) are kept in Application.persistentDataPath (achievements.txt, one "id percent" a
// line) and LoadAchievements answers with them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.Impl.LocalUser user = new SocialPlatforms.Impl.LocalUser();

        public static SocialPlatforms.ILocalUser localUser { get { return user; } }

        public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback)
        {
            callback(Kept().Select(p => (SocialPlatforms.IAchievement)new SocialPlatforms.Impl.Achievement { id = p.Key, percentCompleted = p.Value }).ToArray());
        }

        public static SocialPlatforms.IAchievement CreateAchievement() { return new SocialPlatforms.Impl.Achievement(); }

        static string File { get { return Path.Combine(Application.persistentDataPath, "achievements.txt"); } }

        static Dictionary<string, double> Kept()
        {
            var kept = new Dictionary<string, double>();
            if (System.IO.File.Exists(File))
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    int space = line.LastIndexOf(' ');
                    if (space > 0) kept[line.Substring(0, space)] = double.Parse(line.Substring(space + 1), CultureInfo.InvariantCulture);
                }
            return kept;
        }

        internal static void Keep(string id, double percent)
        {
            Dictionary<string, double> kept = Kept();
            kept[id] = percent;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, kept.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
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
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once here, with no player or service asked, whereas Game
            // Center may ask the player to sign in and can fail.
            authenticated = true;
            Debug.Log("[Social] the local user is signed in");
            callback(true);
        }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public void ReportProgress(Action<bool> callback)
        {
            if (Social.localUser.authenticated) Social.Keep(id, percentCompleted);
            callback(Social.localUser.authenticated);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    internal static class NamespaceMarker { }
}
