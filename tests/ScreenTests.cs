/*
 * Checks the menu, the sound button, a timed scene load and the text colours through clicks and
 * frames of the simulated engine.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void MainMenuShowsHighStageAndHidesTheRewardClaimedToday()
    {
        // These prefs are set before Start, so the menu reads a high stage of 4 and a reward
        // already claimed today.
        PlayerPrefs.SetInt("highStage", 4);
        PlayerPrefs.SetInt("rewardClaimed", 1);
        PlayerPrefs.SetString("rewardsDate", DateTime.Today.ToString());
        Program.Start();
        Assert.Equal("4", TextOf("Stage Value"));
        Assert.Null(GameObject.Find("Daily Reward"));
        // Start is also expected to start push notifications with the given app id and in-focus
        // display option.
        Assert.Contains("[push] notifications started", output.ToString());
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.startedAppId);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void MuteButtonTogglesPauseAndIconBothWays()
    {
        Program.Start();
        Program.Click("Sound");
        Assert.True(AudioListener.pause);
        // Each click flips AudioListener.pause and swaps the label between two icon characters.
        Assert.Equal("\uF026", TextOf("Sound"));
        Program.Click("Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal("\uF028", TextOf("Sound"));
    }

    [Fact]
    public void SceneLoadLandsAfterItsSecondsAndNotBefore()
    {
        Program.Start();
        Find<MainMenu>("MainMenu").LoadGame();
        // The delayed load must not land within 19 frames, but it must land by the 21st.
        for (int frame = 0; frame < 19; frame++)
        {
            Engine.Frame();
        }
        Assert.Equal("Main_Menu", Scene);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("Playing", Scene);
    }

    [Fact]
    public void ScoreAndStageTextsTakeTheBackgroundColour()
    {
        ChWords();
        Program.Start();
        Program.Click("Play");
        LoseOn(misspelled: true);
        Assert.Equal(Find<GradientBackground>("Main Camera").GetBaseColor(), Find<Text>("Score value").color);
        // The stage text colour is read after loading Next_Stage and advancing two frames.
        SceneManager.LoadScene("Next_Stage");
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(Find<GradientBackground>("Main Camera").GetBaseColor(), Find<Text>("Stage").color);
    }
}
