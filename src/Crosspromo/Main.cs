using UnityEngine;

namespace Crosspromo
{
	/// <summary>
	/// Settings of the cross-promotion: the promo server, this app's platform and bundle.
	/// </summary>
	public static class Main
	{
		/// <summary>
		/// The promo server; it points at this machine, where a plain file server gives the XML.
		/// </summary>
		public static string ServerURL = "http://localhost:8080/";

		public static string bundleId = "com.examplestudio.seabattle";

		public static Platform platform
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android: return Platform.Android;
					case RuntimePlatform.IPhonePlayer: return Platform.iOS;
					default: return Platform.Unknown;
				}
			}
		}
	}
}
