using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines a CustomNativeTemplateAd that's received from a request from an AdLoader.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        /// <summary>
        /// These names are the keys accepted by GetText, GetImageByteArray and PerformClick.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
