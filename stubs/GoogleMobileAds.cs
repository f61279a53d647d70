// Stand-in for the Google Mobile Ads plugin's Api types that src/GoogleMobileAds/Common names.
// Nothing in the game calls those interfaces, so the types are empty.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
