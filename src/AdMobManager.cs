/*
 * Loads and shows Google Mobile Ads for the game: a bottom banner, three separate interstitials
 * and the shared rewarded video, logging ad clicks to Firebase through GameManager. Start finds
 * the parent GameManager, registers with it, hooks the rewarded video events once and requests
 * every ad, skipping the banner and interstitials when GameManager.NO_ADS is not 0. Load callbacks
 * flip public static ready flags, and each Show method does nothing until its ad reports loaded.
 * The main and back interstitials and the banner are destroyed and rebuilt on close, the rewarded
 * video is reloaded, and the start interstitial is shown at most once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

using GoogleMobileAds.Api;

/// <summary>
/// Owns the bottom banner, three interstitials and the shared rewarded video. The reward callback
/// only records the amount; coins are granted on the next Update so the coin change and save run in
/// the frame loop, not inside the ad callback. The ad callbacks may arrive on the ad SDK's own
/// thread, so the Watch Ad button is also set from Update, from rewardVideoReady.
/// </summary>
public class AdMobManager : MonoBehaviour
{

    /// <summary>
    /// AD_TYPE_REWARD_VIDEO below has no initializer, so it holds the default 0, distinct from this
    /// value of 1.
    /// </summary>
    public static int AD_TYPE_INTERSTITIAL = 1;
    public static int AD_TYPE_REWARD_VIDEO;

    /// <summary>
    /// Guards the rewarded video subscriptions in Start; RewardBasedVideoAd.Instance is one shared
    /// object, and attaching the same handlers twice would run each of them twice per event.
    /// </summary>
    private bool rewardBasedEventHandlersSet;


    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Public, but each is created, destroyed and replaced by the Request and Closed methods below,
    /// so a reference held elsewhere can point at a destroyed ad after a close.
    /// </summary>
    public InterstitialAd interstitial;
    public InterstitialAd interstitialStart;
    public InterstitialAd interstitialBack;
    private BannerView bannerView;
    /// <summary>
    /// Remembers whether a panel last asked for the banner to be visible; HandleBannerAdLoaded
    /// reads it to decide whether a newly loaded banner must be hidden.
    /// </summary>
    private bool bannerShown = false;

    private GameManager gManager;

    /// <summary>
    /// Static so other classes can check readiness without a reference; they are written only by
    /// the ad callbacks and Start, and as statics they keep their value across scene loads.
    /// </summary>
    public static bool interstitialReady = false;
    public static bool interstitialStartReady = false;
    public static bool interstitialBackReady = false;

    public static bool rewardVideoReady = false;

    /// <summary>
    /// Set by the reward callback and consumed by Update; amount starts at 10 so a grant always has
    /// a value.
    /// </summary>
    private bool rewardPlayer = false;
    private double amount = 10;

    void Update()
    {
        // Runs once per reward: the flag is cleared at the end of this block, so one reward
        // callback gives one payout. Example: a reward of 25.7 casts to 25, adding 25 coins and
        // storing 25 as adMobReward.
        if (rewardPlayer == true)
        {
            try
            {
                gManager.coins += (int) amount;
                gManager.adMobReward = (int) amount;
            }
            catch
            {
                // If anything in the block above throws, the fixed 10 is granted and recorded
                // instead.
                gManager.coins += 10;
                gManager.adMobReward = 10;
            }

            // Saving after the coin change persists the new balance, whichever branch was taken.
            gManager.SaveSettings();

            // The watched video is used up, so the button is hidden below until
            // HandleRewardBasedVideoLoaded reports the next video.
            rewardVideoReady = false;

            rewardPlayer = false;
        }

        // Every frame copies the static ready flag onto the Watch Ad button, so the button follows
        // load, fail and close callbacks within one frame; this relies on gManager having been set
        // in Start.
        gManager.GetUIManager().buttonWatchAd.gameObject.SetActive(rewardVideoReady);
    }

    void Start()
    {
        // GameManager must be on this object or a parent; every later ad callback and Update goes
        // through gManager.
        gManager = GetComponentInParent<GameManager>();
        gManager.SetAdMob(this);

        // The rewarded video is one shared instance rather than an object created here, which is
        // why it is loaded again on close instead of destroyed.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (!this.rewardBasedEventHandlersSet)
        {
            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

            this.rewardBasedEventHandlersSet = true;
        }

        // NO_ADS of 0 means ads are allowed; any other value skips the banner and all three
        // interstitials, while the rewarded video below is still requested.
        if (gManager.NO_ADS == 0)
        {
            this.RequestInterstitial();
            this.RequestStartInterstitial();
            this.RequestBackInterstitial();

            this.RequestBanner();
        }

        this.RequestRewardBasedVideo();

        // The static flags may still hold values from an earlier scene, so these two are cleared
        // here; interstitialStartReady and interstitialBackReady are not reset and keep what their
        // load callbacks set.
        interstitialReady = false;
        rewardVideoReady = false;

        rewardPlayer = false;
    }


    /// <summary>
    /// Each call loads the next video into the shared instance; the outcome arrives later through
    /// HandleRewardBasedVideoLoaded or HandleRewardBasedVideoFailedToLoad.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARD_VIDEO_AD_UNIT_ID";

        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void ShowRewardBasedVideo()
    {
        // Unlike the interstitial and banner Show methods, this does not check NO_ADS, so the
        // rewarded video can play when other ads are switched off; an unloaded video makes the
        // call a no-op.
        if (this.rewardBasedVideo != null && this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        rewardVideoReady = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
    {
        // The button then stays hidden; a new load is only requested by Start or
        // HandleRewardBasedVideoClosed.
        rewardVideoReady = false;
    }

    /// <summary>
    /// Reward.Amount is a double from the ad server; 10 is used if reading it throws. The next Update
    /// grants it and hides the button, so the same video cannot be started again.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        try
        {
            amount = args.Amount;
        }
        catch
        {
            amount = 10;
        }

        rewardPlayer = true;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Clears readiness whether or not a reward was earned, then requests the next video so the
        // button can come back once it loads.
        rewardVideoReady = false;

        this.RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        // Runs when the player taps through the video and leaves the app; only the click is
        // logged, and no reward state changes.
        gManager.GetFirebase().LogFirebaseEvent("REWARD_VIDEO_AD_CLICK");

    }


    // ////////////////
    // //INTERSTITIAL//
    // ////////////////
    private void RequestInterstitial()
    {
        // Replace to your specific Ad ID
        string interstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // When an object already exists its handlers are removed first, so the += lines below
        // cannot attach them a second time. After HandleInterstitialClosed the field is null, so
        // the else branch builds a new ad for the unit id.
        if (this.interstitial != null)
        {
            this.interstitial.OnAdLoaded -= this.HandleInterstitialLoaded;
            this.interstitial.OnAdFailedToLoad -= this.HandleInterstitialFailedToLoad;
            this.interstitial.OnAdClosed -= this.HandleInterstitialClosed;
            this.interstitial.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;
        }
        else
        {
            this.interstitial = new InterstitialAd(interstitialID);
        }

        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // Needs all three: an object, a completed load and ads switched on; otherwise nothing is
        // shown and no callback fires.
        if (this.interstitial != null && this.interstitial.IsLoaded() && gManager.NO_ADS == 0)
        {
            this.interstitial.Show();
        }
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        interstitialReady = true;
    }

    public void HandleInterstitialFailedToLoad(object sender, EventArgs args)
    {
        interstitialReady = false;
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Each interstitial object is used for one showing: it is destroyed and dropped, and
        // RequestInterstitial, finding null, creates and loads a replacement.
        interstitialReady = false;

        interstitial.Destroy();
        interstitial = null;

        this.RequestInterstitial();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs e)
    {
        // Logged as a click on the main interstitial; the start and back ads log their own event
        // names.
        gManager.GetFirebase().LogFirebaseEvent("INTERSTITIAL_AD_CLICK");
    }



    // //////////////////////
    // //START INTERSTITIAL//
    // //////////////////////
    private void RequestStartInterstitial()
    {
        // Replace to your specific Ad ID
        string interstitialID = "YOUR_START_INTERSTITIAL_AD_UNIT_ID";

        // Only builds the object when it is missing; the handlers are then attached in either
        // case.
        if (this.interstitialStart == null)
        {
            this.interstitialStart = new InterstitialAd(interstitialID);
        }

        this.interstitialStart.OnAdLoaded += this.HandleStartInterstitialLoaded;
        this.interstitialStart.OnAdFailedToLoad += this.HandleStartInterstitialFailedToLoad;
        this.interstitialStart.OnAdClosed += this.HandleStartInterstitialClosed;
        this.interstitialStart.OnAdLeavingApplication += this.HandleStartOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitialStart.LoadAd(request);
    }

    public void ShowStartInterstitial()
    {
        // After its first close the field is null and only Start requests it, so later calls do
        // nothing for the rest of this component's life.
        if (this.interstitialStart != null && this.interstitialStart.IsLoaded() && gManager.NO_ADS == 0)
        {
            this.interstitialStart.Show();
        }
    }

    public void HandleStartInterstitialLoaded(object sender, EventArgs args)
    {
        interstitialStartReady = true;
    }

    public void HandleStartInterstitialFailedToLoad(object sender, EventArgs args)
    {
        interstitialStartReady = false;
    }

    public void HandleStartInterstitialClosed(object sender, EventArgs args)
    {
        interstitialStartReady = false;

        // Destroyed without a reload: unlike the main and back interstitials, this one is not
        // requested again.
        interstitialStart.Destroy();

        // Unhook the event. Avoid exceptions
        this.interstitialStart.OnAdLoaded -= this.HandleStartInterstitialLoaded;
        this.interstitialStart.OnAdFailedToLoad -= this.HandleStartInterstitialFailedToLoad;
        this.interstitialStart.OnAdClosed -= this.HandleStartInterstitialClosed;
        this.interstitialStart.OnAdLeavingApplication -= this.HandleStartOnAdLeavingApplication;

        // Nulling the field makes ShowStartInterstitial and OnDisable skip this ad from now on.
        interstitialStart = null;
    }

    public void HandleStartOnAdLeavingApplication(object sender, EventArgs e)
    {
        gManager.GetFirebase().LogFirebaseEvent("INTERSTITIAL_START_AD_CLICK");
    }



    // ////////////////////////
    // //INTERSTITIAL BACK/////////
    // ////////////////////////
    private void RequestBackInterstitial()
    {
        // Replace to your specific Ad ID
        string interstitialID = "YOUR_BACK_INTERSTITIAL_AD_UNIT_ID";

        // Same reuse-or-create pattern as RequestInterstitial, with its own handler set so
        // readiness goes to interstitialBackReady.
        if (this.interstitialBack != null)
        {
            this.interstitialBack.OnAdLoaded -= this.HandleBackInterstitialLoaded;
            this.interstitialBack.OnAdFailedToLoad -= this.HandleBackInterstitialFailedToLoad;
            this.interstitialBack.OnAdClosed -= this.HandleBackInterstitialClosed;
            this.interstitialBack.OnAdLeavingApplication -= this.HandleBackOnAdLeavingApplication;
        }
        else
        {
            this.interstitialBack = new InterstitialAd(interstitialID);
        }

        this.interstitialBack.OnAdLoaded += this.HandleBackInterstitialLoaded;
        this.interstitialBack.OnAdFailedToLoad += this.HandleBackInterstitialFailedToLoad;
        this.interstitialBack.OnAdClosed += this.HandleBackInterstitialClosed;
        this.interstitialBack.OnAdLeavingApplication += this.HandleBackOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitialBack.LoadAd(request);
    }

    public void ShowBackInterstitial()
    {
        if (this.interstitialBack != null && this.interstitialBack.IsLoaded() && gManager.NO_ADS == 0)
        {
            this.interstitialBack.Show();
        }
    }

    public void HandleBackInterstitialLoaded(object sender, EventArgs args)
    {
        interstitialBackReady = true;
    }

    public void HandleBackInterstitialFailedToLoad(object sender, EventArgs args)
    {
        interstitialBackReady = false;
    }

    public void HandleBackInterstitialClosed(object sender, EventArgs args)
    {
        // Destroy, drop and rebuild as for the main interstitial, so ShowBackInterstitial works
        // again once the replacement loads.
        interstitialBackReady = false;

        interstitialBack.Destroy();
        interstitialBack = null;

        this.RequestBackInterstitial();
    }

    public void HandleBackOnAdLeavingApplication(object sender, EventArgs e)
    {
        gManager.GetFirebase().LogFirebaseEvent("INTERSTITIAL_BACK_AD_CLICK");
    }



    // ////////
    // //BOTTOM BANNER//
    // ////////
    private void RequestBanner()
    {
        string bannerID = "YOUR_BANNER_AD_UNIT_ID";

        // An existing view is kept and its handlers re-attached; after HandleBannerAdClosed the
        // field is null and a new SmartBanner anchored to the screen bottom is created.
        if (this.bannerView != null)
        {
            this.bannerView.OnAdLoaded -= this.HandleBannerAdLoaded;
            this.bannerView.OnAdFailedToLoad -= this.HandleBannerAdFailedToLoad;
            this.bannerView.OnAdOpening -= this.HandleBannerAdOpened;
            this.bannerView.OnAdClosed -= this.HandleBannerAdClosed;
            this.bannerView.OnAdLeavingApplication -= this.HandleBannerAdLeavingApplication;
        }
        else
        {
            this.bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Bottom);
        }


        this.bannerView.OnAdLoaded += this.HandleBannerAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleBannerAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleBannerAdOpened;
        this.bannerView.OnAdClosed += this.HandleBannerAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleBannerAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // The SDK may show a banner as soon as it loads; HandleBannerAdLoaded hides it again
        // unless bannerShown is set.
        bannerView.LoadAd(request);
    }

    public void ShowBannerAd()
    {
        // NO_ADS blocks showing here, and with ads off Start never creates bannerView, so the
        // banner stays away on both counts.
        if (bannerView != null && gManager.NO_ADS == 0)
        {
            bannerView.Show();
            bannerShown = true;

            Debug.Log("BANNNER VISIBLE");
        }
    }

    public void HideBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            // Clearing bannerShown makes any later load or rebuilt banner stay hidden as well.
            bannerShown = false;

            Debug.Log("BANNNER HIDEN");
        }
    }

    /// <summary>
    /// A freshly loaded or refreshed banner is hidden at once unless ShowBannerAd asked for it, so it
    /// appears only while a panel wants it; this also applies to the banner rebuilt after a close.
    /// </summary>
    public void HandleBannerAdLoaded(object sender, EventArgs args)
    {
        if (bannerView != null && !bannerShown)
        {
            bannerView.Hide();
        }
    }

    public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleBannerAdOpened(object sender, EventArgs args)
    {
        // Logged when the banner opens its ad content.
        gManager.GetFirebase().LogFirebaseEvent("BANNER_AD_OPENED");
    }


    /// <summary>
    /// The closed banner is destroyed and a new one is requested. It stays hidden unless a panel had
    /// asked for it with ShowBannerAd.
    /// </summary>
    public void HandleBannerAdClosed(object sender, EventArgs args)
    {
        bannerView.Destroy();
        bannerView = null;

        this.RequestBanner();
    }

    public void HandleBannerAdLeavingApplication(object sender, EventArgs args)
    {
        gManager.GetFirebase().LogFirebaseEvent("BANNER_AD_CLICK");
    }


    /// <summary>
    /// Detaches every handler from each ad object that still exists, so the shared rewarded video
    /// stops calling this component once it is disabled; ads already nulled by a close are skipped
    /// by the null checks.
    /// </summary>
    private void OnDisable()
    {

        if (rewardBasedVideo != null)
        {
            rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
        }

        if (interstitial != null)
        {
            interstitial.OnAdLoaded -= this.HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad -= this.HandleInterstitialFailedToLoad;
            interstitial.OnAdClosed -= this.HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;

        }

        if (interstitialStart != null)
        {
            this.interstitialStart.OnAdLoaded -= this.HandleStartInterstitialLoaded;
            this.interstitialStart.OnAdFailedToLoad -= this.HandleStartInterstitialFailedToLoad;
            this.interstitialStart.OnAdClosed -= this.HandleStartInterstitialClosed;
            this.interstitialStart.OnAdLeavingApplication -= this.HandleStartOnAdLeavingApplication;

        }

        if (interstitialBack != null)
        {
            this.interstitialBack.OnAdLoaded -= this.HandleBackInterstitialLoaded;
            this.interstitialBack.OnAdFailedToLoad -= this.HandleBackInterstitialFailedToLoad;
            this.interstitialBack.OnAdClosed -= this.HandleBackInterstitialClosed;
            this.interstitialBack.OnAdLeavingApplication -= this.HandleBackOnAdLeavingApplication;
        }

        if (bannerView != null)
        {
            bannerView.OnAdLoaded -= this.HandleBannerAdLoaded;
            bannerView.OnAdFailedToLoad -= this.HandleBannerAdFailedToLoad;
            bannerView.OnAdOpening -= this.HandleBannerAdOpened;
            bannerView.OnAdClosed -= this.HandleBannerAdClosed;
            bannerView.OnAdLeavingApplication -= this.HandleBannerAdLeavingApplication;
        }
    }
}
