// Stand-in for the Google Mobile Ads SDK (no ad is requested from a server or drawn): a load
// succeeds while the network is reachable, a shown ad raises its events at once, and each step is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("ads: initialised " + appId);
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    /// <summary>What every ad format shares: loading, and the events around showing.</summary>
    public abstract class Ad
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>No ad is drawn, so none is clicked and the player never leaves for it.</summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public bool IsLoaded() => loaded;

        protected void Load(string adUnitId)
        {
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log("ads: " + GetType().Name + " " + adUnitId + (loaded ? " loaded" : " failed to load"));
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
        }

        /// <summary>Only a loaded ad shows, once; between opening and closing the format adds its own events.</summary>
        protected void Show(Action whileOpen)
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("ads: " + GetType().Name + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            whileOpen();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class InterstitialAd : Ad
    {
        private readonly string adUnitId;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public void Show() => Show(() => { });
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        /// <summary>The video plays to its end, so the reward is always given.</summary>
        public void Show() => Show(() =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
        });
    }
}
