/*
 * Two public strings, ButtonURL and ImageURL, and nothing else.
 */
namespace Crosspromo
{
	public class Banner
	{
		public string ButtonURL;
		public string ImageURL;
	}
}
