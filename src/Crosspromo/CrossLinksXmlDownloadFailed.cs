/*
 * Parameterless delegate signature raised when a cross-links XML download fails.
 */
namespace Crosspromo
{
	public delegate void CrossLinksXmlDownloadFailed();
}
