using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Banner operations; LoadAd, Show and Hide act on the view that CreateBannerView made.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a new BannerView.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad on the BannerView.
        void LoadAd(AdRequest request);

        // Shows the BannerView on screen.
        void ShowBannerView();

        // Hides the BannerView from the screen.
        void HideBannerView();

        // Destroys the BannerView.
        void DestroyBannerView();
    }
}
