// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): interstitials whose events arrive on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

	public class CustomNativeEventArgs : EventArgs { }

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		readonly string id;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { id = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[ads] interstitial requested");
			Host.later(() =>
			{
				if (string.IsNullOrEmpty(id))
				{
					Console.WriteLine("[ads] interstitial failed: no unit id");
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no unit id" });
					return;
				}
				loaded = true;
				Console.WriteLine("[ads] interstitial loaded " + id);
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("[ads] interstitial shown " + id);
			// Opening and closed fire together on the next frame; the SDK raises OnAdClosed only
			// when the user dismisses the ad.
			Host.later(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}
