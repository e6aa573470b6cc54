// Stand-in for GKAchievementReporter (the native Game Center helper): a report prints a line; nothing is sent.
using UnityEngine;

public static class GKAchievementReporter
{
    public static void ReportAchievement(string achievementId, float percent, bool showsCompletionBanner)
    {
        Debug.Log("[GameCenter] report achievement " + achievementId + " " + percent + "%");
    }
}
