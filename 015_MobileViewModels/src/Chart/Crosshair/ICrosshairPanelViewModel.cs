using System;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Panels.Lines.PriceLine;

namespace Mobile.ViewModels.Chart.Crosshair;

/// <summary>
/// One crosshair (prime or measure) on one panel: where it is in pixels and in chart values.
/// </summary>
public interface ICrosshairPanelViewModel : IViewModel, IDisposable
{
    PixelCoordinates? PixelCoordinates { get; }

    ChartPoint? ChartPoint { get; }

    IUIThreadPriceLineViewModel UIThreadPriceLineViewModel { get; }

    string PriceText { get; }

    string DateTimeText { get; }

    /// <summary>
    /// Moves the crosshair to the pixel. With updateChartPoint the chart point is taken from the
    /// pixel; without it the chart point is kept (used when the transformations changed and the
    /// pixel was recomputed from the chart point).
    /// </summary>
    void SetDesiredChartPoint(PixelCoordinates pixelCoordinates, bool updateChartPoint);

    void Clear();
}
