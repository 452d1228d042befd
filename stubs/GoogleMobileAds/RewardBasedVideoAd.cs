// Stand-in for the Google Mobile Ads rewarded video: a load is always filled, and showing the ad
// reports opening, started, rewarded and closed. Nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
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

    public class AdSize { }

    public enum AdPosition
    {
        Top,
        Bottom,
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

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Debug.Log("Rewarded video: shown to the end");
            // All four events fire synchronously inside Show, with a fixed reward of 1, unlike the
            // SDK, which raises them later as the ad plays and takes the reward from the ad unit.
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
