// Stand-in for the Google Mobile Ads (AdMob) plug-in: loads succeed, shows and hides are logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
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
		public string Message { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public AdPosition position { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			// In this stub, OnAdLoaded fires before LoadAd returns, whereas AdMob raises it only
			// after the network request completes.
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			Debug.Log("AdMob banner shown at " + position);
		}

		public void Hide()
		{
			Debug.Log("AdMob banner hidden");
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("AdMob interstitial not loaded");
				return;
			}
			loaded = false;
			Debug.Log("AdMob interstitial shown");
		}
	}
}
