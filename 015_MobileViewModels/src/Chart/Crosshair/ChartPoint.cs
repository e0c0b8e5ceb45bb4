namespace Mobile.ViewModels.Chart.Crosshair;

/// <summary>
/// A point of the chart in chart values: a bar time and a price.
/// </summary>
public readonly record struct ChartPoint(DateTime DateTime, double Price);
