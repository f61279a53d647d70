using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Describes a class that handles the events of the NativeExpressAdView.
    public interface INativeExpressAdClient
    {
        /// <summary>
        /// Sent when a <see cref="BannerView"> receives an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Sent when a <see cref="BannerView"> has failed to receive an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Sent just before presenting the user with a full screen view, such as a browser, taking
        /// over the screen.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Sent when a <see cref="BannerView"> is closed.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Sent when a <see cref="BannerView"> will cause the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Places the view at a preset screen position. The overload below takes explicit x and y
        /// instead.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// The outcome is reported through OnAdLoaded or OnAdFailedToLoad, not returned.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the view and keeps it for a later Show. Destroy releases it.
        /// </summary>
        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
