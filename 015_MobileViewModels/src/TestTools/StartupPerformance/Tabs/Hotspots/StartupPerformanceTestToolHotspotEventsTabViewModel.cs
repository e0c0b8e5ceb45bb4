/*
 * Hotspots tab, titled "Hotspots". It hands the log service's hotspot measures to the shared
 * measure-list base, where their elapsed time is summed for tab ordering and rows are built on
 * Initialize. The class name is its analytic screen id.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.Hotspots
{
	[Export(typeof(IStartupPerformanceTestToolHotspotEventsTabViewModel))]
	public class StartupPerformanceTestToolHotspotEventsTabViewModel : StartupPerformanceTestToolTabViewModelBase,
	                                                                   IStartupPerformanceTestToolHotspotEventsTabViewModel
	{
		public StartupPerformanceTestToolHotspotEventsTabViewModel(
			[NotNull] IStartupPerformanceLogService startupPerformanceLogService,
			[NotNull] IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
			: base("Hotspots", nameof(StartupPerformanceTestToolHotspotEventsTabViewModel), startupPerformanceLogService.Hotspots, performanceMeasureViewModelFactory)
		{
		}
	}
}
