namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Defines the methods and properties that all instances of a custom platform
    // must implement in order to provide AdLoader functionality to the Google
    // Mobile Ads Unity plugin.
    public interface IAdLoaderClient
    {
        // Ad loader events.

        // Event fired when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when a native custom template ad has been loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Ad loader methods.

        // Loads an ad using the specified ad request.
        void LoadAd(AdRequest request);
    }
}
