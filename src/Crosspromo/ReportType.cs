/*
 * Kinds of report, numbered upward in order from PushShow as zero.
 */
namespace Crosspromo
{
	public enum ReportType
	{
		PushShow = 0,
        PushTransition,
        AppStart,
		CrosspromoTransition,
        AppInstall
	}
}
