/*
 * Data only: six public strings and the int ShowCount, with no methods.
 */
namespace Crosspromo
{
	public class PushCampaign
	{
		public string PushCampaignId;
		public string AppName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
		public int ShowCount;
	}
}
