// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network is reached. A
// load succeeds at once, and showing an ad raises the events the plug-in raises; each ad prints
// what a player would see.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    /// <summary>The events and the load that every ad format shares.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Open(string what)
        {
            loaded = false;
            Console.WriteLine("[ads] " + what + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        /// <summary>Banners loaded and not destroyed.</summary>
        public static int showing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
            showing++;
            Console.WriteLine("[ads] banner shown");
        }

        public void SetPosition(AdPosition position)
        {
        }

        public void Destroy()
        {
            showing--;
            Console.WriteLine("[ads] banner removed");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        /// <summary>The player closes it at once.</summary>
        public void Show()
        {
            Open("interstitial");
            Close();
        }

        public void Destroy()
        {
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        /// <summary>False: the player closes the next video before its reward.</summary>
        public bool watchedToEnd = true;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        /// <summary>A video that is not loaded is not shown.</summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            Open("rewarded video");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (watchedToEnd)
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "life", Amount = 1 });
            }
            Close();
        }
    }
}
