using System.Globalization;
using UnityEngine;

namespace Cross.WebService
{
	public static class Utility
	{
		/// <summary>
		/// The id of the player record that Service parsed last; empty while there is none.
		/// </summary>
		public static string GenerateId
		{
			get { return Service.User != null ? Service.User.generateId : string.Empty; }
		}

		public static bool Japanese
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja"; }
		}

		public static string CountryCodeSim
		{
			get { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
		}

		public static int VersionCode
		{
			get { return typeof(Utility).Assembly.GetName().Version.Major; }
		}

		public static string DeviceModel
		{
			get { return SystemInfo.deviceModel; }
		}
	}
}
