// Stand-in for the Chartboost ad plugin for Android (ChartboostAndroid, ChartboostAndroidManager).
// There is no ad network: a location is cached when asked, and showing an ad prints a line and
// finishes at once.
using System;
using System.Collections.Generic;

public static class ChartboostAndroid {
    private static readonly HashSet<string> cached = new HashSet<string>();

    public static string appId { get; private set; }
    public static bool impressionsUseActivities { get; private set; }

    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) {
        ChartboostAndroid.appId = appId;
    }

    public static void setImpressionsUseActivities(bool impressionsUseActivities) {
        ChartboostAndroid.impressionsUseActivities = impressionsUseActivities;
    }

    public static void cacheInterstitial(string location) { cached.Add(location); }

    public static bool hasCachedInterstitial(string location) { return cached.Contains(location); }

    public static void showInterstitial(string location) {
        Console.WriteLine("Ad shown: " + location);
        cached.Remove(location);
        ChartboostAndroidManager.FinishInterstitial(location, "closed");
    }
}

public static class ChartboostAndroidManager {
#pragma warning disable CS0067 // no ad fails to cache here
    public static event Action<string> didFailToCacheInterstitialEvent;
#pragma warning restore CS0067
    public static event Action<string, string> didFinishInterstitialEvent;

    internal static void FinishInterstitial(string location, string reason) {
        if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, reason);
    }
}
