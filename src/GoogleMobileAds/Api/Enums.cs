using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Explicit values 0 to 2; Unknown is zero, the default for an unset field.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Gender unknown
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Male
		/// </summary>
		Male = 1,

		/// <summary>
		/// Female
		/// </summary>
		Female = 2
	}

	/// <summary>
	/// Enum for the different custom native ad types
	/// </summary>
	public enum NativeAdType
	{
		/// <summary>
		/// The custom template ad type
		/// </summary>
		CustomTemplate
	};
}
