/*
 * One selectable date-range row in the sheet. Title comes from the range itself, and IsSelected is
 * computed from the shared chart JSON context, so every row agrees with whatever range is stored
 * there. Clicking a row stores the range, switches or re-announces the matching standard period,
 * closes the sheet through the selected-sheet context and shows a toast. Rows re-raise IsSelected
 * when the context reports a range update, so selecting one row also refreshes the others.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public sealed class ChartFrameDateRangeViewModel : ViewModel, IChartFrameDateRangeViewModel, IViewModel, System.ComponentModel.INotifyPropertyChanged, IDisposable
{
	private readonly IAlertMessageService _alertMessageService;

	private readonly IChartJsonContext _chartJsonContext;

	private readonly IThreadSafeChartContext _threadSafeChartContext;

	public DateRanges DateRanges { get; }

	public IMobileCommand ClickCommand { get; }

	public string Title => DateRanges.GetTitle();

	public bool IsSelected
	{
		get
		{
			DateRanges? chartDateRange = _chartJsonContext.ChartDateRange;
			DateRanges dateRanges = DateRanges;
			// The HasValue check makes a null stored range unselected. Without it,
			// GetValueOrDefault would return the enum's default, and a row holding that default
			// value would wrongly appear selected.
			return (chartDateRange.GetValueOrDefault() == dateRanges) & chartDateRange.HasValue;
		}
	}

	public ChartFrameDateRangeViewModel(DateRanges dateFrameDateRanges, IThreadSafeChartContext threadSafeChartContext, IMobileRelayCommandFactory mobileRelayCommandFactory, IChartJsonContext chartJsonContext, IAlertMessageService alertMessageService)
	{
		DateRanges = dateFrameDateRanges;
		_threadSafeChartContext = threadSafeChartContext;
		_chartJsonContext = chartJsonContext;
		_alertMessageService = alertMessageService;
		ClickCommand = mobileRelayCommandFactory.Create(ApplyDateRange);
		// Any range change, including one made by another row, refreshes this row's IsSelected.
		_chartJsonContext.ChartDateRangeUpdated += OnChartDateRangeUpdated;
	}

	private void OnChartDateRangeUpdated()
	{
		RaisePropertyChanged("IsSelected");
	}

	private void ApplyDateRange()
	{
		TimeFrame timeFrame = DateRanges.GetTimeFrame();
		// Maps the range to a time frame and takes the first standard (non-Heikin-Ashi) period
		// with that frame from the selector list. First throws InvalidOperationException if there
		// is no match.
		ChartFramePeriod chartFramePeriod = ChartFramePeriodsForPeriodSelector.Items.First((ChartFramePeriod e) => e is StandardTimeFramePeriod && e.ToTimeFrameOrNull() == timeFrame);
		// The range is stored before the period event fires, so handlers that react to either
		// event read the new range.
		_chartJsonContext.ChartDateRange = DateRanges;
		// When the period is already the target, it is not reassigned. The dedicated same-period
		// event is raised instead, and the sheet view model closes on that event as well.
		if (_chartJsonContext.ChartFramePeriodContext.ChartFramePeriod == chartFramePeriod)
		{
			_chartJsonContext.RaiseFramePeriodSameButDateRangeUpdatedUIThread();
		}
		else
		{
			_chartJsonContext.ChartFramePeriodContext.ChartFramePeriod = chartFramePeriod;
		}
		// Clearing the selected sheet dismisses the sheet that hosts this row.
		_threadSafeChartContext.SelectedSheetContext.SetValue(null);
		RaisePropertyChanged("IsSelected");
		_alertMessageService.ShowAlert(DateRanges.ToToastText());
	}

	public override void Dispose()
	{
		_chartJsonContext.ChartDateRangeUpdated -= OnChartDateRangeUpdated;
		((IDisposable)ClickCommand).Dispose();
		base.Dispose();
	}
}
