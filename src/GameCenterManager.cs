/*
 * Wraps Unity's Social API for sign-in, achievement progress and leaderboards. requetLogin starts
 * sign-in. ReportProgress, ReportScore and ShowAchievements do nothing unless the local user is
 * already authenticated. ShowLeaderboard starts sign-in instead, so the board appears only on a
 * later call. The result handlers only log.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// game center manager.
/// </summary>
public class GameCenterManager
{
    void Start()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    // This function gets called when Authenticate completes
    // Note that if the operation is successful, Social.localUser will contain data from the server. 
    void HandleAuthenticated(bool success)
    {
        if (success)
        {
        }
        else
        {
            // Authentication failed -- the next requetLogin asks again
        }

    }

    /// <summary>
    /// Can be called repeatedly; each call starts another authentication that reports back to
    /// HandleAuthenticated.
    /// </summary>
    public void requetLogin()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }
    void HandleFriendsLoaded(bool success)
    {
    }

    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("*** HandleAchievementsLoaded");

        foreach (IAchievement achievement in achievements)
            Debug.Log("*   achievement = " + achievement);
    }
    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");

        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
            Debug.Log("*   achievementDescription = " + achievementDescription);
    }

    public void ReportProgress(string achievementId, double progress)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementId, progress, HandleProgressReported);
        }
    }

    void HandleProgressReported(bool success)
    {
        Debug.Log("*** 成就进度上传: success = " + success);
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

   

    public void ReportScore(string leaderboardId, long score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
        }
    }

     /// <summary>
     /// Logs only on success, so a failed submission leaves no trace.
     /// </summary>
     public void HandleScoreReported(bool success)
    {
        if (success == true)
        {
            Debug.Log("score submission successful");
        }
    }
       
    /// <summary>
    /// When the user is not signed in the board is not shown, and this must be triggered again
    /// after sign-in succeeds.
    /// </summary>
    public void ShowLeaderboard()
    { 
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate(HandleAuthenticated);
        }
    }
}
