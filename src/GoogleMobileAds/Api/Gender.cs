/*
 * Enumerates gender values Unknown, Male and Female, valued zero to two.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
