// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): no ad is fetched or shown. LoadAd marks
// an ad loaded and raises OnAdLoaded; Show raises OnAdOpening (and OnAdStarted for a rewarded video)
// then OnAdClosed and unloads it. No reward is ever granted.
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }

    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            /// <summary>
            /// Every builder method here ignores its argument and returns the builder, so Build
            /// yields the same empty AdRequest. The real builder records test devices, keywords,
            /// gender, birthday, child-directed tagging and extras into the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => request;
        }
    }

    public abstract class Ad
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Started();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
            loaded = false;
        }

        protected virtual void Started() { }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => Load();
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => Load();
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => Load();
        protected override void Started() => OnAdStarted?.Invoke(this, EventArgs.Empty);
    }
}
