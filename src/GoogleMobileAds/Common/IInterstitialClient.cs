namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Defines the methods and properties that are necessary in order to
    // implement an interstitial that can be used by the Google Mobile Ads Unity
    // plugin.
    public interface IInterstitialClient
    {
        // Interstitial Events

        // Event fired when an interstitial has finished loading.
        event EventHandler<EventArgs> OnAdLoaded;

        // Event fired when an interstitial has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when an interstitial is opening.
        event EventHandler<EventArgs> OnAdOpening;

        // Event fired when an interstitial is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Event fired when an interstitial will pop up an App Store.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Interstitial Methods

        // Creates an interstitial using the specified ad unit ID.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial using the specified ad request.
        void LoadAd(AdRequest request);

        // Indicates whether the interstitial has finished loading.
        bool IsLoaded();

        // Shows the interstitial on the screen.
        void ShowInterstitial();

        // Destroys the interstitial.
        void DestroyInterstitial();
    }
}
