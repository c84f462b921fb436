namespace GoogleMobileAds.Common
{
    // Defines the method that must be implemented to activate a Google Mobile
    // Ads SDK.  A wrapper SDK will implement this in order to use the Google
    // Mobile Ads Unity plugin.
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads SDK with the given app ID.
        void Initialize(string appId);
    }
}
