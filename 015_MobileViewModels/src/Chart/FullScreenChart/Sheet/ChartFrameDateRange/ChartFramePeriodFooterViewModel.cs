/*
 * The footer entry of the date-range sheet, which opens the full period selector. On click, it
 * builds a tabbed selector through the injected delegate, passing the same period and JSON
 * contexts. It starts the selector's initialization with default tab parameters, pushes the
 * selector onto the navigation stack, and clears the selected sheet so the sheet goes away.
 * Dispose tracks its own state to report a second call.
 */
using System;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Chart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public sealed class ChartFramePeriodFooterViewModel : ViewModel, IChartFramePeriodFooterViewModel, IChartFramePeriodViewModelBase, Core.Tools.NotifyPropertyChanged.IViewModel, System.ComponentModel.INotifyPropertyChanged, IDisposable
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ChartFramePeriodFooterViewModel");

	private readonly IChartFramePeriodContext _chartFramePeriodContext;

	private readonly IChartJsonContext _chartJsonContext;

	private readonly INavigationService _navigationService;

	private readonly Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> _periodSelectorTabbedViewModelFactory;

	private readonly IThreadSafeChartContext _threadSafeChartContext;

	private bool _isDisposed;

	public INavigationCommand ClickCommand { get; }

	public ChartFramePeriodFooterViewModel(IThreadSafeChartContext threadSafeChartContext, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, INavigationCommandFactory navigationCommandFactory, INavigationService navigationService, Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> periodSelectorTabbedViewModelFactory)
	{
		_chartFramePeriodContext = chartFramePeriodContext;
		_chartJsonContext = chartJsonContext;
		_threadSafeChartContext = threadSafeChartContext;
		_navigationService = navigationService;
		_periodSelectorTabbedViewModelFactory = periodSelectorTabbedViewModelFactory;
		ClickCommand = navigationCommandFactory.Create(OnNavigationCommandClick);
	}

	private void OnNavigationCommandClick()
	{
		IPeriodSelectorTabbedViewModel periodSelectorTabbedViewModel = _periodSelectorTabbedViewModelFactory(_chartFramePeriodContext, _chartJsonContext);
		// InitializeAsync is started but not awaited, so the push happens while initialization may
		// still be running.
		periodSelectorTabbedViewModel.InitializeAsync(new TabbedViewModelInitParameters<PeriodSelectorTabKind>());
		_navigationService.Push(periodSelectorTabbedViewModel);
		// The sheet is cleared after the push, so the selector is already on the stack when the
		// sheet disappears.
		_threadSafeChartContext.SelectedSheetContext.SetValue(null);
	}

	public override void Dispose()
	{
		// A repeated call is only logged. Execution continues, so the command and the base are
		// disposed again.
		if (_isDisposed)
		{
			_logger.DevError("double dispose is prohibited for this item");
		}
		_isDisposed = true;
		((IDisposable)ClickCommand).Dispose();
		base.Dispose();
	}
}
