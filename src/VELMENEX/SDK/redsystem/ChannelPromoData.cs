namespace VELMENEX.SDK.redsystem
{
	/// <summary>
	/// One item of the config's channelPromo list. channelRule is a URL, or a format string that takes
	/// the package name.
	/// </summary>
	public class ChannelPromoData
	{
		public string promoIconUrl;
		public string promoName;
		public string promoPackageName;
		public string channelRule;
		public string channelPackage;

		public static void Event(string id)
		{
			TJGsa.Event(new TJGsa.Param(){id = id});
		}

		public static string ReplacePackageName(string packageName)
		{
			return packageName.Replace(".", "_");
		}
	}
}
