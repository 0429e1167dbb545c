// Stand-in for Google Mobile Ads (AdMob), an ad service. A load answers on the next frame: loaded, or failed
// when the ad unit id is not of AdMob's form "ca-app-pub-<digits>/<digits>". A shown ad is printed and plays
// to the end: a rewarded one raises started, rewarded and closed; an interstitial raises closed.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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

    public class AdRequest
    {
        public readonly List<string> TestDevices = new List<string>();

        public class Builder
        {
            /// <summary>
            /// The builder here has no settings; the plugin's Builder also takes options such as
            /// test devices and keywords before Build.
            /// </summary>
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    internal static class AdServer
    {
        public static void Load(string unit, Action loaded, Action<string> failed)
        {
            Engine.Later(() =>
            {
                if (Regex.IsMatch(unit ?? "", @"^ca-app-pub-\d+/\d+$")) loaded();
                else failed("Invalid ad unit id: " + unit);
            });
        }

        public static void Show(string what)
        {
            Engine.Print("[admob] " + what + " shown");
        }
    }

    public class BannerView
    {
        readonly string unit;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { unit = adUnitId; this.position = position; }

        public void LoadAd(AdRequest request)
        {
            AdServer.Load(unit, () => AdServer.Show("banner at " + position.ToString().ToLower()), e => Engine.Print("[admob] banner failed: " + e));
        }
    }

    /// What the full-screen ads share: a load answered on the next frame, and one show per load.
    public class FullScreenAd
    {
        protected bool bLoaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load(string unit)
        {
            AdServer.Load(unit, () => { bLoaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));
        }

        public bool IsLoaded() { return bLoaded; }

        protected bool Play(string what)
        {
            if (!bLoaded) return false;
            bLoaded = false;
            AdServer.Show(what);
            return true;
        }

        protected void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string unit;
        public InterstitialAd(string adUnitId) { unit = adUnitId; }
        public void LoadAd(AdRequest request) { Load(unit); }
        /// <summary>
        /// Closed is raised at once here; with AdMob it comes only when the user dismisses the ad.
        /// </summary>
        public void Show() { if (Play("interstitial")) Closed(); }
        public void Destroy() { bLoaded = false; }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd inst;
        public static RewardBasedVideoAd Instance { get { return inst ?? (inst = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }

        public void Show()
        {
            if (!Play("rewarded video")) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // Type and amount are fixed here; AdMob uses the values set on the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Closed();
        }

        internal static void Clear() { inst = null; }
    }
}
