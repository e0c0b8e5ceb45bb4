/*
 * A bottom-sheet view model that lets the user pick a chart date range, built on
 * DateRangeSelectorViewModel, which receives the same thread-safe context, row factory and chart
 * JSON context. It closes itself by raising CloseRequested whenever the chart JSON context reports
 * that the frame period changed or that only the date range changed. Its calendar command shows a
 * date/time dialog, and on success it asks the go-to mediator to reload data before closing.
 * Dispose removes the same two handlers the constructor added, disposes the command and then
 * disposes the base.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public sealed class ChartFrameDateRangeSheetViewModel : DateRangeSelectorViewModel, IChartFrameDateRangeSheetViewModel, IDateRangeSelectorViewModel, Core.Tools.NotifyPropertyChanged.IViewModel, System.ComponentModel.INotifyPropertyChanged, IDisposable
{
	private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;

	private readonly IChartJsonContext _chartJsonContext;

	private readonly IDialogService _dialogService;

	private readonly ISymbolContext _symbolContext;

	/// <summary>
	/// Returns the same localized string as Title, so analytics identifies the screen by its
	/// visible caption.
	/// </summary>
	public string AnalyticScreenId => Title;

	public string Title => MobileStrings.MarketReplay_DateRange;

	public IMobileCommand GoToCalendarCommand { get; }

	public event Action? CloseRequested;

	public ChartFrameDateRangeSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IChartFrameDateRangeViewModelFactory chartFrameDateRangeViewModelFactory, IChartJsonContext chartJsonContext, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, IDialogService dialogService, IChartGoToDateTimeMediator chartGoToDateTimeMediator, ISymbolContext symbolContext)
		: base(threadSafeChartContext, chartFrameDateRangeViewModelFactory, chartJsonContext)
	{
		_chartJsonContext = chartJsonContext;
		_dialogService = dialogService;
		_chartGoToDateTimeMediator = chartGoToDateTimeMediator;
		_symbolContext = symbolContext;
		GoToCalendarCommand = asyncMobileRelayCommandFactory.Create(GoToCalendarAsync);
		// A date-range row either changes the period or keeps it and raises the same-period event,
		// so listening to both closes the sheet in either case.
		_chartJsonContext.UIThreadChartFramePeriodSameButDateRangeUpdated += RequestClose;
		_chartJsonContext.ChartFramePeriodContext.UpdatedInUIThread += RequestClose;
	}

	private async Task GoToCalendarAsync()
	{
		// When the dialog result is not a success, nothing is sent and the sheet stays open.
		DialogResult<DateTime> val = await _dialogService.ShowChartGoToDateTimeDialogAsync();
		if (val.IsSuccess)
		{
			// The request uses the symbol name and the frame period that are current at the moment
			// the dialog returns.
			_chartGoToDateTimeMediator.RequestDataUpdate(val.Value, _symbolContext.Value.Name, _chartJsonContext.ChartFramePeriodContext.ChartFramePeriod);
			RequestClose();
		}
	}

	private void RequestClose()
	{
		this.CloseRequested.Raise();
	}

	/// <summary>
	/// The handlers removed here must match the constructor's subscriptions, or the chart JSON
	/// context keeps this instance alive and still calls RequestClose.
	/// </summary>
	public override void Dispose()
	{
		_chartJsonContext.UIThreadChartFramePeriodSameButDateRangeUpdated -= RequestClose;
		_chartJsonContext.ChartFramePeriodContext.UpdatedInUIThread -= RequestClose;
		((IDisposable)GoToCalendarCommand).Dispose();
		base.Dispose();
	}
}
