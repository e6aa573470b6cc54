/*
 * Signs in the local user at Start if needed, and on success loads the achievements and stores how
 * many came back. StartAchievements uses that count to report 0% progress for ids "A_1" upward.
 * PopUpAchievement passes a name, 100 and true to GKAchievementReporter.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;
using Achievement = UnityEngine.SocialPlatforms.Impl.Achievement;

public class GameCenterManager : MonoBehaviour
{
    private int nAchievements = 0;

    // Use this for initialization
    void Start()
    {
         if (!Social.localUser.authenticated)
         {
             try
             {
                 // Authenticate calls ProcessAuthentication later with the result.
                 Social.localUser.Authenticate(ProcessAuthentication);
             }
             catch (Exception)
             { 
                 Debug.Log("esta tronando");

                 // Rethrows after logging, so the failure still propagates.
                 throw;
             }
        }
    }

   private static Action<bool> aaf;
   
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            
            Social.LoadAchievements(ProcessLoadAchievements);
        }
        else
        {
            Debug.Log("Failed to enter");
        }
    }

    void ProcessLoadAchievements(IAchievement[] achievements)
    {
        // An empty result leaves nAchievements at its previous value, 0 at first.
        if (achievements.Length == 0)
        {
            Debug.Log("unable to retrieve achievements");
        }
        else
        {
            nAchievements = achievements.Length;
        
        }

    }

    void AchievementList(int index)
    {
        IAchievement newList = Social.CreateAchievement();
        // Index 3 gives id "A_3", reported at 0% with an empty callback.
        newList.id = "A_"+index;
        newList.percentCompleted = 00.0;
        newList.ReportProgress(result =>
        {
        });
    }
    private void StartAchievements()
    {
        // Starts at i = 0 and passes i + 1, so ids run from "A_1" to "A_n" for n loaded
        // achievements.
        for (int i = 0; i < nAchievements; i++)
        {
            AchievementList(i + 1);
        }
    }

    public void PopUpAchievement(string achievementName)
    {
        GKAchievementReporter.ReportAchievement(achievementName, 100, true);
    }
}
