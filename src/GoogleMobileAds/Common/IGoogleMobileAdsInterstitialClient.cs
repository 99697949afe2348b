using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IsLoaded lets callers check before ShowInterstitial; all calls act on the ad that
    /// CreateInterstitialAd made.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an InterstitialAd.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad on the InterstitialAd.
        void LoadAd(AdRequest request);

        // Checks if the InterstitialAd has finished loading.
        bool IsLoaded();

        // Shows the InterstitialAd.
        void ShowInterstitial();

        // Destroys the InterstitialAd.
        void DestroyInterstitial();
    }
}
