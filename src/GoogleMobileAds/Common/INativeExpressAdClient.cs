using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// A platform independent client interface for handling native express ad callback events.
	/// </summary>
	public interface INativeExpressAdClient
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
		/// Called when an ad opened an overlay that covers the screen.
		/// </summary>
		event EventHandler<EventArgs> OnAdOpening;

		/// <summary>
		/// Called when the user returned from the app after an ad has been opened.
		/// </summary>
		event EventHandler<EventArgs> OnAdClosed;

		/// <summary>
		/// Called when the ad causes the user to leave the application.
		/// </summary>
		event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Creates a native express ad view with the specified size and position.
		/// </summary>
		void CreateNativeExpressAdView(string adUnitId,
		                               AdSize adSize,
		                               AdPosition position);

		/// <summary>
		/// Creates a native express ad view with the specified size at the specified
		/// coordinates.
		/// </summary>
		void CreateNativeExpressAdView(string adUnitId,
		                               AdSize adSize,
		                               int x,
		                               int y);

		/// <summary>
		/// Loads a native express ad.
		/// </summary>
		void LoadAd(AdRequest request);

		/// <summary>
		/// Shows the native express ad view on the screen. If the ad is not loaded, the
		/// view will be shown after a successful load.
		/// </summary>
		void ShowNativeExpressAdView();

		/// <summary>
		/// Hides the native express ad view from the screen.
		/// </summary>
		void HideNativeExpressAdView();

		/// <summary>
		/// Destroys the native express ad.
		/// </summary>
		void DestroyNativeExpressAdView();
	}
}
