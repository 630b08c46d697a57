using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent singleton for the banner and interstitial ads and the store links; both scenes find it
/// by name.
/// </summary>
public class AdsInappManager : MonoBehaviour
{

    private static AdsInappManager instance = null;

    public string bannerAdUnitId, interstitialAdUnitId;
    public string moreAppsURL, privacyPolicyURL, rateUsURL;

    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        showBannerAd();
        requestInterstitial();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// An interstitial shows once, so a new one is loaded after each show.
    /// </summary>
    void requestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void showBannerAd()
    {
        bannerView.Show();
    }

    public void hideBannerAd()
    {
        bannerView.Hide();
    }

    public void showInterstitialAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            requestInterstitial();
        }
    }

    public void showMoreApps()
    {
        Application.OpenURL(moreAppsURL);
    }

    public void ShowPrivacyPolicy()
    {
        Application.OpenURL(privacyPolicyURL);
    }

    public void showRateUs()
    {
        Application.OpenURL(rateUsURL);
    }
}
