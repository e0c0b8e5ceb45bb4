using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Geometry;

namespace Mobile.ViewModels.Chart.Crosshair.Tool;

/// <summary>
/// The crosshair tool of one panel: a prime crosshair and, when measuring, a second one; the
/// distance between them is shown in bars and price.
/// </summary>
public interface ICrosshairToolPanelViewModel : IViewModel, IDisposable
{
    bool IsActive { get; }

    bool IsMeasureActive { get; }

    ICrosshairPanelViewModel PrimaryCrosshairPanelViewModel { get; }

    ICrosshairPanelViewModel MeasureCrosshairPanelViewModel { get; }

    /// <summary>
    /// Bars between the crosshairs, or null unless both are placed.
    /// </summary>
    int? MeasuredBarsDistance { get; }

    string MeasuredPriceDistanceText { get; }

    void Activate();

    void Deactivate();

    void ActivateMeasure();

    void DeactivateMeasure();

    /// <summary>
    /// Moves the measure crosshair when measuring (or when asked to), the prime one otherwise.
    /// </summary>
    void SetDesiredChartPoint(PixelCoordinates pixelCoordinates, bool toMeasureCrosshair = false);

    event Action Activated;

    event Action Deactivated;

    event Action MeasureActivated;
}
