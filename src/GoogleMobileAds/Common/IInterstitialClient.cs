using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// A platform independent client interface for handling interstitial ad callback events.
	/// </summary>
	public interface IInterstitialClient
	{
		/// <summary>
		/// Called when an ad request has successfully loaded an ad.
		/// </summary>
		event EventHandler<EventArgs> OnAdLoaded;

		/// <summary>
		/// Called when an ad request failed to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Called when the ad is displayed full screen.
		/// </summary>
		event EventHandler<EventArgs> OnAdOpening;

		/// <summary>
		/// Called when the ad closed.
		/// </summary>
		event EventHandler<EventArgs> OnAdClosed;

		/// <summary>
		/// Called when the ad causes the user to leave the application.
		/// </summary>
		event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Creates an interstitial ad with the specified unit ID.
		/// </summary>
		void CreateInterstitialAd(string adUnitId);

		/// <summary>
		/// Loads a new interstitial.
		/// </summary>
		void LoadAd(AdRequest request);

		/// <summary>
		/// Returns whether or not the current interstitial is loaded.
		/// </summary>
		bool IsLoaded();

		/// <summary>
		/// Shows the interstitial loaded into the InterstitialClient.
		/// </summary>
		void ShowInterstitial();

		/// <summary>
		/// Destroys the interstitial.
		/// </summary>
		void DestroyInterstitial();
	}
}
