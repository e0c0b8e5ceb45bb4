/*
 * An exported factory that holds the shared services and, on each call, combines them with the
 * caller's chart contexts and symbol context to build a new date-range sheet view model. Of the
 * services injected into the constructor, only the row factory, the async command factory, the
 * dialog service and the go-to mediator are kept and passed on to the sheet. The caller supplies
 * the per-chart state.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.CurrentSymbol;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

[Export(typeof(IChartFrameDateRangeSheetViewModelFactory))]
public sealed class ChartFrameDateRangeSheetViewModelFactory : IChartFrameDateRangeSheetViewModelFactory
{
	private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;

	private readonly IChartFrameDateRangeViewModelFactory _chartFrameDateRangeViewModelFactory;

	private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;

	private readonly IDialogService _dialogService;

	public ChartFrameDateRangeSheetViewModelFactory(IChartFrameDateRangeViewModelFactory chartFrameDateRangeViewModelFactory, INavigationService navigationService, INavigationCommandFactory navigationCommandFactory, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, IDialogService dialogService, IChartGoToDateTimeMediator chartGoToDateTimeMediator, ICurrentSymbolContextService currentSymbolContextService)
	{
		_chartFrameDateRangeViewModelFactory = chartFrameDateRangeViewModelFactory;
		_asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
		_dialogService = dialogService;
		_chartGoToDateTimeMediator = chartGoToDateTimeMediator;
	}

	/// <summary>
	/// Each call returns a new instance that subscribes to chartJsonContext events in its
	/// constructor, so every instance needs Dispose to release those handlers.
	/// </summary>
	public IChartFrameDateRangeSheetViewModel Create(IThreadSafeChartContext threadSafeChartContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext)
	{
		return new ChartFrameDateRangeSheetViewModel(threadSafeChartContext, _chartFrameDateRangeViewModelFactory, chartJsonContext, _asyncMobileRelayCommandFactory, _dialogService, _chartGoToDateTimeMediator, symbolContext);
	}
}
