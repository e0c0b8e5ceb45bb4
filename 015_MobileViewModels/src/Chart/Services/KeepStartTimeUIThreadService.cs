/*
 * Remembers the chart's visible start time and scrolls back to it later, for one chart context on
 * the UI thread. RememberStartTimeIfNeeded stores the interpolated open time of the first visible
 * bar. TryToRestoreStartTime turns that time back into a data index and moves the viewport there.
 * Readiness means the history is loaded and has records, and it is recomputed on every
 * IsHistoryLoadedChanged event. Restoring uses up the remembered time whether or not it succeeds.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.TrendBars.ExtrapolationBars;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Services;

[Export(InstanceKind.PerChartContext, typeof(IKeepStartTimeUIThreadService))]
public class KeepStartTimeUIThreadService : ReadyStatusProviderBase, IKeepStartTimeUIThreadService
{
	private readonly IChartJsonContext _chartJson;
	private readonly IDateTimeCalculationService _dateTimeCalculationService;
	private readonly IUIThreadReadOnlyDataManager _uiThreadDataManager;
	private readonly IViewPort _viewPort;
	private readonly IViewPortController _viewPortController;
	
	private DateTime? _rememberedStartDateTimeKey;
	
	public KeepStartTimeUIThreadService(
		IViewPortController viewPortController,
		IChartContext chartContext)
		: base(ThreadKind.UI)
	{
		ThreadAssert.IsUI();
		
		_viewPortController = viewPortController;
		_chartJson = chartContext.ChartJsonContext;
		_viewPort = chartContext.ViewPort;
		_uiThreadDataManager = chartContext.UIThreadDataManager;
		_dateTimeCalculationService = chartContext.DateTimeCalculationService;
		
		// Dispose removes this subscription.
		_uiThreadDataManager.IsHistoryLoadedChanged += CalculateIsReady;

		CalculateIsReady();
	}
	
	public void RememberStartTimeIfNeeded()
	{
		ThreadAssert.IsUI();
		
		// With no records, or with the viewport at its rightmost position, nothing is stored. Any
		// time remembered earlier is also left as it was.
		if (_uiThreadDataManager.RecordCount == 0 || _viewPort.AtTheRightestPosition)
		{
			return;
		}

		var viewPortFirstVisibleIndex = _viewPort.XCoordinate.Index;
		
		// A time is stored rather than an index; it is turned back into an index when restoring.
		_rememberedStartDateTimeKey = _dateTimeCalculationService.GetInterpolatedOpenTime(viewPortFirstVisibleIndex);
	}
	
	public bool TryToRestoreStartTime()
	{
		ThreadAssert.IsUI();

		// The field is cleared before any check, so a restore that fails on date range, readiness
		// or index lookup still discards the time.
		var rememberedStartDateTimeKey = _rememberedStartDateTimeKey;
		_rememberedStartDateTimeKey = null;

		if (rememberedStartDateTimeKey == null)
		{
			return false;
		}

		if (_chartJson.ChartDateRange != null) // Date range chart ignores remembered visible start time.
		{
			return false;
		}

		if (this.IsNotReady())
		{
			return false;
		}
		
		var rememberedDataIndex = _dateTimeCalculationService.GetIndexByInterpolatedOpenTime(rememberedStartDateTimeKey.Value);

		// Null means the remembered time could not be mapped to an index in the current data.
		if (rememberedDataIndex == null)
		{
			return false;
		}
		
		var chartXCoordinate = new ChartXCoordinate(rememberedDataIndex.Value);
		_viewPortController.UpdatePosition(chartXCoordinate, CoercionMode.Default);
		
		return true;
	}

	private void CalculateIsReady()
	{
		var uiThreadDataManager = _uiThreadDataManager;
		IsReady = uiThreadDataManager != null && uiThreadDataManager.IsHistoryLoaded && uiThreadDataManager.RecordCount > 0;
	}

	public void Dispose()
	{
		_uiThreadDataManager.IsHistoryLoadedChanged -= CalculateIsReady;
	}
}
