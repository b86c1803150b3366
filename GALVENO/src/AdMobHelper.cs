/*
 * Keeps one AdMob interstitial loaded and tracks its lifecycle in a shared status field.
 * initInterstitial decodes the unit ID and starts the first load. The ad's events then move the
 * status, and update, called each frame, reloads at once after a close or after 20 seconds of
 * failure.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public static class AdMobHelper
{

	private enum Status
	{
		Initing = 0,
		Fetching,
		Fetched,
		Served,
		Closed,
		Failed,
	}

	/// <summary>
	/// Stays Initing until a load request is issued, so isReady and isFetching both report false
	/// before then.
	/// </summary>
	static Status status = Status.Initing;

	//using Admob
	private static string interstitialUnitID;
	private static float failedTime = 0.0f;

	public static void initInterstitial(string _interstitialUnitID)
	{
		interstitialUnitID = Snippets.B64.dec(_interstitialUnitID, false);

		if (interstitialUnitID == null)
		{
			// Valid ad unit ID was not set.
			Debug.Log("Warning: Invalid unit id");
		}

		Debug.Log("Ads init " + interstitialUnitID);

		requestAdmobInterstitial(interstitialUnitID);
	}

	public static void update()
	{
		if (status == Status.Failed)
		{
			failedTime += Time.deltaTime;
			// Frame deltas add up here, so at 60 fps a retry comes after about 1200 frames.
			if (failedTime  > 20.0f)
			{
				failedTime = 0.0f;
				requestAdmobInterstitial(interstitialUnitID);
			}
		}

		if (status == Status.Closed)
		{
			requestAdmobInterstitial(interstitialUnitID);
		}
	}

	public static bool isReady()
	{
		return status == Status.Fetched;
	}

	public static bool isFetching()
	{
		return status == Status.Fetching;
	}

	public static bool show()
	{
		if (interstitialAd == null) return false;
		if (!interstitialAd.IsLoaded()) return false;

		status = Status.Served;
		interstitialAd.Show();
		return true;
	}

	static InterstitialAd interstitialAd;

	static void requestAdmobInterstitial(string adUnitId)
	{
		try
		{
			// The ad object and its handlers are created once and reused for every reload, so
			// handlers are never attached twice.
			if (interstitialAd == null)
			{
				interstitialAd = new InterstitialAd(adUnitId);
				interstitialAd.OnAdClosed += OnAdClosed;
				interstitialAd.OnAdLoaded += OnAdLoaded;
				interstitialAd.OnAdFailedToLoad += OnAdFailed;
			}

			AdRequest request = new AdRequest.Builder()
				.AddTestDevice(Snippets.B64.dec("OUI4NzhCOUUwQzQwNUUyODRCMkJENUM3OTU4QkExQzY=", false)) // test device
				.Build();

			interstitialAd.LoadAd(request);

			status = Status.Fetching;
		}
		catch
		{
			Debug.Log("Ads exception");
		}
	}

	static void OnAdClosed(object sender, EventArgs args)
	{
		status = Status.Closed;
	}

	static void OnAdLoaded(object sender, EventArgs args)
	{
		status = Status.Fetched;
	}

	static void OnAdFailed(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		Debug.Log("Ads failed " + args.Message);
		status = Status.Failed;
	}

}
