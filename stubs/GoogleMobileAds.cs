// Empty stand-ins for the ad SDK's (GoogleMobileAds) AdSize and AdRequest, which the project's ad
// interfaces name. Nothing in the project shows an ad.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
