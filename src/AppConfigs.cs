/*
 * Central constants for the app: store product IDs grouped by store, plus the fixed prompt texts
 * shown in dialogs. Each Iapid_* property asks getPlatformCode for the current store and returns
 * the matching per-store constant. If the platform value matches none of the three cases, the
 * property returns an empty string. As written, getPlatformCode gives Unity_GOOGLEPLAY both in the
 * editor and on devices, so the properties return the GOOGLEPLAY constants.
 */
using UnityEngine;

public class AppConfigs
{
	/// <summary>
	/// Product ID for the unlock-everything purchase. The store is read again on every access, so
	/// nothing is cached between calls.
	/// </summary>
	public static string Iapid_Full
	{
		get
		{
			AppConfigs.PlatFormType platFormType = AppConfigs.getPlatformCode();
			switch (platFormType)
			{
				case AppConfigs.PlatFormType.Unity_IOS:
					return AppConfigs.Iapid_Full_IOS;
				case AppConfigs.PlatFormType.Unity_GOOGLEPLAY:
					return AppConfigs.Iapid_Full_GOOGLEPLAY;
				case AppConfigs.PlatFormType.Unity_AMAZON:
					return AppConfigs.Iapid_Full_AMAZON;
			}
			// Reached only for a PlatFormType value outside the three cases, such as an integer
			// cast to the enum. Callers then get an empty ID rather than an exception.
			return string.Empty;
		}
	}

	/// <summary>
	/// Product ID for the decorations purchase, with the same store switch and empty-string
	/// fallback as Iapid_Full.
	/// </summary>
	public static string Iapid_Decoration
	{
		get
		{
			AppConfigs.PlatFormType platFormType = AppConfigs.getPlatformCode();
			switch (platFormType)
			{
				case AppConfigs.PlatFormType.Unity_IOS:
					return AppConfigs.Iapid_Decoration_IOS;
				case AppConfigs.PlatFormType.Unity_GOOGLEPLAY:
					return AppConfigs.Iapid_Decoration_GOOGLEPLAY;
				case AppConfigs.PlatFormType.Unity_AMAZON:
					return AppConfigs.Iapid_Decoration_AMAZON;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Product ID for the levels purchase, with the same store switch and empty-string fallback as
	/// Iapid_Full.
	/// </summary>
	public static string Iapid_Levels
	{
		get
		{
			AppConfigs.PlatFormType platFormType = AppConfigs.getPlatformCode();
			switch (platFormType)
			{
				case AppConfigs.PlatFormType.Unity_IOS:
					return AppConfigs.Iapid_Levels_IOS;
				case AppConfigs.PlatFormType.Unity_GOOGLEPLAY:
					return AppConfigs.Iapid_Levels_GOOGLEPLAY;
				case AppConfigs.PlatFormType.Unity_AMAZON:
					return AppConfigs.Iapid_Levels_AMAZON;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Product ID for the remove-ads purchase, with the same store switch and empty-string fallback
	/// as Iapid_Full.
	/// </summary>
	public static string Iapid_Ads
	{
		get
		{
			AppConfigs.PlatFormType platFormType = AppConfigs.getPlatformCode();
			switch (platFormType)
			{
				case AppConfigs.PlatFormType.Unity_IOS:
					return AppConfigs.Iapid_Ads_IOS;
				case AppConfigs.PlatFormType.Unity_GOOGLEPLAY:
					return AppConfigs.Iapid_Ads_GOOGLEPLAY;
				case AppConfigs.PlatFormType.Unity_AMAZON:
					return AppConfigs.Iapid_Ads_AMAZON;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Both the editor branch and the fallback return Unity_GOOGLEPLAY, so the result does not
	/// depend on Application.platform. The editor check stands apart from the fallback, so editor
	/// runs stay on the GOOGLEPLAY IDs whatever the device default is.
	/// </summary>
	public static AppConfigs.PlatFormType getPlatformCode()
	{
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			return AppConfigs.PlatFormType.Unity_GOOGLEPLAY;
		}
		AppConfigs.PlatFormType result = AppConfigs.PlatFormType.Unity_GOOGLEPLAY;
		return result;
	}

	/// <summary>
	/// Per-store product IDs. The Iapid_* properties pick one from each group of three, so every
	/// purchase needs an entry for each store.
	/// </summary>
	public const string Iapid_Full_IOS = "YOUR_IOS_PRODUCT_ID_UNLOCKALL";

	public const string Iapid_Decoration_IOS = "YOUR_IOS_PRODUCT_ID_DECORATIONS";

	public const string Iapid_Levels_IOS = "YOUR_IOS_PRODUCT_ID_LEVELS";

	public const string Iapid_Ads_IOS = "YOUR_IOS_PRODUCT_ID_NOADS";

	public const string Iapid_Full_GOOGLEPLAY = "YOUR_GOOGLEPLAY_PRODUCT_ID_UNLOCKALL";

	public const string Iapid_Decoration_GOOGLEPLAY = "YOUR_GOOGLEPLAY_PRODUCT_ID_DECORATIONS";

	public const string Iapid_Levels_GOOGLEPLAY = "YOUR_GOOGLEPLAY_PRODUCT_ID_LEVELS";

	public const string Iapid_Ads_GOOGLEPLAY = "YOUR_GOOGLEPLAY_PRODUCT_ID_NOADS";

	public const string Iapid_Full_AMAZON = "YOUR_AMAZON_PRODUCT_ID_UNLOCKALL";

	public const string Iapid_Decoration_AMAZON = "YOUR_AMAZON_PRODUCT_ID_DECORATIONS";

	public const string Iapid_Levels_AMAZON = "YOUR_AMAZON_PRODUCT_ID_LEVELS";

	public const string Iapid_Ads_AMAZON = "YOUR_AMAZON_PRODUCT_ID_NOADS";

	public const string Privacy_Url = "http://www.studio.example/privacy/";

	/// <summary>
	/// Message texts for confirmation and notice dialogs. These are plain constants with no store
	/// switch.
	/// </summary>
	public const string Net_NotAvailable = "Please connect to internet and try again!";

	public const string GoMap_tips = "Are you sure you want to return to the map page?";

	public const string GoHome_tips = "Are you sure you want to return to the home page?";

	public const string GoDress_tips = "Are you sure you want to return to the dress room?";

	public const string SkipLevel_tips = "You have not used all of the tools! Are you sure you want to skip it? ";

	public const string ResetGame_tips = "Are you sure you want to reset the game?";

	public const string RepeatBuy_tips = "You have already purchased this package!";

	public const string CompletePreLevel_tips = "Please finish previous level!";

	/// <summary>
	/// Store targets in order Unity_IOS = 0, Unity_GOOGLEPLAY = 1, Unity_AMAZON = 2. The order
	/// matters only if the value is stored or cast as an integer.
	/// </summary>
	public enum PlatFormType
	{
		Unity_IOS,
		Unity_GOOGLEPLAY,
		Unity_AMAZON
	}
}
