/*
 * Opens the platform leaderboard, signing the local user in first when needed; if sign-in fails,
 * it is only logged and no leaderboard opens.
 */
using UnityEngine;

public static class SocialScript
{
    /// <summary>
    /// Signs the local user in first when needed.
    /// </summary>
    public static void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            return;
        }
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("sign-in failed");
            }
        });
    }
}
