/*
 * Runs the crosshair tool of a panel, which has two crosshair panel view models: a primary one and
 * a measure one, each bound to its own model in the chart's shared crosshair tool model. Activate
 * and ActivateMeasure turn the tool on in stages. SetDesiredChartPoint moves the primary
 * crosshair, or the measure crosshair once measuring. Any property change on either crosshair
 * raises notifications for the measured bar and price distances. These are computed on each read
 * and are empty unless measuring with both crosshairs placed. Every public method asserts the UI
 * thread.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Crosshair.Tool.Formatter;

namespace Mobile.ViewModels.Chart.Crosshair.Tool;

/// <summary>
/// Both crosshairs report to the chart's shared crosshair tool model. Deactivating clears both;
/// the measure crosshair only follows the finger while measuring.
/// </summary>
public sealed class CrosshairToolPanelViewModel : ViewModel, ICrosshairToolPanelViewModel
{
    private readonly IPriceDistanceFormatter _priceDistanceFormatter;
    private bool _isActive;
    private bool _isMeasureActive;

    public CrosshairToolPanelViewModel(IPanelContext panelContext, ICrosshairPanelViewModelFactory crosshairPanelViewModelFactory,
        IPriceDistanceFormatter priceDistanceFormatter)
    {
        _priceDistanceFormatter = priceDistanceFormatter;
        var crosshairToolModel = panelContext.ChartContext.CrosshairToolModel;
        PrimaryCrosshairPanelViewModel = crosshairPanelViewModelFactory.Create(panelContext, crosshairToolModel.Prime);
        MeasureCrosshairPanelViewModel = crosshairPanelViewModelFactory.Create(panelContext, crosshairToolModel.Measure);
        // Both handlers are removed in Dispose before the crosshairs are disposed.
        PrimaryCrosshairPanelViewModel.PropertyChanged += OnCrosshairChanged;
        MeasureCrosshairPanelViewModel.PropertyChanged += OnCrosshairChanged;
    }

    public bool IsActive
    {
        get => _isActive;
        private set
        {
            // Setting the same value raises nothing, so repeated calls do not notify again.
            if (_isActive == value)
            {
                return;
            }

            _isActive = value;
            RaisePropertyChanged(nameof(IsActive));
        }
    }

    public bool IsMeasureActive
    {
        get => _isMeasureActive;
        private set
        {
            if (_isMeasureActive == value)
            {
                return;
            }

            _isMeasureActive = value;
            RaisePropertyChanged(nameof(IsMeasureActive));
        }
    }

    public ICrosshairPanelViewModel PrimaryCrosshairPanelViewModel { get; }

    public ICrosshairPanelViewModel MeasureCrosshairPanelViewModel { get; }

    /// <summary>
    /// Null unless measuring and both crosshairs have a pixel position.
    /// </summary>
    public int? MeasuredBarsDistance =>
        IsMeasureActive && PrimaryCrosshairPanelViewModel.PixelCoordinates is not null && MeasureCrosshairPanelViewModel.PixelCoordinates is not null
            ? GetBarsDistance()
            : null;

    /// <summary>
    /// Measure minus primary, so the value is positive when the measure crosshair sits at a higher
    /// price.
    /// </summary>
    public string MeasuredPriceDistanceText =>
        IsMeasureActive && PrimaryCrosshairPanelViewModel.ChartPoint is { } prime && MeasureCrosshairPanelViewModel.ChartPoint is { } measure
            ? _priceDistanceFormatter.Format(measure.Price - prime.Price)
            : string.Empty;

    public event Action Activated;

    public event Action Deactivated;

    public event Action MeasureActivated;

    public void Activate()
    {
        ThreadAssert.IsUI();
        // Repeated calls raise Activated only once.
        if (IsActive)
        {
            return;
        }

        IsActive = true;
        Activated.Raise();
    }

    public void Deactivate()
    {
        ThreadAssert.IsUI();
        if (!IsActive)
        {
            return;
        }

        // The measure flag is cleared before the crosshairs are cleared. The distance
        // notifications their Clear triggers then already read null and empty values.
        IsMeasureActive = false;
        IsActive = false;
        MeasureCrosshairPanelViewModel.Clear();
        PrimaryCrosshairPanelViewModel.Clear();
        Deactivated.Raise();
    }

    public void ActivateMeasure()
    {
        ThreadAssert.IsUI();
        // Measuring implies an active tool, so Activated can be raised before MeasureActivated.
        if (!IsActive)
        {
            Activate();
        }

        if (IsMeasureActive)
        {
            return;
        }

        IsMeasureActive = true;
        MeasureActivated.Raise();
    }

    public void DeactivateMeasure()
    {
        ThreadAssert.IsUI();
        if (!IsMeasureActive)
        {
            return;
        }

        // Only the measure crosshair is cleared; the primary one stays where it was.
        IsMeasureActive = false;
        MeasureCrosshairPanelViewModel.Clear();
    }

    public void SetDesiredChartPoint(PixelCoordinates pixelCoordinates, bool toMeasureCrosshair = false)
    {
        ThreadAssert.IsUI();
        // While measuring, every point goes to the measure crosshair, even when toMeasureCrosshair
        // is false. The chart point is always recomputed.
        var crosshair = toMeasureCrosshair || IsMeasureActive ? MeasureCrosshairPanelViewModel : PrimaryCrosshairPanelViewModel;
        crosshair.SetDesiredChartPoint(pixelCoordinates, true);
    }

    private int GetBarsDistance()
    {
        var primeX = PrimaryCrosshairPanelViewModel.PixelCoordinates!.Value.X;
        var measureX = MeasureCrosshairPanelViewModel.PixelCoordinates!.Value.X;
        // The bar width comes from the zoom parameters of the primary crosshair's chart context.
        var barWidth = PrimaryCrosshairPanelViewModel.UIThreadPriceLineViewModel.PanelContext.ChartContext.DateTimeTransformation
            .ZoomParameters.TotalBarWidthPixels;
        // Example: crosshairs at x 100 and 160 with 12-pixel bars give 60 / 12 = 5. A measure
        // crosshair left of the primary gives a negative count. Math.Round uses banker's rounding,
        // so 2.5 gives 2. A zero width gives 0 instead of dividing by zero.
        return barWidth > 0 ? (int)Math.Round((measureX - primeX) / barWidth) : 0;
    }

    private void OnCrosshairChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(MeasuredBarsDistance));
        RaisePropertyChanged(nameof(MeasuredPriceDistanceText));
    }

    public override void Dispose()
    {
        PrimaryCrosshairPanelViewModel.PropertyChanged -= OnCrosshairChanged;
        MeasureCrosshairPanelViewModel.PropertyChanged -= OnCrosshairChanged;
        PrimaryCrosshairPanelViewModel.Dispose();
        MeasureCrosshairPanelViewModel.Dispose();
        base.Dispose();
    }
}
