using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	/// <summary> 
	/// Note: This is an Google internal interface, not recommended for public use.
	/// 
	/// Defines functionality that should be implemented by native ad loaders. 
	/// </summary>
	public interface IAdLoaderClient
	{
		/// <summary> 
		/// Occurs when the ad fails to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary> 
		/// Occurs when a CustomNativeTemplate ad is received.
		/// </summary>
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		/// <summary>
		/// Start loading an ad.
		/// </summary>
		void LoadAd(AdRequest request);
	}
}
