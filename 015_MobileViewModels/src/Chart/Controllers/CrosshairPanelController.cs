/*
 * Connects a crosshair tool panel view model to touch input on a chart grid area. While the tool
 * is active, the controller creates tap and single-pointer scroll recognizers on the grid and
 * listens for date-time and price transformation changes; deactivation and disposal remove them
 * again. Taps and scrolls become desired chart points on the tool view model, and scrolls move
 * whichever crosshair is current, measure or primary. When an axis transformation changes, each
 * crosshair's stored chart point is turned back into pixels and set again, so it follows the data.
 * A change of all data series restarts an active tool and may center it.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Panels.Lines;
using Mobile.Domain.Geometry;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Crosshair;
using Mobile.ViewModels.Chart.Crosshair.Tool;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Extensions;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using System;

namespace Mobile.ViewModels.Chart.Controllers;

public class CrosshairPanelController : MemoryTrackingObject, ICrosshairPanelController, IDisposable, IPriceTransformationChangedListener, IDateTimeTransformationChangedListener
{
    /// <summary>
    /// Pixel distance applied on both axes when the measure crosshair is first placed.
    /// </summary>
    private const int CrosshairOffset = 50;

    /// <summary>
    /// Example: primary crosshair at (100, 200) puts the measure crosshair at (150, 250).
    /// </summary>
    private readonly PixelDelta _measureOffset = new(CrosshairOffset, CrosshairOffset);
    /// <summary>
    /// When true, activation and a data reset place the crosshair at the grid center, unless the
    /// prime crosshair model is already active.
    /// </summary>
    private readonly bool _centerOnActivated;
    private readonly IChartContext _chartContext;
    private readonly ICrosshairToolPanelViewModel _crosshairToolPanelViewModel;
    private readonly IViewWithSize _gridArea;
    private readonly IPanelContext _panelContext;
    private readonly ISinglePointerScrollGestureRecognizerFactory _singlePointerScrollGestureRecognizerFactory;
    private readonly ISingleTapGestureRecognizerFactory _singleTapGestureRecognizerFactory;

    /// <summary>
    /// Non-null only between SubscribeToInteractions and UnsubscribeFromInteractionsIfNeeded.
    /// </summary>
    private ISinglePointerScrollGestureRecognizer? _singlePointerScrollGestureRecognizer;
    private ISingleTapGestureRecognizer? _singleTapGestureRecognizer;

    public CrosshairPanelController
        (
            bool centerOnActivated,
            IPanelContext panelContext,
            ICrosshairToolPanelViewModel crosshairToolPanelViewModel,
            IViewWithSize gridArea,
            ISingleTapGestureRecognizerFactory singleTapGestureRecognizerFactory,
            ISinglePointerScrollGestureRecognizerFactory singlePointerScrollGestureRecognizerFactory
        )
    {
        _centerOnActivated = centerOnActivated;
        _panelContext = panelContext;
        _crosshairToolPanelViewModel = crosshairToolPanelViewModel;
        _gridArea = gridArea;
        _singleTapGestureRecognizerFactory = singleTapGestureRecognizerFactory;
        _singlePointerScrollGestureRecognizerFactory = singlePointerScrollGestureRecognizerFactory;

        // Every subscription made in the constructor is removed again in Dispose.
        _crosshairToolPanelViewModel.Activated += Activate;
        _crosshairToolPanelViewModel.Deactivated += Deactivate;

        _crosshairToolPanelViewModel.MeasureActivated += OnMeasureActivated;

        _chartContext = _panelContext.ChartContext;
        _chartContext.UIThreadDataManager.AllDataSeriesChanged += OnAllDataSeriesChanged;

        // An already active tool gets its recognizers here without waiting for the Activated
        // event.
        if (_crosshairToolPanelViewModel.IsActive)
        {
            Activate();
        }
    }

    /// <summary>
    /// Focused means the primary crosshair's price line currently shows a price; scrolling and
    /// placing the measure crosshair both require it.
    /// </summary>
    private bool IsViewModelFocused
        => _crosshairToolPanelViewModel.PrimaryCrosshairPanelViewModel.UIThreadPriceLineViewModel?.Price is not null;

    /// <summary>
    /// Listener callback for the time axis; re-projects both crosshairs so they stay on their chart
    /// points.
    /// </summary>
    public void OnDateTimeTransformationChanged()
    {
        ThreadAssert.IsUI();

        UpdateVariableCrosshairPanelViewModel(_crosshairToolPanelViewModel.PrimaryCrosshairPanelViewModel);
        UpdateVariableCrosshairPanelViewModel(_crosshairToolPanelViewModel.MeasureCrosshairPanelViewModel);
    }

    /// <summary>
    /// Listener callback for the price axis; does the same re-projection as the time axis handler.
    /// </summary>
    public void OnYTransformationChanged()
    {
        ThreadAssert.IsUI();

        UpdateVariableCrosshairPanelViewModel(_crosshairToolPanelViewModel.PrimaryCrosshairPanelViewModel);
        UpdateVariableCrosshairPanelViewModel(_crosshairToolPanelViewModel.MeasureCrosshairPanelViewModel);
    }

    /// <summary>
    /// An inactive tool is left alone; an active one is restarted through the view model, then
    /// recentered if configured.
    /// </summary>
    private void OnAllDataSeriesChanged()
    {
        if (!_crosshairToolPanelViewModel.IsActive)
        {
            return;
        }

        _crosshairToolPanelViewModel.Deactivate();
        _crosshairToolPanelViewModel.Activate();

        CenterIfNeeded();
    }

    /// <summary>
    /// Places the measure crosshair at the primary crosshair plus the fixed offset; nothing happens
    /// if the primary has no price or no pixel position.
    /// </summary>
    private void OnMeasureActivated()
    {
        ThreadAssert.IsUI();

        ICrosshairPanelViewModel focusedPanel = _crosshairToolPanelViewModel.PrimaryCrosshairPanelViewModel;
        if (!IsViewModelFocused || focusedPanel.PixelCoordinates is not { } focusedPixelCoordinates)
        {
            return;
        }

        PixelCoordinates measurePixelCoordinates = focusedPixelCoordinates + _measureOffset;
        _crosshairToolPanelViewModel.SetDesiredChartPoint(measurePixelCoordinates, true);
    }

    /// <summary>
    /// Recognizers are subscribed before centering.
    /// </summary>
    private void Activate()
    {
        ThreadAssert.IsUI();

        SubscribeToInteractions();

        CenterIfNeeded();
    }

    /// <summary>
    /// Example: a grid 375 wide and 600 high gives integer center (187, 300).
    /// </summary>
    private void CenterIfNeeded()
    {
        if (_chartContext.CrosshairToolModel.Prime.IsActive || !_centerOnActivated)
        {
            return;
        }

        int chartX = _gridArea.Width / 2;
        int chartY = _gridArea.Height / 2;

        var pixelCoordinates = new PixelCoordinates(chartX, chartY);
        _crosshairToolPanelViewModel.SetDesiredChartPoint(pixelCoordinates);
    }

    /// <summary>
    /// Recognizers created here are released only by UnsubscribeFromInteractionsIfNeeded; the
    /// fields hold just the latest pair.
    /// </summary>
    private void SubscribeToInteractions()
    {
        _singleTapGestureRecognizer = _singleTapGestureRecognizerFactory.Create(_gridArea);
        _singleTapGestureRecognizer.SingleTap += OnSingleTap;

        _singlePointerScrollGestureRecognizer = _singlePointerScrollGestureRecognizerFactory.Create(_gridArea);
        _singlePointerScrollGestureRecognizer.Scroll += OnScroll;

        _chartContext.DateTimeTransformationChangedEvent.AddListener(this, true);
        _panelContext.PriceTransformationChangedEvent.AddListener(this, true);
    }

    private void Deactivate()
    {
        ThreadAssert.IsUI();

        UnsubscribeFromInteractionsIfNeeded();
    }

    /// <summary>
    /// Moves the focused crosshair by the scroll delta and clamps it to the grid, e.g. (100, 100)
    /// with delta (-20, 5) becomes (80, 105) before AdjustTo; ignored while the primary has no
    /// price.
    /// </summary>
    private void OnScroll(PixelCoordinates pixelCoordinates, PixelDelta delta)
    {
        ThreadAssert.IsUI();

        if (!IsViewModelFocused)
        {
            return;
        }

        ICrosshairPanelViewModel focusedPanel = _crosshairToolPanelViewModel.IsMeasureActive
            ? _crosshairToolPanelViewModel.MeasureCrosshairPanelViewModel : _crosshairToolPanelViewModel.PrimaryCrosshairPanelViewModel;
        if (focusedPanel.PixelCoordinates is not { } focusedPixelCoordinates)
        {
            return;
        }

        PixelCoordinates adjustedPixelCoordinates = (focusedPixelCoordinates + delta).AdjustTo(_gridArea);
        _crosshairToolPanelViewModel.SetDesiredChartPoint(adjustedPixelCoordinates);
    }

    /// <summary>
    /// Jumps the crosshair to the tapped point; ignored when the tool is inactive, or when measure
    /// is active while the primary has no price.
    /// </summary>
    private void OnSingleTap(PixelCoordinates coordinates)
    {
        ThreadAssert.IsUI();

        if (!_crosshairToolPanelViewModel.IsActive)
        {
            return;
        }

        if (!IsViewModelFocused && _crosshairToolPanelViewModel.IsMeasureActive)
        {
            return;
        }

        _crosshairToolPanelViewModel.SetDesiredChartPoint(coordinates);
    }

    /// <summary>
    /// Null checks let both Deactivate and Dispose call this; the listener removals run on every
    /// call.
    /// </summary>
    private void UnsubscribeFromInteractionsIfNeeded()
    {
        if (_singlePointerScrollGestureRecognizer is not null)
        {
            _singlePointerScrollGestureRecognizer.Scroll -= OnScroll;
            _singlePointerScrollGestureRecognizer.Release();
            _singlePointerScrollGestureRecognizer = null;
        }

        if (_singleTapGestureRecognizer is not null)
        {
            _singleTapGestureRecognizer.SingleTap -= OnSingleTap;
            _singleTapGestureRecognizer.Release();
            _singleTapGestureRecognizer = null;
        }

        _chartContext.DateTimeTransformationChangedEvent.RemoveListener(this);
        _panelContext.PriceTransformationChangedEvent.RemoveListener(this);
    }

    /// <summary>
    /// Converts the stored chart point to pixels with the panel's current transformation, clamps it
    /// to the grid and sets it with false. Returns early if there is no chart point or it has no
    /// pixel position.
    /// </summary>
    private void UpdateVariableCrosshairPanelViewModel(ICrosshairPanelViewModel crosshairPanelViewModel)
    {
        crosshairPanelViewModel.NotNull(nameof(crosshairPanelViewModel));

        if (!crosshairPanelViewModel.ChartPoint.HasValue)
        {
            return;
        }

        ChartPoint chartPoint = crosshairPanelViewModel.ChartPoint.Value;
        if (_panelContext.GetPixelCoordinates(chartPoint) is not { } pixelCoordinates)
        {
            return;
        }

        PixelCoordinates adjustedPixelCoordinates = pixelCoordinates.AdjustTo(_gridArea);
        crosshairPanelViewModel.SetDesiredChartPoint(adjustedPixelCoordinates, false);
    }

    /// <summary>
    /// Releases any recognizers and listeners, then removes the constructor's subscriptions to the
    /// data manager and tool view model.
    /// </summary>
    public void Dispose()
    {
        UnsubscribeFromInteractionsIfNeeded();

        _chartContext.UIThreadDataManager.AllDataSeriesChanged -= OnAllDataSeriesChanged;

        _crosshairToolPanelViewModel.Activated -= Activate;
        _crosshairToolPanelViewModel.Deactivated -= Deactivate;

        _crosshairToolPanelViewModel.MeasureActivated -= OnMeasureActivated;
    }
}
