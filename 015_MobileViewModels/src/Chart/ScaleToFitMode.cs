namespace Mobile.ViewModels.Chart;

/// <summary>
/// What the price scale of a chart is fitted to: the visible bars only, or the bars and the price
/// of the chart's position.
/// </summary>
public enum ScaleToFitMode
{
    FitPriceGraph,
    FitPriceGraphAndPosition
}
