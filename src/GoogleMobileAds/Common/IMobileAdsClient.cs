namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Platform client for SDK-wide setup, keyed by the AdMob app ID.
	/// </summary>
	public interface IMobileAdsClient
	{
		/// <summary>
		/// Initialize the Google Mobile Ads SDK.
		/// </summary>
		/// <param name="appId">App ID of your Google AdMob app.</param>
		void Initialize(string appId);
	}
}
