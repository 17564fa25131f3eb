/*
 * Names two platforms, iOS and Android, plus an Unknown value.
 */
namespace Crosspromo
{
	public enum Platform
	{
		iOS,
		Android,
		Unknown
	}
}
