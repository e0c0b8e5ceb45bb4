/*
 * Critical-events tab, titled "Critical". It passes the log service's critical events to the
 * shared measure-list base, which sums their elapsed time for tab ordering and creates one row per
 * measure on Initialize. The class name doubles as the analytic screen id.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.CriticalEvents
{
	[Export(typeof(IStartupPerformanceTestToolCriticalEventsTabViewModel))]
	public class StartupPerformanceTestToolCriticalEventsTabViewModel : StartupPerformanceTestToolTabViewModelBase,
	                                                                    IStartupPerformanceTestToolCriticalEventsTabViewModel
	{
		public StartupPerformanceTestToolCriticalEventsTabViewModel(
			[NotNull] IStartupPerformanceLogService startupPerformanceLogService,
			[NotNull] IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
			: base("Critical", nameof(StartupPerformanceTestToolCriticalEventsTabViewModel), startupPerformanceLogService.CriticalEvents, performanceMeasureViewModelFactory)
		{
		}
	}
}
