// Stand-in for the Google Mobile Ads SDK: nothing goes out to a network and nothing is drawn; each Show and
// Hide prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request)
        {
        }

        public void Show() => Console.WriteLine("Ad: banner " + adUnitId + " shown");
        public void Hide() => Console.WriteLine("Ad: banner " + adUnitId + " hidden");
    }

    /// <summary>Shown once per load, as an interstitial is.</summary>
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Ad: interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }
}
