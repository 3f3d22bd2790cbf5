/*
 * Plays a round to game over and opens the daily rewards with saved claim data, then checks how
 * spending lives and claiming rewards change the saved life count and the labels.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LivesAndRewardsTests : GameTest
{
    [Fact]
    public void SpentLifeReplaysAndNoLifeLeftGivesAToast()
    {
        ChWords();
        Program.Start();
        Program.Click("Play");
        // With only 'ch' words, losing on a misspelled word leaves the five starting lives
        // untouched.
        LoseOn(misspelled: true);
        Assert.Equal("\uF004 +5", Find<TMPro.TextMeshProUGUI>("Hearts").text);
        Program.Click("Use Life");
        Assert.Equal("Playing", Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("Lives"));

        // With zero lives, Use Life fails, so the game stays on Game_Over and prints a toast.
        PlayerPrefs.SetInt("Lives", 0);
        LoseOn(misspelled: false);
        Program.Click("Use Life");
        Assert.Equal("Game_Over", Scene);
        Assert.Contains("[toast] You don't have enough lives!", output.ToString());
    }

    /// <summary>Opens the daily rewards as the menu does, after a claim on the given day.</summary>
    void OpenRewards(DateTime claimed, int currentDay)
    {
        // A fresh session wipes the previous call's prefs before the three values below are set.
        NewSession();
        PlayerPrefs.SetString("rewardsDate", claimed.ToString());
        PlayerPrefs.SetInt("rewardClaimed", 1);
        PlayerPrefs.SetInt("currentDay", currentDay);
        Program.Start();
        SceneManager.LoadScene("Daily Rewards");
        Program.Run();
    }

    [Fact]
    public void DailyRewardStreak()
    {
        // Here currentDay 2 marks Day 3 as claimed, so Day 4 pays next: 5 lives plus 2 gives 7.
        OpenRewards(DateTime.Today.AddDays(-1), 2);
        Assert.Equal("CLAIMED", TextOf("Day 3"));
        Assert.Equal("+2", TextOf("Day 4"));
        Program.Click("Gold claim button");
        Assert.Equal(7, PlayerPrefs.GetInt("Lives"));
        Assert.Equal("CLAIMED", TextOf("Day 4"));
        Program.Click("OK");
        Assert.Equal("Main_Menu", Scene);
        Assert.Null(GameObject.Find("Daily Reward"));

        // A two-day gap restarts the streak at Day 1.
        OpenRewards(DateTime.Today.AddDays(-2), 5);
        Assert.Equal("+2", TextOf("Day 1"));

        // A claim after currentDay 7 adds 10, giving 15.
        OpenRewards(DateTime.Today.AddDays(-1), 7);
        Program.Click("Gold claim button");
        Assert.Equal(15, PlayerPrefs.GetInt("Lives"));

        // After a claim made today, the button can't be clicked.
        OpenRewards(DateTime.Today, 3);
        Assert.Equal("CLAIMED", TextOf("Day 4"));
        Assert.False(Program.Click("Gold claim button"));
        Assert.Equal(5, PlayerPrefs.GetInt("Lives", 5));
    }
}
