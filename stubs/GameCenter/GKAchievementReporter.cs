// Stand-in for GKAchievementReporter (the native Game Center helper): a report goes to the Social stand-in, which keeps
// it while the local user is signed in; a completion banner is a printed line.
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class GKAchievementReporter
{
    public static void ReportAchievement(string achievementId, float percent, bool showsCompletionBanner)
    {
        IAchievement achievement = Social.CreateAchievement();
        achievement.id = achievementId;
        achievement.percentCompleted = percent;
        achievement.ReportProgress(done =>
        {
            if (done && showsCompletionBanner && percent >= 100f) Debug.Log("[GameCenter] achievement completed: " + achievementId);
        });
    }
}
