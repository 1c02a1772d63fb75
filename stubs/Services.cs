// Stand-ins for the standard assets' touch input (virtual axes and buttons set by the host) and for the
// mobile ad SDK's api classes: no ad network is reached, every ad is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetButtonDown(string name) { if (held.Add(name)) down.Add(name); }
        public static void SetButtonUp(string name) { if (held.Remove(name)) up.Add(name); }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { axes.Clear(); held.Clear(); EndFrame(); }
    }
}

namespace GoogleMobileAds.Api
{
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

    public class CustomNativeEventArgs : EventArgs { }

    public class AdSize { }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>Loads on the next frame; Show raises OnAdOpening; Destroy releases it.</summary>
#pragma warning disable CS0067 // OnAdFailedToLoad: the placeholder never fails
    public class InterstitialAd
    {
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Engine.Later(() =>
        {
            if (destroyed) return;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Log("interstitial ad: shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Releases the ad: a load still pending does not finish, and it shows no more.</summary>
        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

#pragma warning restore CS0067

    /// <summary>Loads on the next frame; Show plays the placeholder to its end and raises OnAdRewarded.</summary>
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;
        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Engine.Later(() => loaded = true);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Log("rewarded video ad: played");
            OnAdRewarded?.Invoke(this, new Reward { Type = "revive", Amount = 1 });
        }
    }
}
