// Stand-in for the deltaDNA SDK (DeltaDNA.DDNA, analytics): plain. Records the events it was sent (Events) and the
// other calls (Calls); StartSDK gives the player a new user id when none is set; an engagement is answered with
// what a test put in EngagementResponses for its decision point, else null (no answer).
using System;
using System.Collections.Generic;

namespace DeltaDNA
{
    public class Logger
    {
        public enum Level { DEBUG }
    }

    public class DDNA
    {
        static DDNA instance;
        public static DDNA Instance { get { return instance ?? (instance = new DDNA()); } }

        public static Dictionary<string, Dictionary<string, object>> EngagementResponses = new Dictionary<string, Dictionary<string, object>>();
        public static readonly List<GameEvent> Events = new List<GameEvent>();
        public static readonly List<Engagement> Engagements = new List<Engagement>();
        public static readonly List<string> Calls = new List<string>();

        public string ClientVersion { get; set; }
        public string UserID { get; set; }
        public string AndroidRegistrationID { get; set; }
        public AndroidNotifications AndroidNotifications { get; } = new AndroidNotifications();

        public void SetLoggingLevel(Logger.Level level) { Calls.Add("SetLoggingLevel " + level); }

        public void StartSDK()
        {
            if (string.IsNullOrEmpty(UserID)) UserID = Guid.NewGuid().ToString();
            Calls.Add("StartSDK " + UserID);
        }

        public void Upload() { Calls.Add("Upload"); }

        public void RecordEvent(GameEvent gameEvent) { Events.Add(gameEvent); }

        public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>> callback)
        {
            Engagements.Add(engagement);
            EngagementResponses.TryGetValue(engagement.DecisionPoint, out var response);
            callback?.Invoke(response);
        }
    }

    public class AndroidNotifications
    {
        public event Action<string> OnDidRegisterForPushNotifications;
        public event Action<string> OnDidFailToRegisterForPushNotifications;
        public event Action<string> OnDidLaunchWithPushNotification;
        public event Action<string> OnDidReceivePushNotification;

        public void RegisterForPushNotifications(bool secondary) { DDNA.Calls.Add("RegisterForPushNotifications " + secondary); }
    }
}
