using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Defines an AdLoader that's to be used to make native ad requests.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Returns nothing. The result arrives through one of the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
