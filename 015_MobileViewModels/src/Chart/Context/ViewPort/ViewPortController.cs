/*
 * Keeps a chart viewport's scroll position, visible bar count and scroll limits in line with
 * record count, canvas width and zoom. The constructor subscribes to width, zoom and data-series
 * events, and Dispose unsubscribes them. Update derives the viewport values from width and bar
 * width, and UpdatePosition coerces and stores a new X coordinate before calling it. After a full
 * data reload, HandleViewPortChanges tries a pending go-to-date, then a remembered start time,
 * then the rightmost position. A date range from the chart JSON context makes the zoom fit that
 * range. _firstLaunch and _hasPendingViewPortChanges defer reloads until the keep-start-time
 * service is ready.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart.Context.ViewPort
{
	public class ViewPortController : MemoryTrackingObject, IViewPortController, IZoomParametersChangedListener
	{
		/// <summary>
		/// Share of the width left empty right of the last bar at the default start. With
		/// MaximumSpacePercents it gives the scroll limit: the user may scroll until bars fill only
		/// the remaining tenth.
		/// </summary>
		private const double InitialSpacePercents = 0.1;
		private const double MaximumSpacePercents = 0.9;

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ViewPortController));

		private readonly IChartContext _chartContext;
		private readonly IChartGoToDateTimeMediator _chartGoToDateTimeMediator;
		private readonly IChartViewPortChangeXCoordinateCorrectionCalculator _chartViewPortChangeXCoordinateCorrectionCalculator;
		private readonly IKeepStartTimeUIThreadService _keepStartTimeUIThreadService;
		private readonly IStartCoordinateCoerceService _startCoordinateCoerceService;
		private readonly IUIThreadReadOnlyDataManager _uiThreadDataManager;
		private readonly IViewPort _viewPort;
		private bool _firstLaunch = true;
		private bool _hasPendingViewPortChanges;

		public ViewPortController(
			IChartContext chartContext,
			IViewPort viewPort,
			IStartCoordinateCoerceService startCoordinateCoerceService,
			Func<IViewPortController, IChartContext, IKeepStartTimeUIThreadService> keepStartTimeServiceFactory,
			Func<IHorizontalSizeProvider> horizontalSizeProviderFactory,
			IChartViewPortChangeXCoordinateCorrectionCalculator chartViewPortChangeXCoordinateCorrectionCalculator,
			IChartGoToDateTimeMediator chartGoToDateTimeMediator)
		{
			_chartContext = chartContext;
			_viewPort = viewPort;
			_startCoordinateCoerceService = startCoordinateCoerceService;
			_chartViewPortChangeXCoordinateCorrectionCalculator = chartViewPortChangeXCoordinateCorrectionCalculator;
			_chartGoToDateTimeMediator = chartGoToDateTimeMediator;
			_uiThreadDataManager = _chartContext.UIThreadDataManager; 
			HorizontalSizeProvider = horizontalSizeProviderFactory();
			// Built after HorizontalSizeProvider is set, and it receives this controller. Dispose
			// disposes it.
			_keepStartTimeUIThreadService = keepStartTimeServiceFactory(this, _chartContext);
			HorizontalSizeProvider.WidthInPixelsChanged += OnHorizontalWidthInPixelsChanged;
			_chartContext.ZoomParametersChangedEvent.AddListener(this, true);
			_uiThreadDataManager.AllDataSeriesChanged += OnAllDataSeriesChanged;
			_uiThreadDataManager.SingleItemChanged += OnSingleItemChanged;
			_uiThreadDataManager.BeforeHistoricalDataChanged += OnBeforeHistoricalDataChanged;
		}

		/// <summary>
		/// Jumping to a pending date, and cancelling its loading on dispose, apply only to the
		/// full-screen chart.
		/// </summary>
		private bool IsMoveToDateAllowed => _chartContext.ChartSize == ChartSize.FullScreen;

		public IHorizontalSizeProvider HorizontalSizeProvider { get; }

		public bool UpdatePosition(ChartXCoordinate desiredXCoordinate, CoercionMode coercionMode)
		{
			return UpdatePosition(desiredXCoordinate, coercionMode, true);
		}

		public bool ScrollToTheRightestPosition()
		{
			return ScrollToTheRightestPosition(true);
		}

		public void OnZoomParametersChanged()
		{
			Update();
		}

		private bool UpdatePosition(ChartXCoordinate desiredXCoordinate, CoercionMode coercionMode, bool doUpdate)
		{
			// A refused move returns false and changes nothing, so callers can fall back to
			// Update.
			if (!_viewPort.IsMovingToXCoordinateAllowed(desiredXCoordinate))
			{
				return false;
			}

			var coercedXCoordinate = _startCoordinateCoerceService.Coerce(desiredXCoordinate, coercionMode, _chartContext);
			_viewPort.XCoordinate = coercedXCoordinate;
			// Update passes false here when it re-scrolls, which keeps it from calling itself
			// again.
			if (doUpdate)
			{
				Update();
			}

			return true;
		}

		private bool ScrollToTheRightestPosition(bool doUpdate)
		{
			var dateRange = _chartContext.ChartJsonContext?.ChartDateRange;
			var endIndex = _uiThreadDataManager.RecordCount - 1;
			// Without a date range or without any records, the default start index from the last
			// Update is used.
			if (!dateRange.HasValue || endIndex < 0)
			{
				var defaultStartIndex = new ChartXCoordinate(_viewPort.DefaultStartIndex);
				return UpdatePosition(defaultStartIndex, CoercionMode.Default, doUpdate);
			}

			return ScrollToTheRightestPositionWithDateRange(doUpdate, endIndex, dateRange);
		}

		private bool ScrollToTheRightestPositionWithDateRange(bool doUpdate, int endIndex, [System.Diagnostics.CodeAnalysis.DisallowNull] DateRanges? dateRange)
		{
			// One index past the last bar gives the range's end, from which the date range
			// computes its start date.
			var end = _chartContext.DateTimeTransformationCalculator.GetUserDateTimeByIndex(endIndex + 1);
			var start = dateRange.Value.GetStartDate(end);
			var startBarIndex = FindBarIndexForDate(start);

			// FindBarIndexForDate gives -1 only for an empty series.
			if (startBarIndex < 0)
			{
				var defaultStartIndex = new ChartXCoordinate(_viewPort.DefaultStartIndex);
				return UpdatePosition(defaultStartIndex, CoercionMode.Default, doUpdate);
			}

			// Inclusive count: a start at 400 and an end at 499 gives 100 bars.
			var barsInRange = endIndex - startBarIndex + 1;
			SetZoomToFitBarsInRange(barsInRange);

			var initialPosition = new ChartXCoordinate(startBarIndex);
			return UpdatePosition(initialPosition, CoercionMode.Default);
		}

		private void SetZoomToFitBarsInRange(int barsInRange)
		{
			var widthPixels = HorizontalSizeProvider.WidthInPixels;
			if (widthPixels <= 0 || barsInRange <= 0)
			{
				return;
			}

			const double regularFreeSpacePercent = MaximumSpacePercents;
			var regularFreeSpacePixels = regularFreeSpacePercent * widthPixels;
			// N bars with a spacing of half a bar width between them take N + 0.5(N−1) = 1.5N −
			// 0.5 bar widths. Example: width 1000 and 100 bars give 900 / 149.5 ≈ 6.02 pixels per
			// bar, spacing ≈ 3.01, and a line size of 1.
			var regularFreeSpaceBars = 1.5 * barsInRange - 0.5;

			var calculatedBarWidth = regularFreeSpacePixels / regularFreeSpaceBars;
			var newBarWidth = Math.Clamp(calculatedBarWidth, 3.0, 300.0);

			var newBarSpacing = newBarWidth * 0.5;
			var targetLinesSize = Math.Max(1.0, Math.Round(newBarWidth / 10.0));

			var newZoomParameters = new ZoomParameters(
				newBarWidth,
				newBarSpacing,
				targetLinesSize);

			_chartContext.ZoomParameters = newZoomParameters;
		}

		/// <summary>
		/// Binary search over OpenTime, which relies on ascending times. Dates before the first bar
		/// give 0 and dates after the last give the last index. Otherwise it gives the exact match
		/// or the nearer neighbor.
		/// </summary>
		private int FindBarIndexForDate(DateTime targetDate)
		{
			var timeSeries = _uiThreadDataManager.OpenTime;

			if (timeSeries.Count == 0)
			{
				return -1;
			}

			var left = 0;
			var right = timeSeries.Count - 1;

			if (timeSeries[0].DateTime > targetDate)
			{
				return 0;
			}

			if (timeSeries[right].DateTime < targetDate)
			{
				return right;
			}

			while (left <= right)
			{
				var mid = (left + right) / 2;
				var midTime = timeSeries[mid];
				var dateTimeMs = midTime.DateTime;
				if (dateTimeMs == targetDate)
				{
					return mid;
				}

				if (dateTimeMs < targetDate)
				{
					left = mid + 1;
				}
				else
				{
					right = mid - 1;
				}
			}

			// After the loop, left is the first bar later than the target and right is the last
			// bar earlier. These guards keep both inside the series.
			if (left >= timeSeries.Count) return right;

			if (right < 0) return left;

			var leftDiff = Math.Abs((timeSeries[left].DateTime - targetDate).Ticks);
			var rightDiff = Math.Abs((targetDate - timeSeries[right].DateTime).Ticks);

			// Ties go to the earlier bar. Example: bars at 10:00, 10:05 and 10:10 with target
			// 10:04 give left=1 and right=0, and 1 minute beats 4, so the result is 1.
			return leftDiff < rightDiff ? left : right;
		}

		private void OnSingleItemChanged(SingleItemChangedEventArgs args)
		{
			// Only a closing bar changes the record count, so intra-bar updates skip the
			// recalculation.
			if (args.Action == SingleItemChangedEventArgsAction.BarClosed)
			{
				Update();
			}
		}

		private void OnAllDataSeriesChanged()
		{
			// The first load is handled at once. Later loads wait until the keep-start-time
			// service is ready and are replayed from OnKeepStartTimeUIThreadServiceReady.
			if (_firstLaunch)
			{
				HandleViewPortChanges();
				_firstLaunch = false;
				_keepStartTimeUIThreadService.Ready += OnKeepStartTimeUIThreadServiceReady;
				return;
			}

			if (_keepStartTimeUIThreadService.IsReady)
			{
				HandleViewPortChanges();
				return;
			}

			_hasPendingViewPortChanges = true;
		}

		private void HandleViewPortChanges()
		{
			// In full screen, a pending go-to-date wins. If the series is empty, MoveToDate fails
			// and the normal restore path runs instead.
			if (IsMoveToDateAllowed && _chartGoToDateTimeMediator.TryGetPending(out var pendingStartDateTime) && MoveToDate(pendingStartDateTime))
			{
				return;
			}

			// The scroll limits follow the new record count first, so that a remembered start
			// time past the old limit (older bars loaded before it) can still be restored.
			Update();
			// A successful restore, or a failed scroll, reaches the second Update. A successful
			// scroll has already updated the viewport itself and returns.
			if (!_keepStartTimeUIThreadService.TryToRestoreStartTime() && ScrollToTheRightestPosition())
			{
				return;
			}

			Update();
		}
		
		private bool MoveToDate([System.Diagnostics.CodeAnalysis.DisallowNull] DateTime? pendingStartDateTime)
		{
			var point = FindBarIndexForDate(pendingStartDateTime.Value);
			if (point < 0)
			{
				return false;
			}
			
			// Centers the target bar: point 300 with 100 visible bars starts the viewport at 250,
			// clamped at 0.
			var roughVisible = GetVisibleRecordCount(HorizontalSizeProvider.WidthInPixels, _chartContext.ZoomParameters.TotalBarWidthPixels);
			var roughHalf = roughVisible / 2;
			var targetIndex = Math.Max(0, point - roughHalf);
			var targetX = new ChartXCoordinate(targetIndex);
			var targetCoercedX = _startCoordinateCoerceService.Coerce(targetX, CoercionMode.EndlessScrollingToTheFuture, _chartContext);
			_viewPort.XCoordinate = targetCoercedX;
			// Clears the right-edge flag so the next Update does not snap the viewport back to the
			// newest bars.
			_viewPort.AtTheRightestPosition = false;
			_viewPort.RaiseChanged();
			_viewPort.RaiseMoveToDateFinished();
			return true;
		}

		private void OnKeepStartTimeUIThreadServiceReady()
		{
			if (!_hasPendingViewPortChanges)
			{
				return;
			}

			_hasPendingViewPortChanges = false;
			HandleViewPortChanges();
		}

		private void OnHorizontalWidthInPixelsChanged()
		{
			var dateRange = _chartContext.ChartJsonContext?.ChartDateRange;
			// With a date range, a width change fits the range again. Otherwise the position
			// shifts by a pixel correction, and Update still runs if that move is refused so that
			// the counts follow the new width.
			if (dateRange.HasValue)
			{
				ScrollToTheRightestPosition();
			}
			else
			{
				var correction = _chartViewPortChangeXCoordinateCorrectionCalculator.CalculateCorrection(HorizontalSizeProvider);
				var desiredXCoordinate = _viewPort.XCoordinate.MoveByPixels(correction, _chartContext.ZoomParameters);
				if (!UpdatePosition(desiredXCoordinate, CoercionMode.EndlessScrollingToTheFuture))
				{
					Update();
				}
			}

			_viewPort.RaiseSizeChanged();
		}

		private void Update()
		{
			using (SystemTrace.Measure())
			{
				double widthPixels = 0;
				double regularFreeSpacePixels = 0;
				double initialFreeSpacePixels = 0;
				double totalBarWidthPixels = 0;
				double regularFreeSpaceBars = 0;
				double initialFreeSpaceBars = 0;
				var regularInvisibleBarsCountOnTheRight = 0;
				var visibleRecordCount = 0;
				var regularDefaultStartIndex = 0;
				var initialDefaultStartIndex = 0;
				var initialInvisibleBarsCountOnTheRight = 0;
				// The locals live outside the try so that the overflow log shows how far the
				// computation got. Nothing on the viewport is written before the counts are
				// computed.
				try
				{
					var uiThreadDataManager = _chartContext.UIThreadDataManager;
					widthPixels = HorizontalSizeProvider.WidthInPixels;
					regularFreeSpacePixels = MaximumSpacePercents * widthPixels;
					initialFreeSpacePixels = InitialSpacePercents * widthPixels;
					totalBarWidthPixels = _chartContext.ZoomParameters.TotalBarWidthPixels;
					regularFreeSpaceBars = regularFreeSpacePixels / totalBarWidthPixels;
					initialFreeSpaceBars = initialFreeSpacePixels / totalBarWidthPixels;
					regularInvisibleBarsCountOnTheRight = checked((int)Math.Ceiling(regularFreeSpaceBars));
					initialInvisibleBarsCountOnTheRight = checked((int)Math.Ceiling(initialFreeSpaceBars));
					visibleRecordCount = GetVisibleRecordCount(widthPixels, totalBarWidthPixels);
					// Example: width 1000 and bar width 10 give 100 visible bars, 90 regular and
					// 10 initial free bars. With 500 records, DefaultStartIndex is 410 and
					// MaxEndXIndexToScrollTo is 490.
					regularDefaultStartIndex = Math.Max(0, checked(uiThreadDataManager.RecordCount - visibleRecordCount + regularInvisibleBarsCountOnTheRight));
					initialDefaultStartIndex = Math.Max(0, checked(uiThreadDataManager.RecordCount - visibleRecordCount + initialInvisibleBarsCountOnTheRight));

					var visibleRecordCountChanged = _viewPort.VisibleRecordCount != visibleRecordCount;
					var viewPortRecordCountChanged = _viewPort.RecordCount != _chartContext.UIThreadDataManager.RecordCount;
					_viewPort.VisibleRecordCount = visibleRecordCount;
					_viewPort.DefaultStartIndex = initialDefaultStartIndex;
					_viewPort.MaxEndXIndexToScrollTo = regularDefaultStartIndex;
					_viewPort.RecordCount = _chartContext.UIThreadDataManager.RecordCount;
					if (_viewPort.AtTheRightestPosition)
					{
						// A viewport pinned to the right edge stays pinned. It scrolls again when
						// the visible count changes, or when the record count changes while the
						// chart mode allows interaction.
						var recordCountUpdateRecordCountChanged = visibleRecordCountChanged || (viewPortRecordCountChanged && _chartContext.Mode.Value.IsInteractionAllowed());
						if (recordCountUpdateRecordCountChanged)
						{
							ScrollToTheRightestPosition(false);
						}
					}

					// The flag is recomputed after any re-scroll, so a manual scroll away from the
					// default start clears it.
					_viewPort.AtTheRightestPosition = _viewPort.XCoordinate.Index == initialDefaultStartIndex;
					_viewPort.MaxVisibleIndex = checked(_viewPort.XCoordinate.Index + visibleRecordCount);
					_viewPort.RaiseChanged();
				}
				catch (OverflowException exception)
				{
					var message = $"OverflowException: {nameof(widthPixels)}:{widthPixels} , {nameof(regularFreeSpacePixels)}:{regularFreeSpacePixels} , {nameof(initialFreeSpacePixels)}:{initialFreeSpacePixels} , {nameof(totalBarWidthPixels)}:{totalBarWidthPixels} , {nameof(totalBarWidthPixels)}:{totalBarWidthPixels} , {nameof(regularFreeSpaceBars)}:{regularFreeSpaceBars} , {nameof(initialFreeSpaceBars)}:{initialFreeSpaceBars} , {nameof(regularInvisibleBarsCountOnTheRight)}:{regularInvisibleBarsCountOnTheRight} , {nameof(visibleRecordCount)}:{visibleRecordCount} , {nameof(regularDefaultStartIndex)}:{regularDefaultStartIndex} , {nameof(initialDefaultStartIndex)}:{initialDefaultStartIndex} , {nameof(initialInvisibleBarsCountOnTheRight)}:{initialInvisibleBarsCountOnTheRight}";
					_logger.Info(exception, message);
				}
			}
		}

		private static int GetVisibleRecordCount(double canvasWidth, double totalBarWidth)
		{
			// Zero width yields no visible bars. Otherwise a partial bar counts as one: 1005 / 10
			// gives 101.
			if (canvasWidth == 0)
			{
				return 0;
			}

			return checked((int)Math.Ceiling(canvasWidth / totalBarWidth));
		}

		private void OnBeforeHistoricalDataChanged()
		{
			// Records the start time before the history is replaced, so HandleViewPortChanges can
			// restore it afterwards.
			_keepStartTimeUIThreadService.RememberStartTimeIfNeeded();
		}

		private void CancelLoadingIfNeeded()
		{
			if (!IsMoveToDateAllowed)
			{
				return;
			}

			_chartGoToDateTimeMediator.CancelLoading();
		}

		public void Dispose()
		{
			HorizontalSizeProvider.WidthInPixelsChanged -= OnHorizontalWidthInPixelsChanged;
			_chartContext.ZoomParametersChangedEvent.RemoveListener(this);
			_uiThreadDataManager.AllDataSeriesChanged -= OnAllDataSeriesChanged;
			_uiThreadDataManager.SingleItemChanged -= OnSingleItemChanged;
			_uiThreadDataManager.BeforeHistoricalDataChanged -= OnBeforeHistoricalDataChanged;
			_keepStartTimeUIThreadService.Ready -= OnKeepStartTimeUIThreadServiceReady;
			_keepStartTimeUIThreadService.Dispose();
			CancelLoadingIfNeeded();
		}
	}

	public static class ViewPortExtensions
	{
		public static bool IsMovingToXCoordinateAllowed(this IViewPort viewPort, ChartXCoordinate xCoordinate)
		{
			// Past MaxEndXIndexToScrollTo, only moves to the left of the current index are
			// allowed. Example: with a limit of 490 and a current index of 495, a move to 492 is
			// accepted and a move to 497 is refused.
			if (xCoordinate.Index > viewPort.MaxEndXIndexToScrollTo)
			{
				return xCoordinate.Index < viewPort.XCoordinate.Index;
			}

			return true;
		}
	}
}
