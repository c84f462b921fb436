namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Assets are addressed by string key; GetAvailableAssetNames lists the keys this ad carries.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Retrieves the template id from the custom native ad.
        string GetTemplateId();

        /// <summary>
        /// Returns the image asset under the given key as raw bytes.
        /// </summary>
        byte[] GetImageByteArray(string key);

        // Retrieves the set of available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the string corresponding to the given key.
        string GetText(string key);

        // Programmatically performs a click on the specified asset.
        void PerformClick(string assetName);

        // If the ad is a developer-rendered ad, records an impression.
        void RecordImpression();
    }
}
