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
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    internal static class AdServer
    {
        public static readonly List<string> shown = new List<string>();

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
            shown.Add(what);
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

    public class InterstitialAd
    {
        readonly string unit;
        bool bLoaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            AdServer.Load(unit, () => { bLoaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));
        }

        public bool IsLoaded() { return bLoaded; }

        public void Show()
        {
            if (!bLoaded) return;
            bLoaded = false;
            AdServer.Show("interstitial");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { bLoaded = false; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd inst;
        public static RewardBasedVideoAd Instance { get { return inst ?? (inst = new RewardBasedVideoAd()); } }

        bool bLoaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdServer.Load(adUnitId, () => { bLoaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));
        }

        public bool IsLoaded() { return bLoaded; }

        public void Show()
        {
            if (!bLoaded) return;
            bLoaded = false;
            AdServer.Show("rewarded video");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        internal static void Clear() { inst = null; AdServer.shown.Clear(); }
    }
}
