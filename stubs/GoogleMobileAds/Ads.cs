// Stand-in for the mobile ads plug-in (GoogleMobileAds.Api): ads "load" one frame after the request,
// Show prints the ad and raises its opening/reward/closed events on later frames.
using System;
using UnityEngine;

#pragma warning disable 67

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
		public double Amount { get; set; }
	}

	// Shared part of the stand-in ads: load one frame later, show = opening, then closed.
	public abstract class AdStandIn
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		/// <summary>
		/// Never raised in this stub, where every Load succeeds one frame later; the real SDK
		/// raises it when a request fails.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected string kind;
		protected string adUnitId;
		private bool loaded;
		private bool destroyed;
		private int request;

		protected void Load()
		{
			int ticket = ++request;
			Engine.NextFrame(() =>
			{
				if (destroyed || ticket != request)
				{
					return;
				}
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded && !destroyed;
		}

		public virtual void Show()
		{
			Console.Out.WriteLine("[ad] " + kind + " shown (" + adUnitId + ")");
			loaded = false;
			Engine.NextFrame(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				Opened();
				Engine.NextFrame(() =>
				{
					Console.Out.WriteLine("[ad] " + kind + " closed");
					OnAdClosed?.Invoke(this, EventArgs.Empty);
				});
			});
		}

		protected virtual void Opened()
		{
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}

	public class InterstitialAd : AdStandIn
	{
		public InterstitialAd(string adUnitId)
		{
			kind = "interstitial";
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}
	}

	public class BannerView : AdStandIn
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			kind = "banner";
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public override void Show()
		{
			Console.Out.WriteLine("[ad] banner shown");
		}

		public void Hide()
		{
			Console.Out.WriteLine("[ad] banner hidden");
		}
	}

	public class RewardBasedVideoAd : AdStandIn
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;

		private RewardBasedVideoAd()
		{
			kind = "rewarded video";
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			Load();
		}

		protected override void Opened()
		{
			// The reward is fixed at 10 here and is given as soon as the ad opens, whereas the
			// real SDK takes the amount from the ad unit's settings.
			Console.Out.WriteLine("[ad] reward 10");
			OnAdRewarded?.Invoke(this, new Reward { Amount = 10 });
		}
	}
}
