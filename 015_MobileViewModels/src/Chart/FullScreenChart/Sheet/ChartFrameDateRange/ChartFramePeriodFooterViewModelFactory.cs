/*
 * An exported factory that holds the navigation command factory, the navigation service and the
 * selector-building delegate. It pairs them with the caller's chart contexts to create a period
 * footer view model.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

[Export(typeof(IChartFramePeriodFooterViewModelFactory))]
public class ChartFramePeriodFooterViewModelFactory : IChartFramePeriodFooterViewModelFactory
{
	private readonly INavigationCommandFactory _navigationCommandFactory;

	private readonly INavigationService _navigationService;

	private readonly Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> _periodSelectorTabbedViewModelFactory;

	public ChartFramePeriodFooterViewModelFactory(INavigationCommandFactory navigationCommandFactory, INavigationService navigationService, Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> periodSelectorTabbedViewModelFactory)
	{
		_navigationCommandFactory = navigationCommandFactory;
		_navigationService = navigationService;
		_periodSelectorTabbedViewModelFactory = periodSelectorTabbedViewModelFactory;
	}

	/// <summary>
	/// Every call creates a separate footer with its own click command. Each one must be disposed
	/// exactly once, because a second Dispose is logged as an error.
	/// </summary>
	public IChartFramePeriodFooterViewModel Create(IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
	{
		return new ChartFramePeriodFooterViewModel(threadSafeChartContext, chartFramePeriodContext, chartJsonContext, _navigationCommandFactory, _navigationService, _periodSelectorTabbedViewModelFactory);
	}
}
