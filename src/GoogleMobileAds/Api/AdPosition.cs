using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions a BannerView can be rendered on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the ad at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the ad at the bottom of the screen.
        /// </summary>
        Bottom
    };
}
