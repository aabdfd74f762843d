// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no network; a shown ad is written to standard output, and a rewarded video is watched to the end.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { }

    public class CustomNativeEventArgs : EventArgs { }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        // A shown ad is used up: it is loaded again before the next show.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[Ads] interstitial " + adUnitId + " shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        // A reset world is a new start of the app: a new ad object with no listeners.
        static RewardBasedVideoAd() { UnityEngine.Host.Resetting += () => Instance = new RewardBasedVideoAd(); }

        public event EventHandler<Reward> OnAdRewarded;

        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;

        public bool IsLoaded() => adUnitId != null;

        // The player watches the video to the end, so the reward is given.
        public void Show()
        {
            if (adUnitId == null) return;
            Console.WriteLine("[Ads] rewarded video " + adUnitId + " shown, watched to the end");
            adUnitId = null;
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
