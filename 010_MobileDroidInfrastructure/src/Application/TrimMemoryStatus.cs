/*
 * Levels of memory pressure last reported: none, mild or full.
 */
namespace Mobile.Droid.Infrastructure.Application
{
	public enum TrimMemoryStatus
	{
		None,
		Mild,
		Full,
	}
}
