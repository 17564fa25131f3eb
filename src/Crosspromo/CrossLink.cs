/*
 * Six public string fields to be filled and read, with no behaviour.
 */
namespace Crosspromo
{
	public class CrossLink
	{
		public string AppName;
		public string BundleName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
	}
}
