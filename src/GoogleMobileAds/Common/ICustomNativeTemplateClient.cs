using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
	/// <summary> 
	/// Note: This is an Google internal interface, not recommended for public use.
	/// 
	/// Defines functionality that should be implemented by custom native templates. 
	/// </summary> 
	public interface ICustomNativeTemplateClient
	{
		/// <summary>
		/// Gets the id of the encapsulated custom native ad.
		/// </summary>
		/// 
		/// <returns>The creative template id of the encapsulated custom native ad.
		/// </returns>
		string GetTemplateId();

		/// <summary>
		/// Gets the asset for this key.
		/// </summary>
		/// <returns>The image asset with the specified key. Returns null if the asset with that 
		/// key is not an image or does not exist.</returns>
		/// <param name="key">The key of the image asset as defined in the case of 
		/// encapsulated custom native ad.</param>
		byte[] GetImageByteArray(string key);

		/// <summary>
		/// Gets the available asset names defined in the custom native ad.
		/// </summary>
		/// <returns>A <see cref="List{String}"/> containing available 
		/// asset names defined in the object of the encapsulated custom native ad. </returns>
		List<string> GetAvailableAssetNames();

		/// <summary> 
		/// Gets the text asset for the given key. 
		/// </summary> 
		/// <returns>The text of the asset. Returns null if the asset with that key is not text 
		/// or does not exist.</returns> 
		/// <param name="key">The key of the asset as defined in the case of the encapsulated 
		/// custom native ad.</param> 
		string GetText(string key);

		/// <summary>
		/// Causes custom behavior for the specified asset to be executed. This should be called
		/// when the custom native template ad is clicked on.  Assets can be clickable together,
		/// in which case a click on any of them will perform the action, or individually. In this
		/// case, separate calls to this method should be used.
		/// </summary>
		/// <param name="assetName">Name of an available asset.</param>
		void PerformClick(string assetName);

		#region Helper methods
		/// <summary>
		/// Does the impression tracking for the custom native ad.
		/// </summary>
		void RecordImpression();
		#endregion
	}
}
