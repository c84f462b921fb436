namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Defines the methods and properties that are necessary in order to
    // implement an ad that can be used by the Google Mobile Ads Unity plugin.
    public interface INativeExpressAdClient
    {
        // Native Express Ad Events

        // Event fired when an ad has finished loading.
        event EventHandler<EventArgs> OnAdLoaded;

        // Event fired when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when an ad is opening.
        event EventHandler<EventArgs> OnAdOpening;

        // Event fired when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Event fired when an ad will pop up an App Store.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Native Express Ad Methods

        // Creates a native express ad view using the specified ad unit ID,
        // native express ad size, and native express ad position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a native express ad view using the specified ad unit ID,
        // native express ad size, and x, y position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a native express ad view using the specified ad request.
        void LoadAd(AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
