using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interstitial ad shows full-screen ad assets, and is typically used at natural app transition
    /// points such as before an activity splash screen or between game levels.
    /// </summary>
    public interface IInterstitialClient
    {
        /// <summary>
        /// Sent when an <see cref="Interstitial"/> is received.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Sent when an <see cref="Interstitial"/> has failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Sent just before presenting the user with a full screen view, such as a browser, taking
        /// over the screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Sent when the <see cref="Interstitial"/> is closed.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Sent when the <see cref="Interstitial"/> will cause the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Must run before LoadAd, which reports its result through OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets a caller check that an ad is ready before calling ShowInterstitial, instead of
        /// waiting for OnAdLoaded.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        /// <summary>
        /// Releases the ad. CreateInterstitialAd is needed again before the next load.
        /// </summary>
        void DestroyInterstitial();
    }
}
