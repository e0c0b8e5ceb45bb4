/*
 * The five tabs of the startup performance screen, in their declared order.
 */
namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public enum StartupPerformanceTabs
	{
		CriticalEvents,
		BootstrapEvents,
		UIEvents,
		Hotspots,
		FullLog
	}
}
