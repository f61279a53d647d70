/*
 * Native ad kinds; CustomTemplate is the only member, valued zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
