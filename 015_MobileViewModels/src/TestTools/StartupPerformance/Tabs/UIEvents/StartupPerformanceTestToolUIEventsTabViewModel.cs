/*
 * UI tab, titled "UI". It supplies the log service's UI events to the shared measure-list base,
 * which totals their elapsed time for ordering tabs and creates one row per measure on Initialize.
 * The class name is the analytic screen id.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.UIEvents
{
	[Export(typeof(IStartupPerformanceTestToolUIEventsTabViewModel))]
	public class StartupPerformanceTestToolUIEventsTabViewModel : StartupPerformanceTestToolTabViewModelBase,
	                                                              IStartupPerformanceTestToolUIEventsTabViewModel
	{
		public StartupPerformanceTestToolUIEventsTabViewModel(
			[NotNull] IStartupPerformanceLogService startupPerformanceLogService,
			[NotNull] IPerformanceMeasureViewModelFactory performanceMeasureViewModelFactory)
			: base("UI", nameof(StartupPerformanceTestToolUIEventsTabViewModel), startupPerformanceLogService.UIEvents, performanceMeasureViewModelFactory)
		{
		}
	}
}
