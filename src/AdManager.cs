/*
 * Keeps one AdMob manager alive across scenes, loading and showing banner, interstitial and
 * rewarded video ads. Start keeps the first instance and destroys later copies, then requests a
 * rewarded video, initializes the SDK, attaches the rewarded handlers once and marks the object
 * persistent. Each scene load picks work by build index: a banner in scene 0, an interstitial in
 * scene 1, and a LifeManager lookup in scene 4. The rewarded callbacks only set two flags. Update
 * reads those flags on a later frame to reload the video and then either grant a life or change
 * scene.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime = 0.0f;
    /// <summary>
    /// Holds the first AdManager to run Start. Every later copy compares itself against it and
    /// removes itself.
    /// </summary>
    private static AdManager instance = null;

    /// <summary>
    /// Assigned only when build index 4 loads. Update calls addLife on it after a rewarded view
    /// outside "Second_Chance_Continue", so that scene must have loaded first.
    /// </summary>
    LifeManager lifeManager;

    /// <summary>
    /// Set by the rewarded callback and cleared by Update together with adClosed.
    /// </summary>
    private bool adIsFinished;
    /// <summary>
    /// Set by the rewarded close callback. It is the trigger that Update waits for.
    /// </summary>
    private bool adClosed;

    // Use this for initialization
    public void Start()
    {
        // Resets the flags before the singleton check, so a copy that is about to be destroyed
        // also starts clean.
        adIsFinished = false;
        adClosed = false;

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // The return keeps a copy from adding its own handlers to the shared
            // RewardBasedVideoAd.Instance, which would run every callback twice.
            Destroy(this.gameObject);
            return;
        }
        RequestRewardBasedVideo();
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);

        // Handlers go onto the shared instance only once. RequestRewardBasedVideo reuses that same
        // instance, so these subscriptions last through every reload.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        // Keeps the kept instance, and the ad objects it holds, alive when scenes change.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// OnEnable runs before Start, so even a copy that Start will destroy subscribes here.
    /// </summary>
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    // A copy that destroys itself in Start stops reacting to scene loads.
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // A copy gets the load it was made in before its Start destroys it; the ads stay with the
        // kept instance.
        if (instance != null && instance != this)
        {
            return;
        }
        int index = scene.buildIndex;

        // Every scene load moves any existing banner back to the bottom, whatever the index.
        if (bannerView != null)
        {
            bannerView.SetPosition(AdPosition.Bottom);
        }

        if (index == 0)
        {
            // GetInt returns 0 for a missing key, so ads show until "RemoveAds" is stored as
            // nonzero.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                // RequestBanner destroys the previous banner first, so returning to scene 0
                // replaces the banner instead of stacking a second one.
                RequestBanner();
            }
        }
        else if (index == 4)
        {
            lifeManager = GameObject.Find("Hearts").GetComponent<LifeManager>();
            if (lifeManager == null)
            {
                throw new Exception("life manager not found");
            }
        }
        else if (index == 1)
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                // An interstitial that is already loaded is kept across visits to scene 1 rather
                // than requested again.
                if (interstitial == null || !interstitial.IsLoaded())
                {
                    RequestInterstitial();
                }
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Exponential smoothing moves 10% of the gap each frame. For example, 0.02 followed by a
        // 0.03 frame gives 0.02 + 0.01 × 0.1 = 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        // Both branches below clear adClosed in this same frame, so each close triggers exactly
        // one reload.
        if (adClosed)
        {
            RequestRewardBasedVideo();
        }

        //gives life if ad has finished playing
        if (adClosed && adIsFinished)
        {
            adIsFinished = false;
            adClosed = false;
            if (SceneManager.GetActiveScene().name.Equals("Second_Chance_Continue"))
            {
                SceneManager.LoadScene("Playing");
            }
            else
            {
                lifeManager.addLife();
            }
        }

        //go to game over if ad hasn't finished playing
        else if (adClosed && !adIsFinished)
        {
            adIsFinished = false;
            adClosed = false;
            // This compares the Scene structs rather than names. Outside "Second_Chance", an
            // unfinished video only clears the flags.
            if (SceneManager.GetActiveScene().Equals(SceneManager.GetSceneByName("Second_Chance")))
            {
                SceneManager.LoadScene("Game_Over");
            }
        }
    }

    private AdRequest CreateAdRequest()
    {
        // Builds a request with no targeting options, shared by all three ad types.
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Only called for scene 0. The handlers it attaches just log.
    /// </summary>
    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        this.bannerView.OnAdLoaded += HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += HandleAdOpened;
        this.bannerView.OnAdClosed += HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        this.bannerView.LoadAd(this.CreateAdRequest());
    }

    /// <summary>
    /// Each call builds a new InterstitialAd with fresh handlers, because the previous object is
    /// destroyed first.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        if (interstitial != null)
        {
            interstitial.Destroy();
        }        

        this.interstitial = new InterstitialAd(adUnitId);

        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += HandleInterstitialOpened;
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        this.interstitial.LoadAd(this.CreateAdRequest());

    }

    /// <summary>
    /// Only calls LoadAd on the shared instance. The handlers attached in Start stay in place.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    public void ShowInterstitial()
    {
        // When nothing is loaded, this only logs and makes no new request.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
        }
    }

    public void ShowRewardBasedVideo()
    {
        // When no video is loaded, the player sees a toast. Neither flag changes, so Update does
        // nothing afterward.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            ToastPlugin.ToastHelper.ShowToast("Ad failed to load", false);
            print("Reward based video ad is not ready yet");
        }
    }

    public void DestroyBanner()
    {
        // The field keeps its reference after Destroy. A new banner appears only on a later
        // scene-0 load with "RemoveAds" at 0.
        bannerView.Destroy();
    }

    // Banner Ads
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    // Interstitial Ads
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Puts the banner back at the bottom after the full-screen interstitial closes.
        if (bannerView != null)
        {
            bannerView.SetPosition(AdPosition.Bottom);
        }
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    // Reward Based Video Ads

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (bannerView != null)
        {
            bannerView.SetPosition(AdPosition.Bottom);
        }

        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        // Update acts on this flag on its next frame, not here.
        adClosed = true;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        // Marks the view as earned. Update pairs this flag with adClosed to grant the reward.
        adIsFinished = true;
        if (SceneManager.GetActiveScene().name.Equals("Store"))
        {
            // The default of 1 means the first rewarded view in "Store" stores 2, and later views
            // store 3, 4 and so on.
            PlayerPrefs.SetInt("adsViewed", PlayerPrefs.GetInt("adsViewed",1)+1);
        }
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
}
