/*
 * Bootstrap tab, titled "Bootstrap". It feeds the log service's bootstrapper events to the shared
 * base, which sums their time and builds one row per measure on Initialize. The class name serves
 * as the analytic screen id.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.BootstrapEvents
{
	[Export(typeof(IStartupPerformanceTestToolBootstrapEventsTabViewModel))]
	public class StartupPerformanceTestToolBootstrapEventsTabViewModel : StartupPerformanceTestToolTabViewModelBase, IStartupPerformanceTestToolBootstrapEventsTabViewModel
	{
		public StartupPerformanceTestToolBootstrapEventsTabViewModel(
			[NotNull] IStartupPerformanceLogService startupPerformanceLogService,
			[NotNull] IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
			: base("Bootstrap", nameof(StartupPerformanceTestToolBootstrapEventsTabViewModel), startupPerformanceLogService.BootstrapperEvents,
			       performanceMeasureViewModelFactory)
		{
		}
	}
}
