/*
 * Drives the store, second-chance and menu buttons through the simulated engine, then checks the
 * saved counters, the banner count and the log lines that each action prints.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsAndStoreTests : GameTest
{
    [Fact]
    public void RewardedVideoInTheStoreAddsALifeAndCountsTheView()
    {
        Program.Start();
        Program.Click("Store");
        Program.Click("Watch Video");
        // A new session starts at five lives, so one video is expected to lift both the displayed
        // count and the saved value to six.
        Assert.Equal("\uF004 +6", Find<TMPro.TextMeshProUGUI>("Hearts").text);
        Assert.Equal(6, PlayerPrefs.GetInt("Lives"));
        Assert.Equal(2, PlayerPrefs.GetInt("adsViewed"));
    }

    [Theory]
    [InlineData("Second_Chance", false, "Game_Over")]
    [InlineData("Second_Chance_Continue", true, "Playing")]
    public void SecondChanceVideo(string scene, bool watchedToEnd, string next)
    {
        Program.Start();
        // The scene is built with an empty step, so the AdManager found below has to be one that
        // survived the load.
        Engine.AddScene(scene, () => { });
        SceneManager.LoadScene(scene);
        Program.Run();
        // The first row leaves the video unfinished and expects Game_Over; the second finishes it
        // and expects play to resume.
        RewardBasedVideoAd.Instance.watchedToEnd = watchedToEnd;
        Find<AdManager>("AdManager").ShowRewardBasedVideo();
        Program.Run();
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void RemoveAdsIsRefusedUnpaidAndPaidItRemovesTheBanner()
    {
        Program.Start();
        Assert.Equal(1, BannerView.showing);
        Program.Click("Ads");
        Assert.Contains("[store] remove_ads refused: not paid", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Program.Click("Store");
        Program.Click("Main Menu");
        // Returning to the menu must neither show a second banner nor add a second sceneLoaded
        // handler.
        Assert.Equal(1, BannerView.showing);
        Assert.Single(SceneManager.sceneLoaded.GetInvocationList());

        // From here the stubbed purchase succeeds, so the same click now removes the ads for good.
        UnityPurchasing.paysForTests = true;
        Program.Click("Ads");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(0, BannerView.showing);
        Program.Click("Store");
        Program.Click("Main Menu");
        Assert.Equal(0, BannerView.showing);
        Assert.Equal("ads removed", Find<Image>("Ads").sprite.name);
        Assert.False(Find<Button>("Ads").enabled);
    }

    [Fact]
    public void LeaderboardIsShown()
    {
        Program.Start();
        Program.Click("Leaderboard");
        Assert.Contains("[social] leaderboard shown", output.ToString());
    }
}
